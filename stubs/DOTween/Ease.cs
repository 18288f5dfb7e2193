// Part of a plain stand-in for DOTween (DG.Tweening): the shapes a tween's progress can take.
namespace DG.Tweening
{
    public enum Ease
    {
        /// <summary>Even progress; a Sequence's own shape.</summary>
        Linear,
        /// <summary>Starts slowly, ends slowly (a sine half-wave).</summary>
        InOutSine,
        /// <summary>Starts slowly and speeds up (t squared).</summary>
        InQuad,
        /// <summary>Starts fast and slows down; a Tweener's shape unless SetEase gives another.</summary>
        OutQuad
    }
}
