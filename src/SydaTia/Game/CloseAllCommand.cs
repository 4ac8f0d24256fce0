/*
 * A guide step that, when it finishes, closes every open panel after a delay in seconds taken from
 * its first parameter.
 */
using Qarth;
using UnityEngine;

namespace SydaTia.Game
{
    /// <summary>
    /// 关闭所有界面
    /// </summary>
    public class CloseAllCommand : AbstractGuideCommand
    {
        float closetime = 1f;

        public override void SetParam(object[] pv)
        {
            // With no parameters, the one-second default delay is kept.
            if (pv.Length != 0)
            {
                closetime = ((string)pv[0]).String2Float();
            }
        }

        protected override void OnStart()
        {
          
        }

        protected override void OnFinish(bool forceClean)
        {
            Qarth.TMonoSingleton<Qarth.Timer>.S.Post2Really((x) => {
                TSingleton<UIShowControl>.S.CloseAllPanel();
            }, closetime);
        }
    }
}
