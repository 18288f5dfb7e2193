// Part of a plain stand-in for DOTween (DG.Tweening): a callback a tween or a sequence calls.
namespace DG.Tweening
{
    public delegate void TweenCallback();
}
