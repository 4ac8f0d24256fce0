// Stand-in for the Qarth framework's guide trigger interface: a condition that tells the GuideMgr when its guide
// may start. The GuideMgr makes one per guide row by class name, hands it the row's parameters, starts it with a
// listener and asks isReady; a trigger may also report through the listener (true when ready) whenever it checks.
using System;

namespace Qarth
{
    public interface ITrigger
    {
        bool isReady { get; }
        void Start(Action<bool, ITrigger> l);
        void Stop();
        void SetParam(object[] param);
    }
}
