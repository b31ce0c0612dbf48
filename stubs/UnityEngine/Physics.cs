// Stand-in for the Unity engine: physics without simulation. Colliders are axis-aligned boxes in
// world space; each frame trigger pairs get OnTriggerEnter/Stay/Exit; Physics.Raycast hits them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        [SerializeField] bool m_Enabled = true;
        [SerializeField] bool m_IsTrigger;

        public bool enabled { get => m_Enabled; set => m_Enabled = value; }
        public bool isTrigger { get => m_IsTrigger; set => m_IsTrigger = value; }

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.m_Parent)
                {
                    Rigidbody rb = t.m_GameObject.GetComponent<Rigidbody>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }

        // The world AABB: the 8 corners of the local box through the full local-to-world.
        public Bounds bounds
        {
            get
            {
                Bounds local = LocalBox();
                Vector3 lo = local.min;
                Vector3 hi = local.max;
                Transform t = transform;
                Bounds world = new Bounds(t.TransformPoint(lo), Vector3.zero);
                for (int i = 1; i < 8; i++)
                {
                    Vector3 corner = new Vector3((i & 1) != 0 ? hi.x : lo.x, (i & 2) != 0 ? hi.y : lo.y,
                        (i & 4) != 0 ? hi.z : lo.z);
                    world.Encapsulate(t.TransformPoint(corner));
                }
                return world;
            }
        }

        internal virtual Bounds LocalBox() => new Bounds(Vector3.zero, Vector3.zero);

        internal bool Usable
        {
            get => m_Enabled && !m_Destroyed && !m_IsAsset && m_GameObject != null && m_GameObject.activeInHierarchy;
        }
    }

    public class BoxCollider : Collider
    {
        [SerializeField] Vector3 m_Center = Vector3.zero;
        [SerializeField] Vector3 m_Size = Vector3.one;

        public Vector3 center { get => m_Center; set => m_Center = value; }
        public Vector3 size { get => m_Size; set => m_Size = value; }
        internal override Bounds LocalBox() => new Bounds(m_Center, m_Size);
    }

    public class SphereCollider : Collider
    {
        [SerializeField] Vector3 m_Center = Vector3.zero;
        [SerializeField] float m_Radius = 0.5f;

        public Vector3 center { get => m_Center; set => m_Center = value; }
        public float radius { get => m_Radius; set => m_Radius = value; }
        internal override Bounds LocalBox() => new Bounds(m_Center, Vector3.one * (2f * m_Radius));
    }

    public class CapsuleCollider : Collider
    {
        [SerializeField] Vector3 m_Center = Vector3.zero;
        [SerializeField] float m_Radius = 0.5f;
        [SerializeField] float m_Height = 2f;
        [SerializeField] int m_Direction = 1;

        public Vector3 center { get => m_Center; set => m_Center = value; }
        public float radius { get => m_Radius; set => m_Radius = value; }
        public float height { get => m_Height; set => m_Height = value; }
        // The axis of the capsule: 0 = X, 1 = Y, 2 = Z.
        public int direction { get => m_Direction; set => m_Direction = value; }

        internal override Bounds LocalBox()
        {
            Vector3 size = Vector3.one * (2f * m_Radius);
            if (m_Direction >= 0 && m_Direction <= 2)
            {
                size[m_Direction] = Math.Max(m_Height, 2f * m_Radius);
            }
            return new Bounds(m_Center, size);
        }
    }

    public class Rigidbody : Component
    {
        /// <summary>
        /// The flags are only stored, and nothing in this stub moves a body. Unity pulls a
        /// non-kinematic Rigidbody with useGravity set downward on every physics step.
        /// </summary>
        [SerializeField] bool m_UseGravity = true;
        [SerializeField] bool m_IsKinematic;

        public bool useGravity { get => m_UseGravity; set => m_UseGravity = value; }
        public bool isKinematic { get => m_IsKinematic; set => m_IsKinematic = value; }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
        public float distance { get; internal set; }
        public Collider collider { get; internal set; }
        public Transform transform => collider != null ? collider.transform : null;
    }

    public struct LayerMask
    {
        int m_Mask;

        public int value { get => m_Mask; set => m_Mask = value; }
        public static implicit operator int(LayerMask mask) => mask.m_Mask;
        public static implicit operator LayerMask(int mask) => new LayerMask { m_Mask = mask };

        public static int NameToLayer(string layerName)
        {
            return string.IsNullOrEmpty(layerName) ? -1 : Array.IndexOf(Engine.LayerNames, layerName);
        }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);

        struct Pair
        {
            internal Collider A;
            internal Collider B;
        }

        static Dictionary<long, Pair> s_Touching = new Dictionary<long, Pair>();
        static List<long> s_Order = new List<long>();

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo,
            float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = new RaycastHit();
            Vector3 dir = direction.normalized;
            if (dir == Vector3.zero) return false;
            bool found = false;
            foreach (Collider c in Lifecycle.Colliders)
            {
                if (!c.Usable || (layerMask & (1 << c.m_GameObject.layer)) == 0) continue;
                // Each collider is hit as its world-space axis-aligned bounds. So spheres,
                // capsules and rotated boxes are struck on the faces of that box, and the normal
                // always lies along one world axis. Unity tests the real shape and returns its
                // surface normal.
                if (Enter(c.bounds, origin, dir, out float t, out Vector3 normal) && t <= maxDistance
                    && (!found || t < hitInfo.distance))
                {
                    found = true;
                    hitInfo = new RaycastHit { point = origin + dir * t, normal = normal, distance = t, collider = c };
                }
            }
            return found;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity,
            int layerMask = DefaultRaycastLayers)
        {
            return Raycast(origin, direction, out RaycastHit unused, maxDistance, layerMask);
        }

        // Slab test; a ray starting inside the box does not hit it (as in Unity).
        static bool Enter(Bounds b, Vector3 origin, Vector3 dir, out float tEnter, out Vector3 normal)
        {
            tEnter = float.NegativeInfinity;
            float tExit = float.PositiveInfinity;
            normal = Vector3.zero;
            Vector3 lo = b.min;
            Vector3 hi = b.max;
            for (int axis = 0; axis < 3; axis++)
            {
                if (Math.Abs(dir[axis]) < 1E-9f)
                {
                    if (origin[axis] < lo[axis] || origin[axis] > hi[axis]) return false;
                    continue;
                }
                float t1 = (lo[axis] - origin[axis]) / dir[axis];
                float t2 = (hi[axis] - origin[axis]) / dir[axis];
                if (t1 > t2)
                {
                    float swap = t1;
                    t1 = t2;
                    t2 = swap;
                }
                if (t1 > tEnter)
                {
                    tEnter = t1;
                    normal = Vector3.zero;
                    normal[axis] = dir[axis] > 0f ? -1f : 1f;
                }
                tExit = Math.Min(tExit, t2);
            }
            return tEnter >= 0f && tEnter <= tExit;
        }

        // Each frame: trigger pairs (one a trigger, one with a Rigidbody) that start, go on or stop
        // overlapping.
        internal static void Step()
        {
            List<Collider> all = new List<Collider>();
            List<Bounds> boxes = new List<Bounds>();
            List<Rigidbody> bodies = new List<Rigidbody>();
            foreach (Collider c in Lifecycle.Colliders)
            {
                if (c.Usable)
                {
                    all.Add(c);
                    boxes.Add(c.bounds);
                    bodies.Add(c.attachedRigidbody);
                }
            }
            Dictionary<long, Pair> now = new Dictionary<long, Pair>();
            List<long> order = new List<long>();
            for (int i = 0; i < all.Count; i++)
            {
                if (bodies[i] == null) continue;
                for (int j = 0; j < all.Count; j++)
                {
                    if (i == j || (!all[i].isTrigger && !all[j].isTrigger) || ReferenceEquals(bodies[i], bodies[j])) continue;
                    Collider a = all[i];
                    Collider b = all[j];
                    if (a.m_InstanceID > b.m_InstanceID)
                    {
                        a = all[j];
                        b = all[i];
                    }
                    long key = ((long)a.m_InstanceID << 32) | (uint)b.m_InstanceID;
                    // Overlap here is the intersection of the two world AABBs, so a sphere or
                    // rotated box can start touching before its real shape does. Unity tests the
                    // actual collider shapes.
                    if (!now.ContainsKey(key) && boxes[i].Intersects(boxes[j]))
                    {
                        now[key] = new Pair { A = a, B = b };
                        order.Add(key);
                    }
                }
            }
            Dictionary<long, Pair> before = s_Touching;
            List<long> beforeOrder = s_Order;
            s_Touching = now;
            s_Order = order;
            foreach (long key in beforeOrder)
            {
                if (!now.ContainsKey(key))
                {
                    Pair p = before[key];
                    Dispatch(p.A, p.B, "OnTriggerExit");
                    Dispatch(p.B, p.A, "OnTriggerExit");
                }
            }
            foreach (long key in order)
            {
                Pair p = now[key];
                string message = before.ContainsKey(key) ? "OnTriggerStay" : "OnTriggerEnter";
                Dispatch(p.A, p.B, message);
                Dispatch(p.B, p.A, message);
            }
        }

        // To the scripts on the collider's object, and on its Rigidbody's object when that differs.
        static void Dispatch(Collider self, Collider other, string message)
        {
            GameObject go = self.m_GameObject;
            if (go == null || go.m_Destroyed || !go.activeInHierarchy) return;
            Rigidbody rb = self.attachedRigidbody;
            Messages.SendToObject(go, message, other);
            if (rb != null && !ReferenceEquals(rb.m_GameObject, go) && rb.m_GameObject.activeInHierarchy)
            {
                Messages.SendToObject(rb.m_GameObject, message, other);
            }
        }
    }
}
