// Part of a plain stand-in for DOTween (DG.Tweening): plays every live tween once a frame, after the
// engine's Update, by the frame's scaled time (DOTween's default).
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    internal static class TweenManager
    {
        private static readonly List<Tween> s_Tweens = new List<Tween>();
        private static float s_LastTime;

        /// <summary>
        /// Takes a new tween; it starts on the frame after this one, as in DOTween.
        /// </summary>
        internal static void Add(Tween tween)
        {
            ForgetAfterReset();
            // The engine drops its AfterUpdate handlers when it is reset, so the handler is put back
            // (once) whenever a tween is made.
            EngineHost.AfterUpdate -= Update;
            EngineHost.AfterUpdate += Update;
            tween.createdAt = Time.unscaledTime;
            s_Tweens.Add(tween);
        }

        /// <summary>
        /// Stops playing the tween (it was appended to a Sequence, which plays it from then on).
        /// </summary>
        internal static void Remove(Tween tween)
        {
            s_Tweens.Remove(tween);
        }

        // The engine's clock runs back to 0 only when the engine is reset; the tweens of the world
        // that was reset are forgotten with it.
        private static void ForgetAfterReset()
        {
            if (Time.unscaledTime < s_LastTime)
            {
                s_Tweens.Clear();
            }
            s_LastTime = Time.unscaledTime;
        }

        private static void Update()
        {
            ForgetAfterReset();
            float deltaTime = Time.deltaTime;
            foreach (Tween tween in s_Tweens.ToArray())
            {
                if (tween.isSequenced || tween.createdAt >= Time.unscaledTime)
                {
                    continue;
                }
                if (tween.targetLost)
                {
                    s_Tweens.Remove(tween);
                    continue;
                }
                tween.elapsed += deltaTime;
                if (tween.Goto(tween.elapsed))
                {
                    s_Tweens.Remove(tween);
                }
            }
        }
    }
}
