// Part of a plain stand-in for DOTween (DG.Tweening): the base of tweens and sequences: time, loops, ease and
// the completion callback.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public abstract class Tween
    {
        /// <summary>
        /// Called once, when the last loop ends (never for infinite loops, nor when the target is
        /// destroyed first).
        /// </summary>
        public TweenCallback onComplete;

        /// <summary>
        /// Number of loops; -1 loops forever. Each loop starts again from the start values.
        /// </summary>
        internal int loops = 1;

        internal Ease easeType;

        /// <summary>
        /// Driven by the Sequence it was appended to, not by the tween manager.
        /// </summary>
        internal bool isSequenced;

        /// <summary>
        /// Seconds played so far, counted by the tween manager.
        /// </summary>
        internal float elapsed;

        /// <summary>
        /// Time.unscaledTime of the frame the tween was made in; it starts playing on the next frame.
        /// </summary>
        internal float createdAt;

        /// <summary>
        /// Time this close to a loop's end counts as the end, so a tween as long as n frames ends on
        /// its n-th frame although the frame times add up with float rounding.
        /// </summary>
        internal const float TimeEpsilon = 1e-5f;

        private bool m_StartupDone;

        internal Tween(Ease easeType)
        {
            this.easeType = easeType;
        }

        /// <summary>
        /// Whether the object the tween moves has been destroyed.
        /// </summary>
        internal abstract bool targetLost { get; }

        /// <summary>
        /// Length of one loop in seconds.
        /// </summary>
        internal abstract float loopDuration { get; }

        /// <summary>
        /// Length of all the loops; infinite loops count as one inside a Sequence.
        /// </summary>
        internal float fullDuration
        {
            get { return loops < 0 ? loopDuration : loops * loopDuration; }
        }

        /// <summary>
        /// Reads the start values, on the tween's first step.
        /// </summary>
        protected abstract void Startup();

        /// <summary>
        /// Puts the target where the tween is at this point of the given loop.
        /// </summary>
        /// <param name="loop">Index of the loop, from 0.</param>
        /// <param name="position">Seconds into that loop.</param>
        /// <param name="isEnd">True at the very end of the last loop.</param>
        protected abstract void ApplyAt(int loop, float position, bool isEnd);

        /// <summary>
        /// Moves the tween to the given seconds after its start. At the end of the last loop it
        /// sets the end values, calls onComplete and returns true.
        /// </summary>
        internal bool Goto(float time)
        {
            if (!m_StartupDone)
            {
                m_StartupDone = true;
                Startup();
            }
            float duration = loopDuration;
            if (duration <= 0f || (loops >= 0 && time >= loops * duration - TimeEpsilon))
            {
                ApplyAt(Math.Max(loops, 1) - 1, duration, true);
                Call(onComplete);
                return true;
            }
            int loop = (int)((time + TimeEpsilon) / duration);
            ApplyAt(loop, Math.Max(time - loop * duration, 0f), false);
            return false;
        }

        /// <summary>
        /// The eased share of a loop for a share t of its time, both from 0 to 1.
        /// </summary>
        internal float Ease01(float t)
        {
            switch (easeType)
            {
                case Ease.InOutSine:
                    return (float)(-0.5 * (Math.Cos(Math.PI * t) - 1));
                case Ease.InQuad:
                    return t * t;
                case Ease.OutQuad:
                    return -t * (t - 2f);
                default:
                    return t;
            }
        }

        /// <summary>
        /// Calls a callback; as in DOTween's safe mode, an error inside it is logged and the tweens
        /// go on.
        /// </summary>
        internal static void Call(TweenCallback callback)
        {
            if (callback == null)
            {
                return;
            }
            try
            {
                callback();
            }
            catch (Exception e)
            {
                Debug.LogError("DOTween: an error inside a tween callback was taken care of > " + e);
            }
        }
    }
}
