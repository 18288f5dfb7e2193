// Part of a plain stand-in for Unity (UnityEngine.Events): the listener lists every UnityEvent keeps:
// the runtime listeners, and the persistent ones a scene file would wire (added by the host's scene).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public abstract class UnityEventBase
    {
        private readonly List<Delegate> m_Calls = new List<Delegate>();
        private readonly List<Delegate> m_PersistentCalls = new List<Delegate>();

        internal void AddCall(Delegate call)
        {
            m_Calls.Add(call);
        }

        internal void AddPersistentCall(Delegate call)
        {
            m_PersistentCalls.Add(call);
        }

        public int GetPersistentEventCount()
        {
            return m_PersistentCalls.Count;
        }

        /// <summary>
        /// Gives a copy of the event the persistent listeners, each on the copy of its target where
        /// map has one (a prefab's button calls its own copy's method).
        /// </summary>
        internal void CopyPersistentCalls(UnityEventBase copy, Func<object, object> map)
        {
            foreach (Delegate call in m_PersistentCalls)
            {
                copy.m_PersistentCalls.Add(Delegate.CreateDelegate(call.GetType(), map(call.Target), call.Method));
            }
        }

        public void RemoveAllListeners()
        {
            m_Calls.Clear();
        }

        /// <summary>
        /// A copy of the listeners, the persistent ones first, so a listener that adds or removes
        /// listeners changes the next Invoke, not the running one. A listener whose target object was
        /// destroyed is skipped, as in Unity.
        /// </summary>
        protected List<Delegate> PrepareInvoke()
        {
            List<Delegate> calls = new List<Delegate>();
            foreach (Delegate call in m_PersistentCalls.Concat(m_Calls))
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
