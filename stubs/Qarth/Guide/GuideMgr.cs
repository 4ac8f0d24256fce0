// Stand-in for the Qarth framework's GuideMgr: runs the tutorial from the guide tables (TDGuideTable, TDGuideStepTable).
// Trigger and command classes are registered by type and made by class name with the parameters written in the rows.
// StartGuideTrack starts the triggers of every guide not yet finished; a guide starts when all its triggers are ready
// (asked when tracking starts, whenever one of them reports true, and when the running guide ends); one guide runs at a
// time, lower ids first; its steps run one after another, each step's commands together until one calls FinishStep.
// A guide that ends is saved as finished (PlayerPrefs "GuideFinish_<id>") and never runs again.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Qarth
{
    public class GuideMgr : TMonoSingleton<GuideMgr>
    {
        class Guide
        {
            public int id;
            public List<ITrigger> triggers = new List<ITrigger>();
            public List<TDGuideStep> steps;
            public bool triggersRunning;
        }

        readonly Dictionary<string, Type> m_TriggerTypes = new Dictionary<string, Type>();
        readonly Dictionary<string, Type> m_CommandTypes = new Dictionary<string, Type>();
        readonly List<Guide> m_Waiting = new List<Guide>();
        Guide m_Current;
        GuideStep m_CurrentStep;
        bool m_IsTracking;
        bool m_Busy;
        bool m_CheckPending;
        bool m_FinishRequested;

        public static string GetFinishKey(int guideID) { return "GuideFinish_" + guideID; }

        public void RegisterGuideTrigger(Type type)
        {
            if (type == null || !typeof(ITrigger).IsAssignableFrom(type))
            {
                Log.e("GuideMgr: not a trigger type: {0}", type);
                return;
            }
            m_TriggerTypes[type.Name] = type;
        }

        public void RegisterGuideCommand(Type type)
        {
            if (type == null || !typeof(AbstractGuideCommand).IsAssignableFrom(type))
            {
                Log.e("GuideMgr: not a command type: {0}", type);
                return;
            }
            m_CommandTypes[type.Name] = type;
        }

        public bool IsGuideFinish(int guideID) { return PlayerPrefs.GetInt(GetFinishKey(guideID), 0) == 1; }

        /// <summary>Starts the triggers of every unfinished guide, then starts the first guide that is ready.</summary>
        public void StartGuideTrack()
        {
            if (m_IsTracking) return;
            m_IsTracking = true;
            foreach (var row in TDGuideTable.dataList)
            {
                if (IsGuideFinish(row.id)) continue;
                var guide = new Guide { id = row.id, steps = TDGuideStepTable.GetStepsByGuideID(row.id) };
                foreach (var spec in ParseSpecs(row.trigger))
                {
                    var trigger = Create<ITrigger>(m_TriggerTypes, spec.Key, "trigger", row.id);
                    if (trigger == null) continue;
                    try { trigger.SetParam(spec.Value); }
                    catch (Exception e) { Log.e("GuideMgr: guide {0} trigger {1} SetParam: {2}", row.id, spec.Key, e); }
                    guide.triggers.Add(trigger);
                }
                m_Waiting.Add(guide);
            }
            Log.i("GuideMgr: tracking {0} guide(s)", m_Waiting.Count);
            m_Busy = true;
            foreach (var guide in m_Waiting) StartTriggers(guide);
            m_Busy = false;
            CheckStart();
        }

        void StartTriggers(Guide guide)
        {
            guide.triggersRunning = true;
            foreach (var t in guide.triggers)
            {
                try { t.Start(OnTriggerReport); }
                catch (Exception e) { Log.e("GuideMgr: guide {0} trigger {1} Start: {2}", guide.id, t.GetType().Name, e); }
            }
        }

        void StopTriggers(Guide guide)
        {
            if (!guide.triggersRunning) return;
            guide.triggersRunning = false;
            foreach (var t in guide.triggers)
            {
                try { t.Stop(); }
                catch (Exception e) { Log.e("GuideMgr: guide {0} trigger {1} Stop: {2}", guide.id, t.GetType().Name, e); }
            }
        }

        void OnTriggerReport(bool ready, ITrigger trigger)
        {
            if (!ready) return;
            if (m_Busy || m_Current != null) { m_CheckPending = true; return; }
            CheckStart();
        }

        static bool IsReady(Guide guide)
        {
            foreach (var t in guide.triggers)
            {
                try
                {
                    if (!t.isReady) return false;
                }
                catch (Exception e)
                {
                    Log.w("GuideMgr: guide {0} trigger {1} isReady: {2}", guide.id, t.GetType().Name, e.Message);
                    return false;
                }
            }
            return true;
        }

        /// <summary>Starts the first waiting guide whose triggers are all ready, if none runs.</summary>
        void CheckStart()
        {
            m_CheckPending = false;
            if (m_Current != null || m_Busy) return;
            foreach (var guide in m_Waiting)
            {
                if (!IsReady(guide)) continue;
                StartGuide(guide);
                return;
            }
        }

        void StartGuide(Guide guide)
        {
            m_Waiting.Remove(guide);
            StopTriggers(guide);
            m_Current = guide;
            Log.i("GuideMgr: guide {0} starts ({1} step(s))", guide.id, guide.steps.Count);
            StartStep(0);
        }

        void StartStep(int index)
        {
            if (index >= m_Current.steps.Count)
            {
                FinishGuide();
                return;
            }
            var row = m_Current.steps[index];
            var step = new GuideStep { stepID = row.id, guideID = m_Current.id, index = index };
            m_CurrentStep = step;
            Log.i("GuideMgr: guide {0} step {1}: {2}", m_Current.id, row.id, row.command);
            foreach (var spec in ParseSpecs(row.command))
            {
                var cmd = Create<AbstractGuideCommand>(m_CommandTypes, spec.Key, "command", m_Current.id);
                if (cmd == null) continue;
                try { cmd.SetParam(spec.Value); }
                catch (Exception e) { Log.e("GuideMgr: step {0} command {1} SetParam: {2}", row.id, spec.Key, e); }
                step.commands.Add(cmd);
            }
            if (step.commands.Count == 0)
            {
                Log.w("GuideMgr: step {0} has no command to run; it ends at once", row.id);
                EndStep(step);
                return;
            }
            m_Busy = true;
            m_FinishRequested = false;
            foreach (var cmd in step.commands)
            {
                try { cmd.StartCommand(step); }
                catch (Exception e) { Log.e("GuideMgr: step {0} command {1} OnStart: {2}", row.id, cmd.GetType().Name, e); }
            }
            m_Busy = false;
            if (m_FinishRequested && m_CurrentStep == step) EndStep(step);
        }

        /// <summary>Called by a command (AbstractGuideCommand.FinishStep): ends its step if it is the running one.</summary>
        internal void FinishStep(AbstractGuideCommand cmd)
        {
            var step = cmd.guideStep;
            if (step == null || step != m_CurrentStep || step.isFinished) return;
            if (m_Busy) { m_FinishRequested = true; return; }
            EndStep(step);
        }

        void EndStep(GuideStep step)
        {
            step.isFinished = true;
            m_Busy = true;
            foreach (var cmd in step.commands)
            {
                try { cmd.FinishCommand(false); }
                catch (Exception e) { Log.e("GuideMgr: step {0} command {1} OnFinish: {2}", step.stepID, cmd.GetType().Name, e); }
            }
            m_Busy = false;
            StartStep(step.index + 1);
        }

        void FinishGuide()
        {
            int id = m_Current.id;
            PlayerPrefs.SetInt(GetFinishKey(id), 1);
            PlayerPrefs.Save();
            Log.i("GuideMgr: guide {0} finished", id);
            m_Current = null;
            m_CurrentStep = null;
            CheckStart();
        }

        void Update()
        {
            if (m_CheckPending && !m_Busy && m_Current == null) CheckStart();
        }

        protected override void OnDestroy()
        {
            if (m_CurrentStep != null && !m_CurrentStep.isFinished)
            {
                foreach (var cmd in m_CurrentStep.commands)
                {
                    try { cmd.FinishCommand(true); }
                    catch (Exception e) { Log.e("GuideMgr: command {0} OnFinish(force): {1}", cmd.GetType().Name, e); }
                }
            }
            foreach (var guide in m_Waiting) StopTriggers(guide);
            base.OnDestroy();
        }

        T Create<T>(Dictionary<string, Type> types, string name, string kind, int guideID) where T : class
        {
            if (!types.TryGetValue(name, out var type))
            {
                Log.e("GuideMgr: guide {0}: {1} {2} is not registered", guideID, kind, name);
                return null;
            }
            try { return (T)Activator.CreateInstance(type); }
            catch (Exception e)
            {
                Log.e("GuideMgr: guide {0}: cannot make {1} {2}: {3}", guideID, kind, name, e);
                return null;
            }
        }

        /// <summary>"A:p1|p2;B;C:p" -> (A, ["p1","p2"]), (B, []), (C, ["p"]).</summary>
        static List<KeyValuePair<string, object[]>> ParseSpecs(string text)
        {
            var result = new List<KeyValuePair<string, object[]>>();
            if (string.IsNullOrWhiteSpace(text)) return result;
            foreach (var part in text.Split(';'))
            {
                var spec = part.Trim();
                if (spec.Length == 0) continue;
                int colon = spec.IndexOf(':');
                string name = colon < 0 ? spec : spec.Substring(0, colon).Trim();
                object[] args = new object[0];
                if (colon >= 0)
                {
                    var ps = spec.Substring(colon + 1).Split('|');
                    args = new object[ps.Length];
                    for (int i = 0; i < ps.Length; i++) args[i] = ps[i].Trim();
                }
                result.Add(new KeyValuePair<string, object[]>(name, args));
            }
            return result;
        }
    }
}
