/*
 * Gathers compile-time constants shared across the game: ad and event keys, currency and factory
 * type ids, a speed time scale, sound keys, the wheel cost, skin and reward rates, analytics field
 * keys, and sprite-sheet and sprite names. Because they are const, each value is copied into
 * calling code at compile time, so changing one means rebuilding those callers.
 */
namespace SydaTia.Game
{
    public class Define
    {
        //广告接入元素
        public const string AD_SHOP_REWARD = "ShopReward";
        public const string BONUS_CLICKED = "BonusClicked";
        public const string BUZZ_STATE = "BuzzState";

        //货币类型
        public const int CURRENCY_COIN = 1;
        public const int CURRENCY_MEDAL = 2;
        public const int CURRENCY_DIAMOND = 3;
        public const int CURRENCY_SellCount = 4;

        //咖啡机货币类型
        public const int CURRENCY_COIN_Coffee = 5;
        public const int CURRENCY_MEDAL_Coffee = 6;
        public const int CURRENCY_DIAMOND_Coffee = 7;
        public const int CURRENCY_SellCount_Coffee = 8;

        //工厂类型（额外添加的咖啡机）
        public const int FACTORY_TYPE_JUICE = 0;
        public const int FACTORY_TYPE_COFFEE = 1;

        public const float SpeedTimeScale = 0.5f;

        //声音相关
        public const string ButtonDefaultSound = "ButtonDefault";
        public const string CLICK_WHEEL_START = "ClickWheelStart";

        //WheelPanel
        public const int WHEEL_COSTDIAMOND = 15;

        //皮肤
        public const float BASE_SKIN_MULTY = 1.0f;
        public const int SKIN_MAX_LVL = 10;

        public const int BONUS_COIN_RATE = 100;

        //宝箱
        public const int BOX_COIN_RATE = 25;

        //离线收益
        public const int OFFINE_CONIN_RATE = 1;

        // 埋点上传的本地 key
        public const string item_id = "item_id";
        public const string count = "count";
        public const string target = "target";
        public const string value = "value";
        public const string source = "source";
        public const string page = "page";
        public const string type = "type";
        public const string item_type = "item_type";

        /**  场景UI接口 分配spritesheet **/
        public const string CommonSpriteDataName = "CommonSpritesData";
        public const string ManagerSpriteDataName = "ManagerPanelSpritesData";
        public const string BoostSpriteDataName = "BoostPanelSpritesData";
        public const string RoomUpgradeDataName = "RoomUpgradePanelSpritesData";
        /**  UpgradePanel 分配spritesheet 图片命名 **/
        public const string UpgradeBtnGrey = "BtnUpgradeGrey";
        public const string UpgradeBtnUnlock = "BtnUnlock";
        public const string UpgradeBtnNormal = "BtnUpgrade";

        /// <summary>
        /// These are the manager-panel counterparts of the upgrade button sprite names above.
        /// </summary>
        public const string UpgradeBtnNormalManager = "ManagerUpgradeBtn";
        public const string UpgradeBtnHireManager = "ManagerUpgradeBtnHire";
        public const string UpgradeBtnGreyManager = "ManagerUpgradeBtnGrey";

        public const string BoostDiamond_NotEarn = "BoostDiamond2";
        public const string BoostDiamond_IsEarn = "DiamondEarn";

        //广告
        public const string AD_MAIN_INTER = "MainInter";
        public const string AD_BONUS_REWARD = "MainBonus";
    }
}
