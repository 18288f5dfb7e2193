// Part of a plain stand-in for DOTween (DG.Tweening): a row of tweens and callbacks played one after
// another. The tweens in it are driven by the sequence, each from the moment the sequence reaches it.
using System.Collections.Generic;

namespace DG.Tweening
{
    public sealed class Sequence : Tween
    {
        private readonly List<SequenceItem> m_Items = new List<SequenceItem>();
        private float m_Duration;
        private int m_Loop;

        internal Sequence() : base(Ease.Linear)
        {
            TweenManager.Add(this);
        }

        internal override bool targetLost
        {
            get { return false; }
        }

        internal override float loopDuration
        {
            get { return m_Duration; }
        }

        /// <summary>
        /// Puts the tween at the end of the time line; the manager stops driving it.
        /// </summary>
        internal void InsertTween(Tween tween)
        {
            TweenManager.Remove(tween);
            tween.isSequenced = true;
            m_Items.Add(new SequenceItem { start = m_Duration, tween = tween });
            m_Duration += tween.fullDuration;
        }

        /// <summary>
        /// Puts the callback at the end of the time line.
        /// </summary>
        internal void InsertCallback(TweenCallback callback)
        {
            m_Items.Add(new SequenceItem { start = m_Duration, callback = callback });
        }

        protected override void Startup()
        {
            m_Loop = 0;
        }

        protected override void ApplyAt(int loop, float position, bool isEnd)
        {
            while (m_Loop < loop)
            {
                RunTo(m_Duration);
                Rewind();
                m_Loop++;
            }
            RunTo(isEnd || m_Duration <= 0f ? m_Duration : Ease01(position / m_Duration) * m_Duration);
        }

        /// <summary>
        /// Plays the items up to the given second of the loop, in order: a callback runs once its
        /// place is reached, a tween moves to its own time (and completes past its end). A tween whose
        /// target was destroyed is dropped, as DOTween's safe mode does, and the rest goes on.
        /// </summary>
        private void RunTo(float position)
        {
            foreach (SequenceItem item in m_Items)
            {
                if (item.start > position + TimeEpsilon)
                {
                    break;
                }
                if (item.done || item.dropped)
                {
                    continue;
                }
                if (item.callback != null)
                {
                    item.done = true;
                    Call(item.callback);
                }
                else if (item.tween.targetLost)
                {
                    item.dropped = true;
                }
                else
                {
                    float local = position - item.start;
                    item.done = item.tween.Goto(local < item.tween.fullDuration ? local : item.tween.fullDuration);
                }
            }
        }

        /// <summary>
        /// Back to the start of the time line for the next loop: every item plays again, each tween
        /// from the start values it read when first reached.
        /// </summary>
        private void Rewind()
        {
            foreach (SequenceItem item in m_Items)
            {
                item.done = false;
            }
        }
    }
}
