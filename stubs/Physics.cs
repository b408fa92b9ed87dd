// Stand-in for Unity 4's 3D physics as a 2D game uses it: raycasts against box colliders taken
// as world boxes, contact and trigger messages for overlapping boxes, and rigidbodies that move by
// their velocity. There is no solver: bodies pass through each other.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        internal Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (t.gameObject.rigidbody != null) return t.gameObject.rigidbody;
                return null;
            }
        }

        internal virtual Vector3 LocalCenter { get { return Vector3.zero; } }
        internal virtual Vector3 LocalSize { get { return Vector3.one; } }

        /// <summary>
        /// The world box is the upright bounds of the eight transformed corners, so a rotated
        /// collider is tested as a larger axis-aligned box; Unity tests the rotated box itself.
        /// </summary>
        internal void WorldBox(out Vector3 min, out Vector3 max)
        {
            min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
            max = -min;
            for (int i = 0; i < 8; i++)
            {
                var corner = new Vector3((i & 1) == 0 ? -0.5f : 0.5f, (i & 2) == 0 ? -0.5f : 0.5f, (i & 4) == 0 ? -0.5f : 0.5f);
                Vector3 p = transform.TransformPoint(LocalCenter + Vector3.Scale(corner, LocalSize));
                min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
                max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
            }
        }

    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal override Vector3 LocalCenter { get { return center; } }
        internal override Vector3 LocalSize { get { return size; } }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        /// <summary>
        /// Step never applies this, so torque doesn't turn a body in this stub, unlike Unity, which
        /// rotates rigidbodies by their angular velocity.
        /// </summary>
        internal Vector3 angularVelocity;
        public bool useGravity = true;
        public bool isKinematic;
        public float mass = 1;

        public void AddForce(Vector3 force) { velocity += force / mass * Time.fixedDeltaTime; }

        public void AddTorque(float x, float y, float z) { angularVelocity += new Vector3(x, y, z) / mass * Time.fixedDeltaTime; }
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
    }

    public struct RaycastHit
    {
        public Vector3 point, normal;
        public float distance;
        public Collider collider;

        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public struct ContactPoint
    {
        public Vector3 point, normal;
    }

    public class Collision
    {
        public Collider collider;
        public ContactPoint[] contacts;

        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    public static class Physics
    {
        internal const int DefaultRaycastLayers = ~4;
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        internal static readonly HashSet<KeyValuePair<Collider, Collider>> contacts = new HashSet<KeyValuePair<Collider, Collider>>();
        static readonly HashSet<int> ignored = new HashSet<int>();

        /// <summary>The project's layer collision matrix, which the host sets as the project settings would.</summary>
        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            foreach (int key in new[] { layer1 * 32 + layer2, layer2 * 32 + layer1 })
                if (ignore) ignored.Add(key); else ignored.Remove(key);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
        {
            return Raycast(ray, out hitInfo, distance, DefaultRaycastLayers);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
        {
            hitInfo = new RaycastHit();
            bool any = false;
            foreach (Collider c in Colliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                Vector3 min, max, normal;
                c.WorldBox(out min, out max);
                float t;
                if (!Enter(ray, min, max, out t, out normal) || t > distance || any && t >= hitInfo.distance) continue;
                any = true;
                hitInfo = new RaycastHit { point = ray.origin + ray.direction * t, normal = normal, distance = t, collider = c };
            }
            return any;
        }

        static List<Collider> Colliders()
        {
            var all = new List<Collider>();
            foreach (GameObject g in Engine.objects)
                if (g.activeInHierarchy)
                    foreach (Component c in g.components)
                        if (c is Collider col && col.enabled && !col.destroyed) all.Add(col);
            return all;
        }

        // Slab test; a ray that starts inside the box doesn't hit it.
        static bool Enter(Ray ray, Vector3 min, Vector3 max, out float tEnter, out Vector3 normal)
        {
            tEnter = float.NegativeInfinity;
            float tExit = float.PositiveInfinity;
            normal = Vector3.zero;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
            for (int i = 0; i < 3; i++)
            {
                if (d[i] == 0)
                {
                    if (o[i] < lo[i] || o[i] > hi[i]) return false;
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                float near = Math.Min(t1, t2), far = Math.Max(t1, t2);
                if (near > tEnter)
                {
                    tEnter = near;
                    normal = Vector3.zero;
                    float n = d[i] > 0 ? -1 : 1;
                    if (i == 0) normal.x = n; else if (i == 1) normal.y = n; else normal.z = n;
                }
                tExit = Math.Min(tExit, far);
            }
            return tEnter >= 0 && tEnter <= tExit;
        }

        internal static void Step()
        {
            float dt = Time.deltaTime;
            foreach (GameObject g in Engine.objects.ToArray())
            {
                Rigidbody rb = g.rigidbody;
                if (rb == null || rb.isKinematic || !g.activeInHierarchy) continue;
                if (rb.useGravity) rb.velocity += gravity * dt;
                g.transform.position += rb.velocity * dt;
            }
            List<Collider> all = Colliders();
            var boxes = new Dictionary<Collider, Vector3[]>();
            foreach (Collider c in all)
            {
                Vector3 min, max;
                c.WorldBox(out min, out max);
                boxes[c] = new[] { min, max };
            }
            var now = new HashSet<KeyValuePair<Collider, Collider>>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    // A rigidbody on either side is enough, kinematic ones included, so two
                    // kinematic bodies, or a kinematic body and a static collider, get collision
                    // messages here, which Unity doesn't send.
                    if (a.gameObject == b.gameObject || a.attachedRigidbody == null && b.attachedRigidbody == null
                        || ignored.Contains(a.gameObject.layer * 32 + b.gameObject.layer)) continue;
                    Vector3[] p = boxes[a], q = boxes[b];
                    if (p[0].x < q[1].x && q[0].x < p[1].x && p[0].y < q[1].y && q[0].y < p[1].y && p[0].z < q[1].z && q[0].z < p[1].z)
                        now.Add(new KeyValuePair<Collider, Collider>(a, b));
                }
            foreach (var pair in now)
            {
                bool trigger = pair.Key.isTrigger || pair.Value.isTrigger;
                if (contacts.Contains(pair))
                {
                    if (!trigger) Contact(pair, "OnCollisionStay", boxes);
                }
                else if (trigger)
                {
                    // Only OnTriggerEnter is sent here; Unity also sends OnTriggerStay while the
                    // boxes overlap and OnTriggerExit when they part.
                    Engine.SendAll(pair.Key.gameObject, "OnTriggerEnter", pair.Value);
                    Engine.SendAll(pair.Value.gameObject, "OnTriggerEnter", pair.Key);
                }
                else Contact(pair, "OnCollisionEnter", boxes);
            }
            foreach (var pair in contacts)
                if (!now.Contains(pair) && !pair.Key.isTrigger && !pair.Value.isTrigger)
                    Contact(pair, "OnCollisionExit", null);
            contacts.Clear();
            contacts.UnionWith(now);
        }

        static void Contact(KeyValuePair<Collider, Collider> pair, string message, Dictionary<Collider, Vector3[]> boxes)
        {
            Vector3 n = boxes == null ? Vector3.zero : Normal(boxes[pair.Value], boxes[pair.Key]);
            SendCollision(pair.Key, pair.Value, n, message);
            SendCollision(pair.Value, pair.Key, -n, message);
        }

        static void SendCollision(Collider self, Collider other, Vector3 normal, string message)
        {
            if (self.destroyed || self.gameObject.destroyed || other.destroyed) return;
            // The contact point is the receiver's own position, and Normal gives an x or y axis
            // only, whereas Unity reports points on the touching surfaces.
            var contact = new ContactPoint { point = self.transform.position, normal = normal };
            Engine.SendAll(self.gameObject, message, new Collision { collider = other, contacts = new[] { contact } });
        }

        // The normal of the other box's face that the receiving box pushes into, pointing at the receiver.
        static Vector3 Normal(Vector3[] other, Vector3[] self)
        {
            float[] depth = new float[3];
            float[] sign = new float[3];
            for (int i = 0; i < 3; i++)
            {
                float oc = (Get(other[0], i) + Get(other[1], i)) / 2, sc = (Get(self[0], i) + Get(self[1], i)) / 2;
                depth[i] = Math.Min(Get(other[1], i), Get(self[1], i)) - Math.Max(Get(other[0], i), Get(self[0], i));
                sign[i] = sc >= oc ? 1 : -1;
            }
            int axis = depth[0] <= depth[1] ? 0 : 1;
            var n = Vector3.zero;
            if (axis == 0) n.x = sign[0]; else n.y = sign[1];
            return n;
        }

        static float Get(Vector3 v, int i) { return i == 0 ? v.x : i == 1 ? v.y : v.z; }
    }
}
