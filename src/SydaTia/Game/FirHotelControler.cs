/*
 * Caches the FirHotelView on the same GameObject in Awake. The remaining lifecycle and setup
 * methods have empty bodies, so the component does nothing more.
 */
namespace SydaTia.Game
{
    using UnityEngine;
    using Qarth;
    using DG.Tweening;

    public class FirHotelControler : MonoBehaviour
    {
        public Hotel _hotellevel;
        private FirHotelView m_firHotelView;

        public void Awake()
        {
            // GetComponent gives null if no FirHotelView is attached.
            m_firHotelView = GetComponent<FirHotelView>();
        }

        void Start()
        {
        }

        public void OnEnable()
        {
        }

        public void OnDisable()
        {
        }

        public void Register()
        {
        }

        public void UnRegister()
        {
        }

        public void InitHotel()
        {
        }

        void Update()
        {

        }
    }
}
