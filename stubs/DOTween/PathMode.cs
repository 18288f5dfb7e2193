// Part of a plain stand-in for DOTween (DG.Tweening): how a path tween may turn its target (the stand-in turns nothing along a path).
namespace DG.Tweening
{
    public enum PathMode
    {
        Full3D
    }
}
