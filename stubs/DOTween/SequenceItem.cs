// Part of a plain stand-in for DOTween (DG.Tweening): a tween or a callback at its place on a
// Sequence's time line.
namespace DG.Tweening
{
    internal sealed class SequenceItem
    {
        /// <summary>
        /// Second of the sequence's loop at which the item starts.
        /// </summary>
        public float start;

        public Tween tween;

        public TweenCallback callback;

        /// <summary>
        /// Played to its end in this loop.
        /// </summary>
        public bool done;

        /// <summary>
        /// Left out for good: its target was destroyed.
        /// </summary>
        public bool dropped;
    }
}
