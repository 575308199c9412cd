/*
 * Keeps one multicast delegate per event name; a new listener is combined with those already
 * there, and dispatch wraps the parameter in an EventArgs and calls them all in the order added. A
 * name with no listeners dispatches nothing.
 */
using System.Collections.Generic;
using PELDENOR.GameFacde;

namespace PELDENOR
{
    /// <summary>
    /// 事件管理器：按事件名注册和派发
    /// </summary>
    public class EventManager
    {
        private Dictionary<string, NWAction<EventArgs>> listeners = new Dictionary<string, NWAction<EventArgs>>();

        public void AddEventListener(string eventName, NWAction<EventArgs> listener)
        {
            listeners.TryGetValue(eventName, out NWAction<EventArgs> existing);
            listeners[eventName] = existing + listener;
        }

        public void DispatchEvent(string eventName, object param)
        {
            if (listeners.TryGetValue(eventName, out NWAction<EventArgs> listener))
            {
                listener(new EventArgs { param = param });
            }
        }
    }
}
