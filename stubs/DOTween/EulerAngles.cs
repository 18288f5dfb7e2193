// Part of a plain stand-in for DOTween (DG.Tweening): reads a rotation back as the Euler angles Unity would
// give (Quaternion.eulerAngles), for DORotate's start.
using System;
using UnityEngine;

namespace DG.Tweening
{
    internal static class EulerAngles
    {
        /// <summary>
        /// Angles in degrees from 0 to 360, for Unity's order: z about Z, then x about X, then y
        /// about Y.
        /// </summary>
        internal static Vector3 Of(Quaternion q)
        {
            double sinX = 2.0 * (q.w * q.x - q.y * q.z);
            double x;
            double y;
            double z;
            if (Math.Abs(sinX) < 0.9999)
            {
                x = Math.Asin(sinX);
                y = Math.Atan2(2.0 * (q.x * q.z + q.w * q.y), 1.0 - 2.0 * (q.x * q.x + q.y * q.y));
                z = Math.Atan2(2.0 * (q.x * q.y + q.w * q.z), 1.0 - 2.0 * (q.x * q.x + q.z * q.z));
            }
            else
            {
                // Looking straight up or down: the turns about Y and Z are one, all given to Y.
                x = Math.PI / 2.0 * Math.Sign(sinX);
                y = Math.Atan2(-2.0 * (q.x * q.z - q.w * q.y), 1.0 - 2.0 * (q.y * q.y + q.z * q.z));
                z = 0.0;
            }
            return new Vector3(Degrees(x), Degrees(y), Degrees(z));
        }

        private static float Degrees(double radians)
        {
            double d = radians * 180.0 / Math.PI;
            d %= 360.0;
            if (d < 0.0)
            {
                d += 360.0;
            }
            return (float)d;
        }
    }
}
