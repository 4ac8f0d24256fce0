/*
 * Caches handler instances by class name. The first request for a name creates a handler through
 * GameExtensions.CreateHandler and stores it, and later requests for that name return the same
 * instance.
 */
using Qarth;
using System.Collections.Generic;

namespace SydaTia.Game
{
    public class HandlerMgr : TSingleton<HandlerMgr>
    {
        Dictionary<string, IBaseHandler> m_DicHandler;

        public override void OnSingletonInit()
        {
            base.OnSingletonInit();
            // Created in OnSingletonInit, so GetHandlerByName needs the singleton to have been
            // initialised.
            m_DicHandler = new Dictionary<string, IBaseHandler>();
        }

        public IBaseHandler GetHandlerByName(string className)
        {            
            IBaseHandler handler = null;
            m_DicHandler.TryGetValue(className, out handler);
            if (handler == null)
            {
                handler = GameExtensions.CreateHandler<IBaseHandler>(className);
                m_DicHandler.Add(className, handler);
            }                
            return handler;
        }
    }
}
