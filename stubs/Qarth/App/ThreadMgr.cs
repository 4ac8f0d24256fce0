// Stand-in for the Qarth framework's ThreadMgr: one background work thread that runs posted actions in order.
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace Qarth
{
    public class WorkThread
    {
        readonly BlockingCollection<Action> m_Queue = new BlockingCollection<Action>();
        readonly Thread m_Thread;

        public WorkThread(string name)
        {
            m_Thread = new Thread(Run) { IsBackground = true, Name = name };
            m_Thread.Start();
        }

        public void PostAction(Action action)
        {
            if (action != null) m_Queue.Add(action);
        }

        void Run()
        {
            foreach (var action in m_Queue.GetConsumingEnumerable())
            {
                try { action(); }
                catch (Exception e) { Log.e("WorkThread: {0}", e); }
            }
        }
    }

    public class ThreadMgr : TSingleton<ThreadMgr>
    {
        WorkThread m_WorkThread;

        public void Init()
        {
            if (m_WorkThread != null) return;
            m_WorkThread = new WorkThread("Qarth.WorkThread");
            Log.i("ThreadMgr: work thread started");
        }

        public WorkThread workThread
        {
            get
            {
                if (m_WorkThread == null) Init();
                return m_WorkThread;
            }
        }
    }
}
