/*
 * Defines the startup sequence as four execution nodes that StartProcessModule appends in order:
 * environment setup, table loading, module creation, then login. Each node signals completion
 * through isFinish. Most nodes finish inside OnBegin, but LoadTableNode keeps reporting unfinished
 * from OnExecute until TableModule has parsed every preloaded table. That holds module creation
 * back until the table data exists.
 */
using System;
using Qarth;
using UnityEngine;

namespace SydaTia.Game
{
    public class InitEnvironmentNode : ExecuteNode
    {
        public override void OnBegin()
        {
            Log.i("ExecuteNode:" + GetType().Name);
            
            // 初始化资源管理器
            TMonoSingleton<ResMgr>.S.InitResMgr();

            // 初始化 AppConfig
            AppConfig.S.InitAppConfig();

            // 随机种子
            RandomHelper.seed = (int)DateTime.Now.Ticks;
            bool dumpToFile = AppConfig.S.dumpToFile;
            
            isFinish = true;
        }
    }
    
    public class LoadTableNode : ExecuteNode
    {
        private TableModule m_TableModule;
        
        public override void OnBegin()
        {
            Log.i("ExecuteNode:" + GetType().Name);

            // 表格模块
            m_TableModule = GameMgr.S.AddCom<TableModule>();
        }
        
        public override void OnExecute()
        {
            // 预加载表结束才算完成
            isFinish = m_TableModule.isTableLoadFinish;
        }
    }
    
    public class InitModuleNode : ExecuteNode
    {
        public override void OnBegin()
        {
            Log.i("ExecuteNode:" + GetType().Name);

            // 时间器
            var timer = TMonoSingleton<Timer>.S;

            // 广告
            TSingleton<AdsMgr>.S.InitAllAdData();
            TSingleton<PurchaseModule>.S.Init();

            // 应用安全
            TSingleton<SecurityMgr>.S.DoSecurityChecker();
            
            // 公共UI数据
            GameMgr.S.AddCom<UIDataModule>();

            // 玩家输入管理器
            GameMgr.S.AddCom<InputModule>();

            // 公共资源管理器
            GameMgr.S.AddCom<CommonResModule>();

            // 引导
            GameMgr.S.AddCom<GuideModule>();

            // 颜色模块
            TSingleton<ColorModule>.S.Init();
            TSingleton<SignSystem>.S.InitSignSystem(); // 初始化签名系统


            isFinish = true;
        }
    }
    
    public class LoginNode : ExecuteNode
    {
        /// <summary>
        /// Finishes on its first OnExecute call without further work.
        /// </summary>
        public override void OnExecute()
        {
            Log.i("ExecuteNode:" + GetType().Name);
            isFinish = true;
        }
    }

    public class StartProcessModule : AbstractStartProcess
    {
        protected override void InitExechuteContainer()
        {
            // Append order is run order; moving LoadTableNode after InitModuleNode would let
            // modules start before any table is parsed.
            Append(new InitEnvironmentNode());

            Append(new LoadTableNode());

            Append(new InitModuleNode());
            
            Append(new LoginNode());
        }
    }
}
