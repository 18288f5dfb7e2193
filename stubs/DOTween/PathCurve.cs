// Part of a plain stand-in for DOTween (DG.Tweening): the line a DOPath tween follows, walked at an even speed.
using UnityEngine;

namespace DG.Tweening
{
    internal sealed class PathCurve
    {
        private readonly Vector3[] m_Points;
        private readonly float[] m_Lengths;

        /// <summary>
        /// Linear: the waypoints joined by straight lines. CatmullRom: the curve through the
        /// waypoints, taken in resolution straight steps per stretch; before the first point it
        /// leans on the second, after the last it runs on in the last stretch's direction, as DOTween.
        /// </summary>
        internal PathCurve(Vector3[] waypoints, PathType pathType, int resolution)
        {
            if (pathType == PathType.Linear || waypoints.Length < 2)
            {
                m_Points = waypoints;
            }
            else
            {
                int n = waypoints.Length;
                int steps = resolution < 1 ? 1 : resolution;
                m_Points = new Vector3[(n - 1) * steps + 1];
                for (int i = 0; i < n - 1; i++)
                {
                    Vector3 p0 = i == 0 ? waypoints[1] : waypoints[i - 1];
                    Vector3 p1 = waypoints[i];
                    Vector3 p2 = waypoints[i + 1];
                    Vector3 p3 = i + 2 < n ? waypoints[i + 2] : p2 + (p2 - p1);
                    for (int s = 0; s < steps; s++)
                    {
                        m_Points[i * steps + s] = CatmullRom(p0, p1, p2, p3, (float)s / steps);
                    }
                }
                m_Points[m_Points.Length - 1] = waypoints[n - 1];
            }
            m_Lengths = new float[m_Points.Length];
            for (int i = 1; i < m_Points.Length; i++)
            {
                m_Lengths[i] = m_Lengths[i - 1] + Vector3.Distance(m_Points[i - 1], m_Points[i]);
            }
        }

        /// <summary>
        /// The point at the given share (0 to 1) of the path's length; the last point at 1.
        /// </summary>
        internal Vector3 PointAt(float share)
        {
            int last = m_Points.Length - 1;
            if (share >= 1f || m_Lengths[last] <= 0f)
            {
                return share >= 1f ? m_Points[last] : m_Points[0];
            }
            float distance = share * m_Lengths[last];
            int i = 1;
            while (i < last && m_Lengths[i] < distance)
            {
                i++;
            }
            float stretch = m_Lengths[i] - m_Lengths[i - 1];
            float t = stretch > 0f ? (distance - m_Lengths[i - 1]) / stretch : 0f;
            return m_Points[i - 1] + (m_Points[i] - m_Points[i - 1]) * t;
        }

        private static Vector3 CatmullRom(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t)
        {
            return 0.5f * ((-p0 + 3f * p1 - 3f * p2 + p3) * (t * t * t)
                + (2f * p0 - 5f * p1 + 4f * p2 - p3) * (t * t)
                + (-p0 + p2) * t
                + 2f * p1);
        }
    }
}
