// Part of a plain stand-in for the Unity engine (Animation and Animator), so the game's scripts run under .NET.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Plays clips by name for the length the scene gave them (0 when none) in scaled time (or
    /// unscaled, when the host says so), and fires
    /// each clip event (a method name at a time) on every MonoBehaviour of its object.
    /// </summary>
    public class Animation : Behaviour, IEnumerable
    {
        private sealed class Clip
        {
            public string name;
            public float length;
            public (float time, string method)[] events;
        }

        private readonly Dictionary<string, Clip> _clips = new Dictionary<string, Clip>();
        private Clip _playing;
        private float _elapsed;
        private bool _justStarted;
        private int _nextEvent;

        /// <summary>
        /// The host's (not Unity's): the clips run in unscaled time, so they go on while
        /// Time.timeScale is 0 (as an animator set to unscaled time would). Off by default.
        /// </summary>
        public bool unscaledTime { get; set; }

        /// <summary>
        /// The host's (not Unity's): gives the object a clip of that length whose events call the
        /// named methods at their times. Stands in for the clips a scene's Animation holds.
        /// </summary>
        public void AddClip(string name, float length, params (float time, string method)[] events)
        {
            var sorted = new List<(float time, string method)>(events);
            sorted.Sort((a, b) => a.time.CompareTo(b.time));
            _clips[name] = new Clip { name = name, length = length, events = sorted.ToArray() };
        }

        /// <summary>Plays the clip from its start; a clip the scene never gave lasts 0 and has no events.</summary>
        public bool Play(string animation)
        {
            Clip clip;
            if (!_clips.TryGetValue(animation, out clip))
            {
                clip = new Clip { name = animation, length = 0f, events = new (float, string)[0] };
            }
            _playing = clip;
            _elapsed = 0f;
            _justStarted = true;
            _nextEvent = 0;
            return true;
        }

        public void Stop()
        {
            _playing = null;
        }

        public void Stop(string name)
        {
            if (_playing != null && _playing.name == name)
            {
                _playing = null;
            }
        }

        public bool IsPlaying(string name)
        {
            return _playing != null && _playing.name == name && _playing.length > 0f;
        }

        public IEnumerator GetEnumerator()
        {
            return new List<string>(_clips.Keys).GetEnumerator();
        }

        // Once a frame, after the coroutines: moves the clip on and fires the events it passes.
        internal void Advance()
        {
            Clip clip = _playing;
            if (clip == null)
            {
                return;
            }
            if (_justStarted)
            {
                _justStarted = false;
            }
            else
            {
                _elapsed += unscaledTime ? Time.unscaledDeltaTime : Time.deltaTime;
            }
            // A small tolerance, so that frame times summing to a clip time reach it.
            float reached = _elapsed + 1e-4f;
            while (_playing == clip && _nextEvent < clip.events.Length && clip.events[_nextEvent].time <= reached)
            {
                string method = clip.events[_nextEvent].method;
                _nextEvent++;
                foreach (Component c in gameObject.components.ToArray())
                {
                    if (c is MonoBehaviour && !c.destroyed)
                    {
                        PlayerLoop.Send(c, method);
                    }
                }
            }
            if (_playing == clip && reached >= clip.length)
            {
                _playing = null;
            }
        }
    }

    /// <summary>Keeps its speed and the triggers it was given; moves nothing.</summary>
    public class Animator : Behaviour
    {
        private readonly List<string> _triggers = new List<string>();

        public float speed { get; set; } = 1f;

        public void SetTrigger(string name)
        {
            _triggers.Add(name);
        }

        /// <summary>The host's (not Unity's): every trigger set so far, in order.</summary>
        public IReadOnlyList<string> triggers
        {
            get { return _triggers; }
        }
    }
}
