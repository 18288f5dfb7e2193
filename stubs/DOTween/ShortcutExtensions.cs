// Part of a plain stand-in for DOTween (DG.Tweening): the tweens that move a Transform. Each reads its start
// value when it starts playing (the frame after it is made) and sets the end value exactly at its end.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        /// <summary>
        /// Moves the world position to endValue; with snapping every step lands on whole numbers.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            Vector3 start = Vector3.zero;
            return new Tweener(target, duration,
                () => start = target.position,
                t => target.position = Snap(Lerp(start, endValue, t), snapping));
        }

        /// <summary>
        /// Turns the world rotation to the Euler angles endValue; Fast takes the shortest way, no axis
        /// turning more than 180 degrees.
        /// </summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            Vector3 start = Vector3.zero;
            Vector3 change = Vector3.zero;
            return new Tweener(target, duration,
                () =>
                {
                    start = EulerAngles.Of(target.rotation);
                    change = new Vector3(ShortestTurn(endValue.x, start.x), ShortestTurn(endValue.y, start.y), ShortestTurn(endValue.z, start.z));
                },
                t => target.rotation = Quaternion.Euler(start + change * t));
        }

        /// <summary>
        /// Scales the local scale to endValue.
        /// </summary>
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = Vector3.zero;
            return new Tweener(target, duration,
                () => start = target.localScale,
                t => target.localScale = Lerp(start, endValue, t));
        }

        /// <summary>
        /// Scales the local scale to endValue on every axis.
        /// </summary>
        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        /// <summary>
        /// Moves the world position along the path at an even speed, from where the target is (when
        /// that is not already the first point) through every point. Linear goes straight from point
        /// to point; CatmullRom follows a smooth curve through them, worked out in resolution steps
        /// per stretch. The target is not turned along the path.
        /// </summary>
        public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
        {
            PathCurve curve = null;
            return new Tweener(target, duration,
                () =>
                {
                    Vector3 start = target.position;
                    Vector3[] points = path;
                    if (path.Length == 0 || path[0] != start)
                    {
                        points = new Vector3[path.Length + 1];
                        points[0] = start;
                        Array.Copy(path, 0, points, 1, path.Length);
                    }
                    curve = new PathCurve(points, pathType, resolution);
                },
                t => target.position = curve.PointAt(t));
        }

        private static Vector3 Lerp(Vector3 start, Vector3 end, float t)
        {
            return t >= 1f ? end : start + (end - start) * t;
        }

        private static Vector3 Snap(Vector3 v, bool snapping)
        {
            if (!snapping)
            {
                return v;
            }
            return new Vector3((float)Math.Round(v.x), (float)Math.Round(v.y), (float)Math.Round(v.z));
        }

        // The turn from the start angle to the end angle (taken below 360) that is never more than
        // half a circle.
        private static float ShortestTurn(float end, float start)
        {
            if (end > 360f)
            {
                end %= 360f;
            }
            float change = end - start;
            float abs = Math.Abs(change);
            if (abs > 180f)
            {
                change = change > 0f ? -(360f - abs) : 360f - abs;
            }
            return change;
        }
    }
}
