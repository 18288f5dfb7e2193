// Part of a plain stand-in for the Unity engine (coroutines and what they yield), so the game's scripts run under .NET.
using System.Collections;
using System.Collections.Generic;
using System.Threading;

namespace UnityEngine
{
    /// <summary>Base of the things a coroutine can wait for.</summary>
    public class YieldInstruction
    {
    }

    /// <summary>
    /// A running coroutine. Holds a stack of routines: a yielded IEnumerator runs nested on top of
    /// the routine that yielded it.
    /// </summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waitFor;
        internal int yieldFrame;
        internal float resumeTime;
        internal bool finished;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        internal void Stop()
        {
            finished = true;
            stack.Clear();
        }
    }

    /// <summary>Waits the given seconds of scaled time.</summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>Waits until the end of the frame, after LateUpdate.</summary>
    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    /// <summary>A condition to wait for: the coroutine waits while keepWaiting is true.</summary>
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            return keepWaiting;
        }

        public void Reset()
        {
        }
    }

    /// <summary>Something that finishes over time (a scene load, a web request).</summary>
    public class AsyncOperation : YieldInstruction
    {
        private volatile bool _isDone;
        private float _progress;

        public float progress
        {
            get { return Volatile.Read(ref _progress); }
            internal set { Volatile.Write(ref _progress, value); }
        }

        public bool allowSceneActivation { get; set; } = true;

        public bool isDone
        {
            get { return _isDone; }
            internal set { _isDone = value; }
        }
    }
}
