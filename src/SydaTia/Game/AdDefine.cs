/*
 * Holds the ad placement names, the tags naming the panel that asks for an ad, and the event data
 * keys, all as public static string fields of AdDefine. None of them is const or readonly, so any
 * code can reassign them while the game runs.
 */
namespace SydaTia.Game
{
    public class AdDefine
    {
        public static string AD_PLACEMENT_MAIN_BANER = "MainBanner";
        public static string AD_PLACEMENT_GOLD_REWARD = "GoldReward";
        public static string AD_PLACEMENT_MAP_REWARD = "MapReward";
        public static string AD_PLACEMENT_MODEL_REWARD = "ModelReward";
        public static string AD_PLACEMENT_MAIN_INTER = "MainInter";

        public static string AD_TAG_TIMEREWARDPANEL = "TimeRewardPanel";
        public static string AD_TAG_BOUNSPANEL = "BounsPanel";
        public static string AD_TAG_UPGRADEITEM = "UpgradeItem";
        public static string AD_TAG_LEVELUPPANEL = "LevelUpPanel";
        public static string AD_TAG_BATTERYPANEL = "BatteryPanel";
        public static string AD_TAG_WELCOMPANEL = "WelcomePanel";
        public static string AD_TAG_SHOPMANPANEL = "ShopManPanel";
        public static string AD_TAG_PIGPANEL = "PigPanel";
        public static string AD_TAG_JUICEMANPANEL = "JuiceManPanel";
        public static string AD_TAG_RANDOMCHANGE = "RandomChangePanel";
        public static string AD_UPGRADEJUCIEBOXPANEL = "UpgradeJuiceBoxPanel";

        /// <summary>
        /// Callers get the string values, not the field names, so DATA_UPGRADE_ITEM_INDEX yields
        /// "UpdateItemLevelUp".
        /// </summary>
        public static string DATA_CLICK_BOUNS = "ClickBouns";
        public static string DATA_UPGRADE_ITEM_INDEX = "UpdateItemLevelUp";
        public static string DATA_CLICK_RATEBUTTON = "ClickRate";
    }
}
