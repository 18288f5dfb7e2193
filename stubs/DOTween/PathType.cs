// Part of a plain stand-in for DOTween (DG.Tweening): how DOPath joins its points.
namespace DG.Tweening
{
    public enum PathType
    {
        /// <summary>Straight lines from point to point.</summary>
        Linear,
        /// <summary>A smooth Catmull-Rom curve through the points.</summary>
        CatmullRom
    }
}
