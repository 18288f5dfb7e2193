// Part of a plain stand-in for the Unity engine (UnityEngine.MonoBehaviour), so the game's scripts run under .NET.
using System.Collections;

namespace UnityEngine
{
    /// <summary>
    /// Base of the game's scripts: gets the engine's messages, runs coroutines and delayed calls.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        /// <summary>Runs the routine's first step at once; null (with an error) when the object is inactive, as Unity.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy || gameObject.isAsset)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            return PlayerLoop.StartCoroutine(this, routine);
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null && routine.owner == this)
            {
                routine.Stop();
            }
        }

        public void StopAllCoroutines()
        {
            PlayerLoop.StopCoroutines(this);
        }

        /// <summary>Calls the named method after delay seconds of scaled time.</summary>
        public void Invoke(string methodName, float delay)
        {
            PlayerLoop.AddInvoke(this, methodName, delay);
        }
    }
}
