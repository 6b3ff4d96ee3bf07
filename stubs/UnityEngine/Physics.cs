// Stand-in for the Unity engine (UnityEngine): plain physics. Bodies move by their velocity and gravity each
// fixed step; colliders are boxes (oriented with their transform) that report overlaps as trigger and
// collision messages and answer raycasts. There is no collision response: bodies pass through one another.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
        FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
        FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
    }

    public enum RigidbodyInterpolation { None, Interpolate, Extrapolate }

    public class Rigidbody : Component
    {
        public float mass = 1f;
        public float drag;
        public float angularDrag = 0.05f;
        public float maxAngularVelocity = 7f;
        public bool isKinematic;
        public bool useGravity = true;
        public RigidbodyConstraints constraints;
        public RigidbodyInterpolation interpolation;
        /// <summary>
        /// centerOfMass and interpolation are stored but never read here. centerOfMass stays zero
        /// instead of being derived from the colliders as in Unity.
        /// </summary>
        public Vector3 centerOfMass;
        Vector3 linear, angular, torque;
        bool sleeping;

        public Vector3 velocity { get { return linear; } set { linear = value; sleeping = false; } }
        public Vector3 angularVelocity { get { return angular; } set { angular = value; sleeping = false; } }

        /// <summary>
        /// Only this call puts a body to sleep here, while Unity also puts slow bodies to sleep on
        /// its own.
        /// </summary>
        public void Sleep() { sleeping = true; linear = angular = Vector3.zero; }

        internal bool Moving { get { return isKinematic || !sleeping; } }

        /// <summary>
        /// This takes no ForceMode and divides by mass alone, where Unity's AddTorque defaults to
        /// ForceMode.Force and divides by the inertia tensor. For example, a torque of (0, 2, 0) on
        /// mass 2 adds (0, 1, 0)·dt to angular velocity at the next Integrate.
        /// </summary>
        public void AddTorque(Vector3 t)
        {
            sleeping = false;
            torque += t;
        }

        internal void Integrate(float dt)
        {
            if (isKinematic || sleeping) { torque = Vector3.zero; return; }
            if (useGravity) linear += Physics.gravity * dt;
            linear *= 1f / (1f + drag * dt);
            angular += torque / mass * dt;
            angular *= 1f / (1f + angularDrag * dt);
            angular = Vector3.ClampMagnitude(angular, maxAngularVelocity);
            torque = Vector3.zero;
            if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) linear.x = 0f;
            if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) linear.y = 0f;
            if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) linear.z = 0f;
            if ((constraints & RigidbodyConstraints.FreezeRotationX) != 0) angular.x = 0f;
            if ((constraints & RigidbodyConstraints.FreezeRotationY) != 0) angular.y = 0f;
            if ((constraints & RigidbodyConstraints.FreezeRotationZ) != 0) angular.z = 0f;
            transform.position += linear * dt;
            if (angular.sqrMagnitude > 0f)
                transform.rotation = Quaternion.AngleAxis(angular.magnitude * dt * Mathf.Rad2Deg, angular) * transform.rotation;
        }
    }

    public abstract class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        /// <summary>The box this collider occupies, in its transform's space.</summary>
        internal abstract void LocalBox(out Vector3 center, out Vector3 halfSize);

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody rb = t.gameObject.GetComponent<Rigidbody>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }

        public Bounds bounds { get { return new Physics.Box(this).bounds; } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        internal override void LocalBox(out Vector3 c, out Vector3 half) { c = center; half = size * 0.5f; }
    }

    /// <summary>
    /// The collider occupies a cube of side 2 × radius, so overlaps and raycasts also hit its
    /// corners, unlike Unity's sphere.
    /// </summary>
    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        internal override void LocalBox(out Vector3 c, out Vector3 half) { c = center; half = Vector3.one * radius; }
    }

    /// <summary>
    /// The collider acts as the box of the mesh bounds, not the mesh triangles Unity tests against.
    /// </summary>
    public class MeshCollider : Collider
    {
        public Mesh sharedMesh;

        internal override void LocalBox(out Vector3 c, out Vector3 half)
        {
            Bounds b = sharedMesh != null ? sharedMesh.bounds : new Bounds();
            c = b.center;
            half = b.extents;
        }
    }

    public struct ContactPoint
    {
        public Vector3 point;
        public Vector3 normal;
        public Collider thisCollider;
    }

    public class Collision
    {
        public Collider collider;
        public ContactPoint[] contacts;
        public Vector3 relativeVelocity;
        public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Vector3 normal;
        public float distance;
        public Collider collider;
        public Transform transform { get { return collider != null ? collider.transform : null; } }
        public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
        public const int DefaultRaycastLayers = ~(1 << 2);

        static Dictionary<KeyValuePair<Collider, Collider>, bool> contacts = new Dictionary<KeyValuePair<Collider, Collider>, bool>();

        internal static void Clear() { contacts.Clear(); }

        internal struct Box
        {
            public Vector3 center;
            public Vector3[] axis;
            public float[] half;
            /// <summary>The world axis-aligned box around this one.</summary>
            public Bounds bounds;

            public Box(Collider c)
            {
                c.LocalBox(out Vector3 lc, out Vector3 lh);
                Transform t = c.transform;
                Vector3 s = t.lossyScale;
                Quaternion r = t.rotation;
                center = t.TransformPoint(lc);
                axis = new[] { r * Vector3.right, r * Vector3.up, r * Vector3.forward };
                half = new[] { Mathf.Abs(lh.x * s.x), Mathf.Abs(lh.y * s.y), Mathf.Abs(lh.z * s.z) };
                Vector3 e = Vector3.zero;
                for (int i = 0; i < 3; i++)
                    e += new Vector3(Mathf.Abs(axis[i].x), Mathf.Abs(axis[i].y), Mathf.Abs(axis[i].z)) * half[i];
                bounds = new Bounds(center, e * 2f);
            }

            float Reach(Vector3 dir)
            {
                return half[0] * Mathf.Abs(Vector3.Dot(axis[0], dir)) + half[1] * Mathf.Abs(Vector3.Dot(axis[1], dir)) + half[2] * Mathf.Abs(Vector3.Dot(axis[2], dir));
            }

            /// <summary>Separating-axis test of two oriented boxes.</summary>
            public bool Overlaps(Box o)
            {
                Vector3 d = o.center - center;
                List<Vector3> axes = new List<Vector3>(axis.Concat(o.axis));
                foreach (Vector3 a in axis)
                    foreach (Vector3 b in o.axis)
                    {
                        Vector3 c = Vector3.Cross(a, b);
                        if (c.sqrMagnitude > 1e-6f) axes.Add(c.normalized);
                    }
                foreach (Vector3 a in axes)
                    if (Mathf.Abs(Vector3.Dot(d, a)) > Reach(a) + o.Reach(a)) return false;
                return true;
            }

            /// <summary>Slab test of a ray against the box; false when the ray starts inside or misses.</summary>
            public bool Ray(Vector3 origin, Vector3 dir, out float distance, out Vector3 normal)
            {
                float near = float.NegativeInfinity, far = float.PositiveInfinity;
                normal = Vector3.zero;
                Vector3 p = center - origin;
                for (int i = 0; i < 3; i++)
                {
                    float e = Vector3.Dot(axis[i], p), f = Vector3.Dot(axis[i], dir);
                    if (Mathf.Abs(f) < 1e-8f)
                    {
                        if (Mathf.Abs(e) > half[i]) { distance = 0f; return false; }
                        continue;
                    }
                    float t1 = (e + half[i]) / f, t2 = (e - half[i]) / f;
                    Vector3 n = -axis[i] * Mathf.Sign(f);
                    if (t1 > t2) { float tmp = t1; t1 = t2; t2 = tmp; }
                    if (t1 > near) { near = t1; normal = n; }
                    if (t2 < far) far = t2;
                }
                distance = near;
                return near >= 0f && near <= far;
            }
        }

        static IEnumerable<Collider> Colliders()
        {
            foreach (GameObject go in Engine.LiveObjects())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                    if (c is Collider col && col.enabled && !col.destroyed) yield return col;
            }
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = new RaycastHit();
            Vector3 dir = direction.normalized;
            float best = maxDistance;
            bool hit = false;
            foreach (Collider c in Colliders())
            {
                // Trigger colliders are always skipped here, while Unity's Raycast hits triggers
                // by default through Physics.queriesHitTriggers.
                if (c.isTrigger || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                if (!new Box(c).Ray(origin, dir, out float d, out Vector3 n) || d > best) continue;
                best = d;
                hit = true;
                hitInfo = new RaycastHit { collider = c, distance = d, point = origin + dir * d, normal = n };
            }
            return hit;
        }

        class Entry
        {
            public Collider collider;
            public Rigidbody body;
            public Box box;
        }

        /// <summary>One fixed step: bodies move, then overlaps are compared with the last step's.</summary>
        internal static void Simulate(float dt)
        {
            foreach (Rigidbody rb in Object.FindObjectsOfType<Rigidbody>()) rb.Integrate(dt);

            List<Entry> entries = Colliders().Select(c => new Entry { collider = c, body = c.attachedRigidbody, box = new Box(c) }).ToList();
            Dictionary<KeyValuePair<Collider, Collider>, bool> now = new Dictionary<KeyValuePair<Collider, Collider>, bool>();
            for (int i = 0; i < entries.Count; i++)
                for (int j = i + 1; j < entries.Count; j++)
                {
                    Entry a = entries[i], b = entries[j];
                    if (a.body == b.body) continue;
                    if (!(a.body != null && a.body.Moving) && !(b.body != null && b.body.Moving)) continue;
                    if (!a.box.bounds.Intersects(b.box.bounds) || !a.box.Overlaps(b.box)) continue;
                    bool trigger = a.collider.isTrigger || b.collider.isTrigger;
                    if (!trigger && !(a.body != null && !a.body.isKinematic) && !(b.body != null && !b.body.isKinematic)) continue;
                    now[new KeyValuePair<Collider, Collider>(a.collider, b.collider)] = trigger;
                }

            List<Action> events = new List<Action>();
            foreach (var pair in now)
            {
                // A non-trigger pair that stays in contact gets no message, whereas Unity sends
                // OnCollisionStay every step.
                bool was = contacts.ContainsKey(pair.Key);
                if (pair.Value) events.Add(() => Trigger(pair.Key, was ? "OnTriggerStay" : "OnTriggerEnter"));
                else if (!was) events.Add(() => Collide(pair.Key, "OnCollisionEnter"));
            }
            foreach (var pair in contacts)
            {
                if (now.ContainsKey(pair.Key) || !Usable(pair.Key.Key) || !Usable(pair.Key.Value)) continue;
                if (pair.Value) events.Add(() => Trigger(pair.Key, "OnTriggerExit"));
                else events.Add(() => Collide(pair.Key, "OnCollisionExit"));
            }
            contacts = now;
            foreach (Action e in events) e();
        }

        static bool Usable(Collider c) { return c != null && c.enabled && c.gameObject.activeInHierarchy; }

        static void Send(Collider self, string message, object arg)
        {
            if (!Usable(self)) return;
            Engine.Deliver(self.gameObject, message, arg);
            Rigidbody rb = self.attachedRigidbody;
            if (rb != null && rb.gameObject != self.gameObject) Engine.Deliver(rb.gameObject, message, arg);
        }

        static void Trigger(KeyValuePair<Collider, Collider> pair, string message)
        {
            Send(pair.Key, message, pair.Value);
            Send(pair.Value, message, pair.Key);
        }

        static void Collide(KeyValuePair<Collider, Collider> pair, string message)
        {
            Send(pair.Key, message, MakeCollision(pair.Key, pair.Value));
            Send(pair.Value, message, MakeCollision(pair.Value, pair.Key));
        }

        static Collision MakeCollision(Collider self, Collider other)
        {
            if (!Usable(self) || !Usable(other)) return null;
            Rigidbody a = self.attachedRigidbody, b = other.attachedRigidbody;
            Vector3 va = a != null ? a.velocity : Vector3.zero, vb = b != null ? b.velocity : Vector3.zero;
            Vector3 ca = self.bounds.center, cb = other.bounds.center;
            // The single contact is the midpoint of the two bounds centres, with a normal pointing
            // from the other centre toward this one, rather than the real contact geometry Unity
            // reports. For example, centres (0,0,0) for self and (2,0,0) for other give point
            // (1,0,0) and normal (-1,0,0).
            ContactPoint contact = new ContactPoint { point = (ca + cb) * 0.5f, normal = (ca - cb).normalized, thisCollider = self };
            return new Collision { collider = other, contacts = new[] { contact }, relativeVelocity = va - vb };
        }
    }
}
