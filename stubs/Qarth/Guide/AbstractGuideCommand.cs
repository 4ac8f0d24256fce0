// Stand-in for the Qarth framework's guide command base and guide step: a step (a row of the guide step table) runs
// its commands together; the step ends when one of them calls FinishStep, and then every command of the step gets
// OnFinish(false). OnFinish(true) means the guide was stopped before the step ended.
using System.Collections.Generic;

namespace Qarth
{
    public class GuideStep
    {
        public int stepID;
        public int guideID;
        /// <summary>The step's place in its guide, from 0.</summary>
        public int index;
        internal readonly List<AbstractGuideCommand> commands = new List<AbstractGuideCommand>();
        internal bool isFinished;
    }

    public abstract class AbstractGuideCommand
    {
        GuideStep m_GuideStep;

        public GuideStep guideStep { get { return m_GuideStep; } }

        /// <summary>The step row's parameters for this command, each a string.</summary>
        public virtual void SetParam(object[] param) { }

        internal void StartCommand(GuideStep step)
        {
            m_GuideStep = step;
            OnStart();
        }

        internal void FinishCommand(bool forceClean) { OnFinish(forceClean); }

        protected virtual void OnStart() { }
        protected virtual void OnFinish(bool forceClean) { }

        /// <summary>Ends the step this command belongs to; the guide goes on with its next step.</summary>
        public void FinishStep()
        {
            if (m_GuideStep == null) return;
            TMonoSingleton<GuideMgr>.S.FinishStep(this);
        }
    }
}
