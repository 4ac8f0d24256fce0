// Stand-in for the Qarth framework's start process: a module that runs its execute nodes in order over frames. A node's
// OnBegin runs once, then its OnExecute once a frame until it sets isFinish; then the next node; after the last,
// the finish callback.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Qarth
{
    public class ExecuteNode
    {
        public bool isFinish { get; set; }

        public virtual void OnBegin() { }

        public virtual void OnExecute() { }
    }

    public abstract class AbstractStartProcess : AbstractModule
    {
        readonly List<ExecuteNode> m_NodeList = new List<ExecuteNode>();
        bool m_IsInit;

        protected abstract void InitExechuteContainer();

        protected void Append(ExecuteNode node)
        {
            if (node != null) m_NodeList.Add(node);
        }

        public void StartProcess(Action onFinish)
        {
            if (!m_IsInit)
            {
                m_IsInit = true;
                InitExechuteContainer();
            }
            actor.StartCoroutine(RunNodes(onFinish));
        }

        IEnumerator RunNodes(Action onFinish)
        {
            foreach (var node in m_NodeList.ToArray())
            {
                node.isFinish = false;
                if (!Step(node, true)) continue;
                while (!node.isFinish)
                {
                    if (!Step(node, false)) break;
                    if (!node.isFinish) yield return null;
                }
            }
            Log.i("StartProcess: all {0} nodes done", m_NodeList.Count);
            if (onFinish != null) onFinish();
        }

        // Runs OnBegin or OnExecute; a node that throws is logged and left, so the start goes on.
        static bool Step(ExecuteNode node, bool begin)
        {
            try
            {
                if (begin) node.OnBegin();
                else node.OnExecute();
                return true;
            }
            catch (Exception e)
            {
                Log.e("StartProcess: node {0} failed: {1}", node.GetType().Name, e);
                node.isFinish = true;
                return false;
            }
        }
    }
}
