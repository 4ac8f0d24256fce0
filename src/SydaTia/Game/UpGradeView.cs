/*
 * Runs a one-time star-upgrade scene when the object starts. It raises the hotel model's star
 * level by one, switches the camera to the wide view and fits a backdrop over the hotel
 * background. A chain of timer callbacks then moves the scene on: after m_currentTime the persons
 * turn happy, 2.5 later Hide runs, and 4 after that the camera returns to the normal view.
 */
using UnityEngine;
using UnityEngine.UI;
using Qarth;
namespace SydaTia.Game
{
    public class UpGradeView : MonoBehaviour
    {
        public GameObject m_Black;
        public GameObject m_muZhuangFir;
        public GameObject m_muZhuangSec;

        public FloorGrade m_floorGrade;
        public FloorGrade m_floorGrade2;
        public GrPerson[] m_grPersons;
        
        float m_lastTime;

        int m_index;

        float m_currentTime = 4.0f;
        void Start()
        {
            // The new level is m_starLevel + 1 cast to Hotel.
            FireHotel.S.m_hotelView.UpGradeLevel((Hotel)(FireHotel.S.m_hotelView.m_model.m_starLevel + 1));
            
            m_lastTime = Time.realtimeSinceStartup;
            
            m_index = 0;
            
            CameraController.S.DoBigHotelView();

            UnityEngine.Vector4 frame = CameraController.S.m_Frame[GlobalVariableControl.S.m_CurrentHotel.m_HotelStar];
            
            // The sprite name joins the hotel ID and the next star with no separator, so ID 2 and
            // star 3 give "StarUpBG24".
            m_Black.GetComponent<Image>().sprite = GameExtensions.FindSprite(GameplayMgr.S.m_SpriteRes, "StarUpBGSpritesData", string.Format("StarUpBG{0}{1}", GlobalVariableControl.S.m_CurrentHotel.m_ID, GlobalVariableControl.S.m_CurrentHotel.m_HotelStar + 1));
            
            m_Black.GetComponent<Image>().SetNativeSize();

            m_Black.transform.position = FireHotel.S.m_hotelView.m_hotelBackImgView.transform.position;
            
            // The backdrop keeps its native width but takes the hotel background's height.
            m_Black.transform.rectTransform().sizeDelta = new Vector2(m_Black.transform.rectTransform().sizeDelta.x, 
                FireHotel.S.m_hotelView.m_hotelBackImgView.transform.rectTransform().sizeDelta.y);
            
            for (int i = 0; i < m_grPersons.Length; i++)
            {
                m_grPersons[i].SetState(GrPersonType.idle);
            }

            m_floorGrade.SetState(FloorGradeType.build_left);
            m_floorGrade2.SetState(FloorGradeType.build_right);

            // The outer delay of m_currentTime (4) is the build phase; the nested 2.5 delay then
            // calls Hide, 6.5 after Start.
            Timer.S.Post2Scale((int x) => {

                m_floorGrade.SetState(FloorGradeType.build_left);
                m_floorGrade2.SetState(FloorGradeType.build_right);
                for (int i = 0; i < m_grPersons.Length; i++)
                {
                    m_grPersons[i].SetState(GrPersonType.happy);
                }
                
                Timer.S.Post2Scale((int x2) => {
                    Hide();
                },2.5f);
            } , m_currentTime);
        }

        void Hide()
        {
            m_Black.SetActive(false);

            m_muZhuangFir.SetActive(false);
            
            m_muZhuangSec.SetActive(false);
            
            m_floorGrade.gameObject.SetActive(false);
            m_floorGrade2.gameObject.SetActive(false);

            for (int i = 0; i < m_grPersons.Length; i++)
            {
                m_grPersons[i].gameObject.SetActive(false);
            }

            transform.SetParent(FireHotel.S.m_button.transform);

            // m_Black is inactive by now, but its position still places the effect, which is
            // scaled 200 on every axis.
            EffectControl.S.PlayUpgradeStarEffect(m_Black.transform.position, Vector3.one * 200);

            Timer.S.Post2Scale((int x2) => {
                CameraController.S.DoNormalHotelView();
            } , 4);
        }
    }
}
