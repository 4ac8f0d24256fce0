/*
 * Spawns the game's visual effects from object pools registered with the shared pool manager:
 * star-upgrade bursts, shock waves, coins that fly to the currency counters, and rising money
 * labels. InitMgr has to run before any Play or Show method, because those allocate by pool key
 * and the pools exist only once it has loaded their prefabs. Each effect is parented, placed and
 * scaled when it is allocated. The coin and money-label effects return themselves to the pool when
 * their DOTween movement completes.
 */
using DG.Tweening;
using Qarth;
using System;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game {
    public class EffectControl : TMonoSingleton<EffectControl> {

        [SerializeField] private Transform m_EffectRoot;
        private ResLoader m_ResLoader;

        public void InitMgr() {
            // Each prefab is loaded synchronously and registered under a key. The coin pool is
            // keyed "MoneyCollect" but built from the "MoneySingle" asset, so callers must
            // allocate by the key, not by the asset name.
            m_ResLoader = ResLoader.Allocate("EffectControl");
            TMonoSingleton<GameObjectPoolMgr>.S.AddPool("HotelUpStarEffect", m_ResLoader.LoadSync("HotelUpStarEffect") as GameObject, 2, 1);
            TMonoSingleton<GameObjectPoolMgr>.S.AddPool("MoneyCollect", m_ResLoader.LoadSync("MoneySingle") as GameObject, 20, 10);
            TMonoSingleton<GameObjectPoolMgr>.S.AddPool("FloatMoneyText", m_ResLoader.LoadSync("FloatMoneyText") as GameObject, 20, 10);
            TMonoSingleton<GameObjectPoolMgr>.S.AddPool("ShockWave", m_ResLoader.LoadSync("ShockWave") as GameObject, 20, 10);
        }

        /// <summary>
        /// Every particle system found is cleared before it plays, so a reused pooled object starts
        /// empty instead of showing particles left from its last use. Passing true also finds
        /// systems on inactive children.
        /// </summary>
        protected void PlayParticleSystem(GameObject p, Vector3 position, Transform root) {
            p.transform.SetParent(root);
            p.transform.position = position;
            p.SetActive(true);
            var particleSystems = p.GetComponentsInChildren<ParticleSystem>(true);
            for (int i = 0; i < particleSystems.Length; ++i) {
                particleSystems[i].Clear();
                particleSystems[i].Play();
            }
        }
        protected void PlayParticleSystem(GameObject p, Vector3 position, Vector3 rotation, Transform root) {
            p.transform.SetParent(root);
            p.transform.position = position;
            p.transform.eulerAngles = rotation;
            p.SetActive(true);
            var particleSystems = p.GetComponentsInChildren<ParticleSystem>(true);
            for (int i = 0; i < particleSystems.Length; ++i) {
                particleSystems[i].Clear();
                particleSystems[i].Play();
            }
        }
        /// <summary>
        /// This overload does not activate the object and skips inactive children, so only systems
        /// that are already active restart. The position is copied from root.
        /// </summary>
        protected void PlayParticleSystem(GameObject p, Transform root) {
            p.transform.SetParent(root);
            p.transform.position = root.position;
            var particleSystems = p.GetComponentsInChildren<ParticleSystem>();
            for (int i = 0; i < particleSystems.Length; ++i) {
                particleSystems[i].Clear();
                particleSystems[i].Play();
            }
        }

        //播放特效
        public void PlayEffect(Transform parentTrs, Vector3 localPosition, string effectname) {
            // effectname must be a key already registered with the pool manager. The object gets a
            // ParticleCtrller if it has none, and it is placed in parentTrs's local space at unit
            // scale.
            GameObject go = TMonoSingleton<GameObjectPoolMgr>.S.Allocate(effectname);
            if (!go.GetComponent<ParticleCtrller>()) { go.AddComponent<ParticleCtrller>(); }
            go.transform.SetParent(parentTrs);
            go.transform.localPosition = localPosition;
            go.transform.localScale = Vector3.one;
        }

        //播放升级星级的特效
        public void PlayUpgradeStarEffect(Vector3 Pos, Vector3 scale) {
            GameObject go = TMonoSingleton<GameObjectPoolMgr>.S.Allocate("HotelUpStarEffect");
            if (!go.GetComponent<ParticleCtrller>()) { go.AddComponent<ParticleCtrller>(); }
            go.transform.SetParent(this.transform);
            go.transform.localScale = scale;
            go.transform.position = Pos;
        }

        //播放冲击波
        public void PlayShockWaveEffect(Transform targettransform) {
            GameObject go = TMonoSingleton<GameObjectPoolMgr>.S.Allocate("ShockWave");
            go.transform.SetParent(targettransform);
            go.transform.position = targettransform.position;
            // The effect is scaled ten times up, and only the ParticleSystem on the prefab's root
            // object is restarted.
            go.transform.localScale = Vector3.one * 10f;
            var ps = go.transform.GetComponent<ParticleSystem>();
            ps.Clear();
            ps.Play();
        }

        //收集钱特效的播放方法
        public void PlayMoneyCollectEffect(Transform MoneyStart, int moneycount, int MoneyType, float FlyTime = 1) {
            Transform target;
            // No coins spawn unless the gaming panel is open, because the target icons are on it.
            GamingPanel panel = TMonoSingleton<UIMgr>.S.FindPanel<UIID>(UIID.GamingPanel) as GamingPanel;
            if (panel == null) return;
            for (int i = 0; i < moneycount; i++) {
                GameObject money = TMonoSingleton<GameObjectPoolMgr>.S.Allocate("MoneyCollect");
                money.transform.SetParent(panel.transform);
                if (MoneyType == TSingleton<GlobalVariableControl>.S.DiamondID) {
                    money.GetComponent<Image>().sprite = GameExtensions.FindSprite(TMonoSingleton<GameplayMgr>.S.m_SpriteRes, "GamingPanelSpritesData", "DiamondIconSmall");
                    target = panel.GetDiamondImg;
                } else {
                    money.GetComponent<Image>().sprite = GameExtensions.FindSprite(TMonoSingleton<GameplayMgr>.S.m_SpriteRes, "GamingPanelSpritesData", "MoneyIconSmall");
                    target = panel.GetMoneyImg;
                }
                money.transform.localScale = Vector3.one * 1.5f;
                money.transform.position = MoneyStart.position;
                // Each coin first scatters to a random point between -75 and 75 on x and y in the
                // panel's local space, so five coins spread out before they fly.
                Vector3 insidePos = new Vector3(RandomHelper.Range(-75, 75), RandomHelper.Range(-75, 75), 0);
                money.transform.DOLocalMove(insidePos, 0.15f).OnComplete(() => {
                    // The target's position is read only when the second leg starts, so the coins
                    // head to wherever the counter icon is at that moment. Any MoneyType other
                    // than the diamond ID targets the money icon.
                    Vector3 position = target.transform.position;
                    money.transform.DOMove(position, FlyTime).SetEase(Ease.InBack).OnComplete(() => {
                        TMonoSingleton<GameObjectPoolMgr>.S.Recycle(money);
                    });
                });
            }
        }

        //弹出金额的方法
        public void ShowMoneyCountEffect(Transform parent, Vector3 Localpos, BigInteger moneycount) {
            GameObject money = TMonoSingleton<GameObjectPoolMgr>.S.Allocate("FloatMoneyText");
            money.GetComponent<Text>().text = StringHelper.FormatBigMoney(moneycount);
            money.transform.SetParent(parent);
            money.transform.localPosition = Localpos;
            money.transform.localScale = Vector3.one * 1.3f;
            // The label rises 60 units over 1.2 seconds, and the blendable move lets this combine
            // with other moves on the same object. The label goes back to the pool when the rise
            // finishes.
            money.transform.DOBlendableLocalMoveBy(new Vector3(0, 60, 0), 1.2f).SetEase(Ease.OutExpo).OnComplete(() => {
                TMonoSingleton<GameObjectPoolMgr>.S.Recycle(money);
            });
        }
    }
}
