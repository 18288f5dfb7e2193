// Part of a plain stand-in for Unity (UnityEngine.AndroidJavaObject): the game's Java SDK (ads, pay,
// login, statistics) is not here. Each call is written to the log and does nothing else; it answers
// false, "" or 0, and never calls back, so no ad is shown and nothing is ever paid for.
using System;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        /// <summary>
        /// The Java class the calls go to; null once disposed.
        /// </summary>
        protected string m_ClassName;

        public AndroidJavaObject(string className, params object[] args)
        {
            m_ClassName = className;
        }

        /// <summary>
        /// Logs the call as "[SDK] name(args)".
        /// </summary>
        public void CallStatic(string methodName, params object[] args)
        {
            Debug.Log("[SDK] " + methodName + "(" + string.Join(", ", (args ?? new object[0]).Select(a => a == null ? "null" : a.ToString())) + ")");
        }

        /// <summary>
        /// Logs the call and answers the Java default: false for bool, "" for string, 0 for numbers.
        /// </summary>
        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            CallStatic(methodName, args);
            if (typeof(ReturnType) == typeof(string))
            {
                return (ReturnType)(object)"";
            }
            return default(ReturnType);
        }

        /// <summary>
        /// Lets go of the Java class.
        /// </summary>
        public void Dispose()
        {
            m_ClassName = null;
        }
    }
}
