// Part of a plain stand-in for DOTween (DG.Tweening): how DORotate reaches its end angles.
namespace DG.Tweening
{
    public enum RotateMode
    {
        /// <summary>The shortest way: no axis turns more than 180 degrees.</summary>
        Fast
    }
}
