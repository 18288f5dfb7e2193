// Part of a plain stand-in for DOTween (DG.Tweening): a tween that moves one value of a Transform from where
// it is when the tween starts to an end value.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public sealed class Tweener : Tween
    {
        private readonly Transform m_Target;
        private readonly float m_Duration;
        private readonly Action m_Startup;
        private readonly Action<float> m_Apply;

        /// <param name="target">The Transform the tween moves.</param>
        /// <param name="duration">Seconds of one loop.</param>
        /// <param name="startup">Reads the start value.</param>
        /// <param name="apply">Sets the value for an eased share from 0 (start) to 1 (end).</param>
        internal Tweener(Transform target, float duration, Action startup, Action<float> apply) : base(Ease.OutQuad)
        {
            m_Target = target;
            m_Duration = duration;
            m_Startup = startup;
            m_Apply = apply;
            TweenManager.Add(this);
        }

        internal override bool targetLost
        {
            get { return m_Target == null; }
        }

        internal override float loopDuration
        {
            get { return m_Duration; }
        }

        protected override void Startup()
        {
            m_Startup();
        }

        protected override void ApplyAt(int loop, float position, bool isEnd)
        {
            m_Apply(isEnd ? 1f : Ease01(position / m_Duration));
        }
    }
}
