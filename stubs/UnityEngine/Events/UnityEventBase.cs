// Part of a plain stand-in for Unity (UnityEngine.Events): the listener list every UnityEvent keeps.
// Only runtime listeners exist here; the listeners a scene file would wire are not rebuilt.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public abstract class UnityEventBase
    {
        private readonly List<Delegate> m_Calls = new List<Delegate>();

        internal void AddCall(Delegate call)
        {
            m_Calls.Add(call);
        }

        public void RemoveAllListeners()
        {
            m_Calls.Clear();
        }

        /// <summary>
        /// A copy of the listeners, so a listener that adds or removes listeners changes the next
        /// Invoke, not the running one. A listener whose target object was destroyed is skipped, as
        /// in Unity.
        /// </summary>
        protected List<Delegate> PrepareInvoke()
        {
            List<Delegate> calls = new List<Delegate>();
            foreach (Delegate call in m_Calls)
            {
                Object target = call.Target as Object;
                if (ReferenceEquals(target, null) || target != null)
                {
                    calls.Add(call);
                }
            }
            return calls;
        }
    }
}
