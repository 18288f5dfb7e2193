// Part of a plain stand-in for the Unity engine (colliders and trigger messages), so the game's scripts run under .NET.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A trigger volume. Its world bounds are an axis-aligned box.</summary>
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;

        internal virtual void GetBounds(out Vector3 min, out Vector3 max)
        {
            min = max = transform.position;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;

        /// <summary>Size of the box in the object's own space (the engine's; Unity's BoxCollider has it too).</summary>
        public Vector3 size = Vector3.one;

        internal override void GetBounds(out Vector3 min, out Vector3 max)
        {
            Transform t = transform;
            Vector3 c = t.TransformPoint(center);
            Vector3 e = Vector3.Scale(t.lossyScale, size) * 0.5f;
            Quaternion r = t.rotation;
            Vector3 ax = r * new Vector3(e.x, 0f, 0f);
            Vector3 ay = r * new Vector3(0f, e.y, 0f);
            Vector3 az = r * new Vector3(0f, 0f, e.z);
            Vector3 ext = new Vector3(
                Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x),
                Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y),
                Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z));
            min = c - ext;
            max = c + ext;
        }
    }

    public class SphereCollider : Collider
    {
        /// <summary>Radius in the object's own space (the engine's; Unity's SphereCollider has it too).</summary>
        public float radius = 0.5f;

        internal override void GetBounds(out Vector3 min, out Vector3 max)
        {
            Transform t = transform;
            Vector3 s = t.lossyScale;
            float r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
            Vector3 c = t.position;
            Vector3 ext = new Vector3(r, r, r);
            min = c - ext;
            max = c + ext;
        }
    }

    /// <summary>
    /// The trigger pass of each fixed step: every pair of enabled colliders on active objects (not
    /// one the other's ancestor) whose bounds overlap gets OnTriggerEnter, then OnTriggerStay while they overlap, then OnTriggerExit.
    /// </summary>
    internal static class Triggers
    {
        private static HashSet<(Collider, Collider)> _touching = new HashSet<(Collider, Collider)>();

        internal static void Clear()
        {
            _touching.Clear();
        }

        private static bool Live(Collider c)
        {
            return !c.destroyed && c.enabled && !c.gameObject.destroyed && c.gameObject.activeInHierarchy;
        }

        internal static void Pass()
        {
            List<Collider> live = new List<Collider>();
            foreach (Component comp in PlayerLoop.ComponentsSnapshot())
            {
                if (comp is Collider c && Live(c))
                {
                    live.Add(c);
                }
            }
            int n = live.Count;
            Vector3[] mins = new Vector3[n];
            Vector3[] maxs = new Vector3[n];
            for (int i = 0; i < n; i++)
            {
                live[i].GetBounds(out mins[i], out maxs[i]);
            }
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            List<(Collider, Collider, string)> events = new List<(Collider, Collider, string)>();
            for (int i = 0; i < n; i++)
            {
                for (int j = i + 1; j < n; j++)
                {
                    if (OneBody(live[i].transform, live[j].transform))
                    {
                        continue;
                    }
                    if (mins[i].x <= maxs[j].x && maxs[i].x >= mins[j].x
                        && mins[i].y <= maxs[j].y && maxs[i].y >= mins[j].y
                        && mins[i].z <= maxs[j].z && maxs[i].z >= mins[j].z)
                    {
                        var pair = live[i].serial < live[j].serial ? (live[i], live[j]) : (live[j], live[i]);
                        now.Add(pair);
                        events.Add((pair.Item1, pair.Item2, _touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter"));
                    }
                }
            }
            foreach (var pair in _touching)
            {
                if (!now.Contains(pair) && Live(pair.Item1) && Live(pair.Item2))
                {
                    events.Add((pair.Item1, pair.Item2, "OnTriggerExit"));
                }
            }
            _touching = now;
            foreach (var e in events)
            {
                Send(e.Item1, e.Item2, e.Item3);
                Send(e.Item2, e.Item1, e.Item3);
            }
        }

        // Colliders of one object, or of an object and its children, make one body (as under one
        // Rigidbody in Unity) and do not trigger each other.
        private static bool OneBody(Transform a, Transform b)
        {
            for (Transform t = a; t != null; t = t._parent)
            {
                if (t == b)
                {
                    return true;
                }
            }
            for (Transform t = b._parent; t != null; t = t._parent)
            {
                if (t == a)
                {
                    return true;
                }
            }
            return false;
        }

        // Every MonoBehaviour of the collider's object gets the message with the other collider.
        private static void Send(Collider self, Collider other, string message)
        {
            if (self.destroyed || self.gameObject.destroyed || !self.gameObject.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in self.gameObject.components.ToArray())
            {
                if (c is MonoBehaviour && c.awoken && !c.destroyed && self.gameObject.activeInHierarchy)
                {
                    PlayerLoop.Send(c, message, other);
                }
            }
        }
    }
}
