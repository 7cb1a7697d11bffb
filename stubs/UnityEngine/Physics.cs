// Stand-in for the engine's physics: box colliders, contacts (trigger and collision enter,
// trigger exit), CharacterController.Move landing on tops, and Physics.RaycastAll.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A box (center, size) in its object's transform.</summary>
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        internal override bool IsEnabled { get { return enabled; } }

        internal Box WorldBox() { return new Box(transform, center, size); }
    }

    public class Collision
    {
        internal Collision(Collider other) { collider = other; }

        public Collider collider { get; private set; }
        public Transform transform { get { return collider.transform; } }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public float distance { get; internal set; }
    }

    /// <summary>Moves its transform; not in contacts.</summary>
    public class CharacterController : Component
    {
        public bool isGrounded { get; private set; }

        /// <summary>A downward move that would pass through the top of a solid box under it stops on that top.</summary>
        public void Move(Vector3 motion)
        {
            // Only a downward landing is handled; sideways and upward motion pass through every
            // collider, where Unity stops the move and slides along them.
            Vector3 from = transform.position;
            Vector3 to = from + motion;
            isGrounded = false;
            if (motion.y < 0)
            {
                foreach (var c in Physics.LiveColliders())
                {
                    if (c.isTrigger || c.transform.IsChildOf(transform)) continue;
                    Vector3 min, max;
                    c.WorldBox().Bounds(out min, out max);
                    if (to.x >= min.x && to.x <= max.x && to.z >= min.z && to.z <= max.z
                        && from.y >= max.y - 1e-4f && to.y < max.y)
                    {
                        to.y = max.y;
                        isGrounded = true;
                    }
                }
            }
            transform.position = to;
        }
    }

    public static class Physics
    {
        static Dictionary<long, Collider[]> contacts = new Dictionary<long, Collider[]>();

        internal static void ClearContacts() { contacts.Clear(); }

        internal static List<Collider> LiveColliders()
        {
            return new List<Collider>(Array.FindAll(Object.FindObjectsOfType<Collider>(), c => c.enabled));
        }

        /// <summary>Boxes on the mask's layers that the ray meets within distance, with the distance of each hit.</summary>
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance, int layerMask)
        {
            var hits = new List<RaycastHit>();
            Vector3 dir = direction.normalized;
            foreach (var c in LiveColliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                float hit;
                // A collider whose box contains the origin is returned with distance 0, while
                // Unity's raycasts leave out colliders the ray starts inside.
                if (c.WorldBox().Ray(origin, dir, distance, out hit))
                    hits.Add(new RaycastHit { collider = c, distance = hit });
            }
            return hits.ToArray();
        }

        /// <summary>
        /// Sends enter messages for pairs that start to overlap (trigger if either is a trigger, else
        /// collision) and OnTriggerExit for trigger pairs that stop.
        /// </summary>
        internal static void StepContacts()
        {
            // Messages go between any two overlapping colliders, while Unity sends them only when
            // a Rigidbody is involved; OnCollisionExit and the Stay messages, which Unity also
            // sends, are never sent here.
            var live = LiveColliders();
            var boxes = live.ConvertAll(c => c.WorldBox());
            var now = new Dictionary<long, Collider[]>();
            for (int i = 0; i < live.Count; i++)
            {
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider a = live[i], b = live[j];
                    if (a.transform.IsChildOf(b.transform) || b.transform.IsChildOf(a.transform)) continue;
                    if (!boxes[i].Overlaps(boxes[j])) continue;
                    long key = a.id < b.id ? ((long)a.id << 32) | (uint)b.id : ((long)b.id << 32) | (uint)a.id;
                    now[key] = new[] { a, b };
                }
            }
            var before = contacts;
            contacts = now;
            foreach (var pair in now)
            {
                if (before.ContainsKey(pair.Key)) continue;
                Collider a = pair.Value[0], b = pair.Value[1];
                if (a.isTrigger || b.isTrigger)
                {
                    if (a.IsLive) Engine.SendAll(a.gameObject, "OnTriggerEnter", b);
                    if (b.IsLive) Engine.SendAll(b.gameObject, "OnTriggerEnter", a);
                }
                else
                {
                    if (a.IsLive) Engine.SendAll(a.gameObject, "OnCollisionEnter", new Collision(b));
                    if (b.IsLive) Engine.SendAll(b.gameObject, "OnCollisionEnter", new Collision(a));
                }
            }
            foreach (var pair in before)
            {
                Collider a = pair.Value[0], b = pair.Value[1];
                if (now.ContainsKey(pair.Key) || !(a.isTrigger || b.isTrigger)) continue;
                if (a.IsLive) Engine.SendAll(a.gameObject, "OnTriggerExit", b);
                if (b.IsLive) Engine.SendAll(b.gameObject, "OnTriggerExit", a);
            }
        }
    }

    /// <summary>An oriented box in world space.</summary>
    internal struct Box
    {
        public Vector3 Center;
        public Vector3[] Axes;
        public float[] Half;

        public Box(Transform t, Vector3 center, Vector3 size)
        {
            Vector3 scale = t.lossyScale;
            Quaternion r = t.rotation;
            Center = t.TransformPoint(center);
            Axes = new[] { r * new Vector3(1, 0, 0), r * Vector3.up, r * Vector3.forward };
            Half = new[] { Math.Abs(size.x * scale.x) / 2, Math.Abs(size.y * scale.y) / 2, Math.Abs(size.z * scale.z) / 2 };
        }

        public void Bounds(out Vector3 min, out Vector3 max)
        {
            Vector3 e = Vector3.zero;
            for (int i = 0; i < 3; i++)
                e += new Vector3(Math.Abs(Axes[i].x), Math.Abs(Axes[i].y), Math.Abs(Axes[i].z)) * Half[i];
            min = Center - e;
            max = Center + e;
        }

        public Vector3[] Corners()
        {
            var corners = new Vector3[8];
            for (int k = 0; k < 8; k++)
                corners[k] = Center + Axes[0] * ((k & 1) == 0 ? -Half[0] : Half[0])
                    + Axes[1] * ((k & 2) == 0 ? -Half[1] : Half[1]) + Axes[2] * ((k & 4) == 0 ? -Half[2] : Half[2]);
            return corners;
        }

        /// <summary>Separating axis test of two oriented boxes; touching counts as overlap.</summary>
        public bool Overlaps(Box b)
        {
            var R = new float[3, 3];
            var AbsR = new float[3, 3];
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 3; j++)
                {
                    R[i, j] = Vector3.Dot(Axes[i], b.Axes[j]);
                    AbsR[i, j] = Math.Abs(R[i, j]) + 1e-6f;
                }
            Vector3 d = b.Center - Center;
            var t = new[] { Vector3.Dot(d, Axes[0]), Vector3.Dot(d, Axes[1]), Vector3.Dot(d, Axes[2]) };
            for (int i = 0; i < 3; i++)
                if (Math.Abs(t[i]) > Half[i] + b.Half[0] * AbsR[i, 0] + b.Half[1] * AbsR[i, 1] + b.Half[2] * AbsR[i, 2]) return false;
            for (int j = 0; j < 3; j++)
                if (Math.Abs(t[0] * R[0, j] + t[1] * R[1, j] + t[2] * R[2, j]) > Half[0] * AbsR[0, j] + Half[1] * AbsR[1, j] + Half[2] * AbsR[2, j] + b.Half[j]) return false;
            for (int i = 0; i < 3; i++)
            {
                int i1 = (i + 1) % 3, i2 = (i + 2) % 3;
                for (int j = 0; j < 3; j++)
                {
                    int j1 = (j + 1) % 3, j2 = (j + 2) % 3;
                    float ra = Half[i1] * AbsR[i2, j] + Half[i2] * AbsR[i1, j];
                    float rb = b.Half[j1] * AbsR[i, j2] + b.Half[j2] * AbsR[i, j1];
                    if (Math.Abs(t[i2] * R[i1, j] - t[i1] * R[i2, j]) > ra + rb) return false;
                }
            }
            return true;
        }

        /// <summary>Where a ray of unit direction enters the box within distance (0 when it starts inside).</summary>
        public bool Ray(Vector3 origin, Vector3 direction, float distance, out float hit)
        {
            float tMin = 0, tMax = distance;
            hit = 0;
            for (int i = 0; i < 3; i++)
            {
                float o = Vector3.Dot(origin - Center, Axes[i]);
                float dir = Vector3.Dot(direction, Axes[i]);
                if (Math.Abs(dir) < 1e-8f)
                {
                    if (Math.Abs(o) > Half[i]) return false;
                    continue;
                }
                float t1 = (-Half[i] - o) / dir, t2 = (Half[i] - o) / dir;
                tMin = Math.Max(tMin, Math.Min(t1, t2));
                tMax = Math.Min(tMax, Math.Max(t1, t2));
                if (tMin > tMax) return false;
            }
            hit = tMin;
            return true;
        }
    }
}
