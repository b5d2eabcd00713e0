/*
 * Keeps one multicast delegate per event name. Listeners are combined into it or taken out of it,
 * and sending calls every listener in the order added, with the same argument array. Awake must
 * run before any other call, as it creates the dictionary.
 */
using System.Collections.Generic;

namespace DigitalColoring
{
    /// <summary>
    /// Carries events between the parts of the game, one delegate per MethodName.
    /// </summary>
    public class MessageManager : BaseManager
    {
        private Dictionary<MethodName, MessageDelegate> dict_Message;

        public MessageManager(GlobalControl globalControl) : base(globalControl)
        {
        }

        public override void Awake()
        {
            dict_Message = new Dictionary<MethodName, MessageDelegate>();
        }

        public void AddListener(MethodName methodName, MessageDelegate messageDelegate)
        {
            // An absent key leaves listeners null, and null plus a delegate is that delegate, so
            // the first listener needs no special case; adding one twice makes it run twice.
            dict_Message.TryGetValue(methodName, out MessageDelegate listeners);
            dict_Message[methodName] = listeners + messageDelegate;
        }

        public void RemoveListener(MethodName methodName, MessageDelegate messageDelegate)
        {
            if (dict_Message.TryGetValue(methodName, out MessageDelegate listeners))
            {
                // Removing the last listener leaves null in the dictionary, which SendEvent skips.
                dict_Message[methodName] = listeners - messageDelegate;
            }
        }

        /// <summary>
        /// Does nothing when no one listens.
        /// </summary>
        public void SendEvent(MethodName methodName, params object[] objs)
        {
            if (dict_Message.TryGetValue(methodName, out MessageDelegate listeners) && listeners != null)
            {
                listeners(objs);
            }
        }
    }
}
