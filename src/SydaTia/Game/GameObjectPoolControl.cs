/*
 * Loads the star-upgrade effect prefab and registers it with the shared pool manager under
 * "HotelUpStarEffect" when InitMgr is called.
 */
using Qarth;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using UnityEngine;

namespace SydaTia.Game {
    public class GameObjectPoolControl : TMonoSingleton<GameObjectPoolControl> {

        private ResLoader m_ResLoader;

        public void InitMgr() {
            m_ResLoader = ResLoader.Allocate("EffectControl");
            TMonoSingleton<GameObjectPoolMgr>.S.AddPool("HotelUpStarEffect", m_ResLoader.LoadSync("HotelUpStarEffect") as GameObject, 2, 1);
        }
    }
}
