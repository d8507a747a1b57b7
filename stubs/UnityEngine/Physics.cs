// Stand-in for the Unity engine: physics (only what the game scripts call).
// Raycasts test the box and sphere colliders of the live scene; no rigid bodies, no forces. RaycastAll gives its
// hits farthest first: the game's loops walk them from the last, the nearest.
// Host: the frame loop calls Physics.Step() once a frame after Update, which sends OnTriggerEnter.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Raycasts ask each enabled collider for a distance along the ray and keep the hits that pass
    /// the layer mask and range. Step pairs each trigger with every other live collider, and it
    /// keeps the pairs that touched last frame as packed instance-ID keys, so only new overlaps
    /// send OnTriggerEnter.
    /// </summary>
    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public float distance { get; set; }
        public Collider collider { get; internal set; }
    }

    public struct LayerMask
    {
        public int value { get; set; }
        public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }

        // Distance along the (normalized) ray to the surface; the ray must start outside.
        internal virtual bool Hit(Ray ray, out float t) { t = 0; return false; }
        internal virtual bool Contains(Vector3 worldPoint, float radius) { return false; }
        internal virtual void WorldBox(out Vector3 min, out Vector3 max) { min = max = transform.position; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        static float At(Vector3 v, int i) { return i == 0 ? v.x : i == 1 ? v.y : v.z; }
        Vector3 Clamp(Vector3 p)
        {
            Vector3 h = size * 0.5f;
            return new Vector3(Mathf.Clamp(p.x, center.x - h.x, center.x + h.x), Mathf.Clamp(p.y, center.y - h.y, center.y + h.y),
                Mathf.Clamp(p.z, center.z - h.z, center.z + h.z));
        }
        internal override bool Hit(Ray ray, out float t)
        {
            Vector3 o = transform.InverseTransformPoint(ray.origin), d = transform.InverseTransformPoint(ray.origin + ray.direction) - o;
            Vector3 h = size * 0.5f;
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            int axis = -1;
            t = 0;
            for (int i = 0; i < 3; i++)
            {
                float oi = At(o, i), di = At(d, i), lo = At(center, i) - At(h, i), hi = At(center, i) + At(h, i);
                if (Math.Abs(di) < 1e-9f) { if (oi < lo || oi > hi) return false; continue; }
                float a = (lo - oi) / di, b = (hi - oi) / di;
                if (a > b) { float s = a; a = b; b = s; }
                if (a > near) { near = a; axis = i; }
                if (b < far) far = b;
                if (near > far) return false;
            }
            if (axis < 0 || near < 0) return false;
            t = near;
            return true;
        }
        internal override bool Contains(Vector3 p, float radius)
        {
            Vector3 l = transform.InverseTransformPoint(p);
            return (transform.TransformPoint(Clamp(l)) - p).magnitude <= radius;
        }
        internal override void WorldBox(out Vector3 min, out Vector3 max)
        {
            min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
            max = -min;
            Vector3 h = size * 0.5f;
            for (int i = 0; i < 8; i++)
            {
                Vector3 c = transform.TransformPoint(center + new Vector3((i & 1) == 0 ? -h.x : h.x, (i & 2) == 0 ? -h.y : h.y, (i & 4) == 0 ? -h.z : h.z));
                min = new Vector3(Math.Min(min.x, c.x), Math.Min(min.y, c.y), Math.Min(min.z, c.z));
                max = new Vector3(Math.Max(max.x, c.x), Math.Max(max.y, c.y), Math.Max(max.z, c.z));
            }
        }
    }

    public class SphereCollider : Collider
    {
        public float radius { get; set; } = 0.5f;

        internal Vector3 WorldCenter { get { return transform.position; } }
        internal float WorldRadius
        {
            get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); }
        }
        internal override bool Hit(Ray ray, out float t)
        {
            Vector3 oc = ray.origin - WorldCenter;
            float r = WorldRadius, b = Vector3.Dot(oc, ray.direction), q = oc.sqrMagnitude - r * r, disc = b * b - q;
            t = 0;
            if (q <= 0 || disc < 0 || b > 0) return false;
            t = -b - (float)Math.Sqrt(disc);
            return true;
        }
        internal override bool Contains(Vector3 p, float radius) { return (p - WorldCenter).magnitude <= WorldRadius + radius; }
        internal override void WorldBox(out Vector3 min, out Vector3 max)
        {
            Vector3 r = Vector3.one * WorldRadius;
            min = WorldCenter - r; max = WorldCenter + r;
        }
    }

    public static class Physics
    {
        public const int IgnoreRaycastLayer = 4, DefaultRaycastLayers = ~IgnoreRaycastLayer;
        static HashSet<long> touching = new HashSet<long>();

        static IEnumerable<Collider> Live()
        {
            return Object.FindObjectsOfType(typeof(Collider)).Cast<Collider>().Where(c => c.enabled);
        }

        public static RaycastHit[] RaycastAll(Ray ray, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            var hits = new List<RaycastHit>();
            foreach (Collider c in Live())
            {
                float t;
                if ((layerMask & (1 << c.gameObject.layer)) == 0 || !c.Hit(ray, out t) || t > distance) continue;
                hits.Add(new RaycastHit { point = ray.GetPoint(t), distance = t, collider = c });
            }
            return hits.OrderByDescending(h => h.distance).ToArray();
        }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            RaycastHit[] hits = RaycastAll(ray, distance, layerMask);
            hitInfo = hits.Length > 0 ? hits[hits.Length - 1] : default(RaycastHit);
            return hits.Length > 0;
        }
        public static bool Raycast(Ray ray, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            RaycastHit h;
            return Raycast(ray, out h, distance, layerMask);
        }

        static bool Overlap(Collider a, Collider b)
        {
            var sa = a as SphereCollider;
            var sb = b as SphereCollider;
            if (sa != null) return b.Contains(sa.WorldCenter, sa.WorldRadius);
            if (sb != null) return a.Contains(sb.WorldCenter, sb.WorldRadius);
            // Two boxes are compared by their world-axis bounding boxes, so rotated boxes count as
            // touching when only those bounds meet, unlike Unity's exact shape test.
            Vector3 amin, amax, bmin, bmax;
            a.WorldBox(out amin, out amax);
            b.WorldBox(out bmin, out bmax);
            return amin.x <= bmax.x && bmin.x <= amax.x && amin.y <= bmax.y && bmin.y <= amax.y && amin.z <= bmax.z && bmin.z <= amax.z;
        }

        // Once a frame: OnTriggerEnter(Collider other) to both objects of each pair (one a trigger) that begin to overlap.
        public static void Step()
        {
            // Trigger messages are sent here with no Rigidbody on either object, while Unity needs
            // one on at least one side of the pair, and this stub never sends OnTriggerStay or
            // OnTriggerExit.
            Collider[] all = Live().ToArray();
            var now = new HashSet<long>();
            foreach (Collider a in all.Where(c => c.isTrigger))
                foreach (Collider b in all)
                {
                    // Skipping a second trigger with the lower instance ID means a pair of
                    // triggers is handled once, from its higher-ID side.
                    if (b.gameObject == a.gameObject || (b.isTrigger && b.GetInstanceID() < a.GetInstanceID())) continue;
                    if (!Overlap(a, b)) continue;
                    int i = Math.Min(a.GetInstanceID(), b.GetInstanceID()), j = Math.Max(a.GetInstanceID(), b.GetInstanceID());
                    long key = ((long)i << 32) | (uint)j;
                    now.Add(key);
                    if (touching.Contains(key)) continue;
                    a.gameObject.SendMessage("OnTriggerEnter", b, SendMessageOptions.DontRequireReceiver);
                    if (a && b) b.gameObject.SendMessage("OnTriggerEnter", a, SendMessageOptions.DontRequireReceiver);
                }
            touching = now;
        }
    }
}
