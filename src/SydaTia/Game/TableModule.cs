/*
 * Owns table loading as a game module. On awake it fills TableConfig's preload and delayed-load
 * lists with table metadata, then runs TableMgr's preload coroutine on the module's actor. When
 * loading finishes, the constant-table arrays are built and isTableLoadFinish turns true, which
 * LoadTableNode polls. SwitchLanguage reuses the same flag while it reloads only the language
 * table under a key-suffixed name.
 */
using Qarth;
using UnityEngine;

namespace SydaTia.Game
{
    public class TableModule : AbstractModule
    {
        private bool m_IsTableLoadFinish;
        public bool isTableLoadFinish
        {
            get { return m_IsTableLoadFinish;}
        }

        public void SwitchLanguage(string key)
        {
            var arr = new TDTableMetaData[1];
            // The file name is the language table name plus an underscore and the key: a table
            // named Language with key en is read from Language_en.
            arr[0] = new TDTableMetaData(TDLanguageTable.Parse, FormatTableName(TDLanguageTable.metaData.tableName, key));
            
            // Cleared first so anything polling isTableLoadFinish waits until
            // OnLanguageSwitchLoadFinish runs.
            m_IsTableLoadFinish = false;
            actor.StartCoroutine(TableMgr.S.ReadAll(arr, OnLanguageSwitchLoadFinish));
        }

        private string FormatTableName(string rawName, string key)
        {
            return string.Format("{0}_{1}", rawName, key);
        }
        
        protected override void OnComAwake()
        {
            // Both lists must be set before PreReadAll starts, since it is given no table list of
            // its own.
            InitPreLoadTableMetaData();
            InitDelayLoadTableMetaData();
            
            m_IsTableLoadFinish = false;
            actor.StartCoroutine(TableMgr.S.PreReadAll(OnTableLoadFinish));
        }
        
        private void OnLanguageSwitchLoadFinish()
        {
            m_IsTableLoadFinish = true;
            Log.i("OnLanguageSwitchLoadFinish.");
        }
        private void OnTableLoadFinish()
        {
            // 常量表初始化
            TDConstTable.InitArrays(typeof(ConstType));
            
            // Set only after the constant arrays are built, so a caller that sees true can use
            // ConstType constants.
            m_IsTableLoadFinish = true;
        }
        
        private void InitPreLoadTableMetaData()
        {
            // 表格解析数据
            TableConfig.preLoadTableArray = new TDTableMetaData[]
            {
                TDConstTable.metaData,          // 常量表
                TDLanguageTable.GetLanguageMetaData(),    // 多语言表
                TDGuideTable.metaData,          // 引导表
                TDGuideStepTable.metaData,      // 引导对话步骤表

                TDAdConfigTable.metaData,       // 广告SDK配置表
                TDAdPlacementTable.metaData,    // 广告位置配置表
                TDSocialAdapterTable.metaData,  // 社交平台接口适配表
                TDPurchaseTable.metaData,       // 内购项目表
                TDRemoteConfigTable.metaData,   // 服务器配置表
                TDAppConfigTable.metaData,      // 应用配置表
                
                TDBusinessTable.metaData,
                TDManagerTable.metaData,
                TDRoomTable.metaData,
                TDRoomUpgradeTable.metaData,
                TDTaxTable.metaData,
                TDRoomBaseTable.metaData,
                TDRoomUnlockTable.metaData,
                TDRateTable.metaData,
                TDHotelTable.metaData,
                TDReportItemTable.metaData,
                TDTalkTable.metaData,
                TDAchievementTable.metaData,
                TDMypurchaseTable.metaData,
            };
        }
        
        private void InitDelayLoadTableMetaData()
        {
            // 表格解析数据
            TableConfig.delayLoadTableArray = new TDTableMetaData[]
            {
                
            };
        }
    }
}
