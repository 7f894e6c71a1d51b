// Stand-in for Unity's physics: colliders as world boxes, raycasts, triggers and a plain Rigidbody (no gravity, no contacts).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true, isTrigger;
        internal virtual Vector3 Center => Vector3.zero;
        internal virtual Vector3 Size => Vector3.one;

        // The world axis-aligned box around the (scaled, turned) collider box.
        internal void Box(out Vector3 min, out Vector3 max)
        {
            Transform t = transform;
            Vector3 c = t.TransformPoint(Center), h = Transform.Mul(Size, t.lossyScale) * 0.5f;
            Quaternion r = t.rotation;
            Vector3 a = r * new Vector3(h.x, 0f, 0f), b = r * new Vector3(0f, h.y, 0f), d = r * new Vector3(0f, 0f, h.z);
            Vector3 e = new Vector3(Math.Abs(a.x) + Math.Abs(b.x) + Math.Abs(d.x), Math.Abs(a.y) + Math.Abs(b.y) + Math.Abs(d.y), Math.Abs(a.z) + Math.Abs(b.z) + Math.Abs(d.z));
            min = c - e;
            max = c + e;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;
        internal override Vector3 Center => center;
        internal override Vector3 Size => size;
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f, height = 2f;
        public int direction = 1;
        internal override Vector3 Center => center;
        /// <summary>
        /// Unlike Unity, which tests a rounded capsule, this stub treats it as a box: 2*radius
        /// across and max(height, 2*radius) along the chosen axis, so radius 0.5, height 2,
        /// direction 1 gives (1, 2, 1).
        /// </summary>
        internal override Vector3 Size
        {
            get
            {
                float d = 2f * radius, l = Math.Max(height, d);
                return new Vector3(direction == 0 ? l : d, direction == 1 ? l : d, direction == 2 ? l : d);
            }
        }
    }

    public class WheelCollider : Collider { }

    public class CharacterController : Collider
    {
        internal override Vector3 Size => new Vector3(1f, 2f, 1f);
        /// <summary>
        /// Unity's Move collides and slides against other colliders and returns collision flags;
        /// this stub only adds motion to the position, and only while enabled, so it passes through
        /// everything.
        /// </summary>
        public void Move(Vector3 motion)
        {
            if (enabled) transform.position += motion;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public float mass = 1f, drag, angularDrag = 0.05f;
        public bool useGravity = true, isKinematic;
        Vector3 force, torque;

        public void AddForce(Vector3 f) => force += f;
        public void AddTorque(Vector3 t) => torque += t;
        public void Sleep() => velocity = angularVelocity = Vector3.zero;

        /// <summary>
        /// Unlike Unity, useGravity is ignored here, and torque is divided by mass rather than
        /// applied through an inertia tensor.
        /// </summary>
        internal void Integrate(float dt)
        {
            if (!isKinematic)
            {
                velocity = (velocity + force * (dt / mass)) * Mathf.Clamp01(1f - drag * dt);
                angularVelocity = (angularVelocity + torque * (dt / mass)) * Mathf.Clamp01(1f - angularDrag * dt);
                transform.position += velocity * dt;
                float w = angularVelocity.magnitude;
                if (w > 0f) transform.rotation = Transform.AngleAxis(w * dt * 57.29578f, angularVelocity) * transform.rotation;
            }
            force = torque = Vector3.zero;
        }
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Collider collider;
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int mask) => new LayerMask { value = mask };

        internal static readonly Dictionary<string, int> names = new Dictionary<string, int>();
        static LayerMask() => Builtin();
        internal static void Builtin()
        {
            names.Clear();
            string[] n = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" };
            for (int i = 0; i < n.Length; i++) if (n[i] != null) names[n[i]] = i;
        }
        public static int NameToLayer(string layerName) => names.TryGetValue(layerName, out int l) ? l : -1;
    }

    public static class Physics
    {
        const int DefaultRaycastLayers = ~4;
        internal static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>(), colliding = new HashSet<(Collider, Collider)>();

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) => Cast(origin, direction, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers);
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance) => Cast(origin, direction, out _, maxDistance, DefaultRaycastLayers);
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) => Cast(ray.origin, ray.direction, out hitInfo, maxDistance, DefaultRaycastLayers);
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) => Cast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);

        static float A(Vector3 v, int i) => i == 0 ? v.x : i == 1 ? v.y : v.z;

        // Nearest enabled collider box in the mask that the ray enters (not one it starts in).
        static bool Cast(Vector3 o, Vector3 d, out RaycastHit hit, float maxDistance, int mask)
        {
            hit = default;
            d = d.normalized;
            float best = maxDistance;
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                if (!c.enabled || (mask & 1 << c.gameObject.layer) == 0) continue;
                // Rays test the world axis-aligned box around each collider, so a turned box is
                // hit anywhere in its larger enclosing box, unlike Unity's test against the true
                // shape.
                c.Box(out Vector3 lo, out Vector3 hi);
                float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
                for (int i = 0; i < 3; i++)
                {
                    float oi = A(o, i), di = A(d, i);
                    if (Math.Abs(di) < 1e-9f)
                    {
                        if (oi < A(lo, i) || oi > A(hi, i)) tmax = float.NegativeInfinity;
                        continue;
                    }
                    float t1 = (A(lo, i) - oi) / di, t2 = (A(hi, i) - oi) / di;
                    tmin = Math.Max(tmin, Math.Min(t1, t2));
                    tmax = Math.Min(tmax, Math.Max(t1, t2));
                }
                if (tmin > tmax || tmin < 0f || tmin > best) continue;
                best = tmin;
                hit = new RaycastHit { point = o + d * tmin, collider = c };
            }
            return hit.collider is object;
        }

        // The moving body a collider belongs to: the nearest object up its hierarchy with a Rigidbody or CharacterController.
        static GameObject Body(Collider c)
        {
            for (Transform t = c.transform; t is object; t = t._parent)
                if (t.GetComponent<Rigidbody>() is object || t.GetComponent<CharacterController>() is object) return t.gameObject;
            return null;
        }

        // One fixed step: bodies move, then trigger enter/exit and collision enter between overlapping boxes.
        internal static void Simulate(float dt)
        {
            foreach (Rigidbody rb in Object.FindObjectsOfType<Rigidbody>()) rb.Integrate(dt);
            Collider[] cols = Object.FindObjectsOfType<Collider>().Where(c => c.enabled).ToArray();
            int n = cols.Length;
            var lo = new Vector3[n];
            var hi = new Vector3[n];
            var body = new GameObject[n];
            for (int i = 0; i < n; i++) { cols[i].Box(out lo[i], out hi[i]); body[i] = Body(cols[i]); }
            var now = new HashSet<(Collider, Collider)>();
            var hits = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < n; i++)
            {
                if (body[i] is null) continue;
                for (int j = 0; j < n; j++)
                {
                    if (j == i || ReferenceEquals(body[j], body[i]) || body[j] is object && j < i) continue;
                    if (lo[i].x > hi[j].x || lo[j].x > hi[i].x || lo[i].y > hi[j].y || lo[j].y > hi[i].y || lo[i].z > hi[j].z || lo[j].z > hi[i].z) continue;
                    var pair = (cols[i], cols[j]);
                    if (cols[i].isTrigger || cols[j].isTrigger) now.Add(pair);
                    else if (Moving(body[i]) || Moving(body[j])) hits.Add(pair);
                }
            }
            foreach (var p in touching) if (!now.Contains(p)) { Tell(p.Item1, "OnTriggerExit", p.Item2); Tell(p.Item2, "OnTriggerExit", p.Item1); }
            foreach (var p in now) if (!touching.Contains(p)) { Tell(p.Item1, "OnTriggerEnter", p.Item2); Tell(p.Item2, "OnTriggerEnter", p.Item1); }
            touching.Clear();
            touching.UnionWith(now);
            // Only collision enter is sent, found from box overlap with no push-apart; Unity would
            // also send OnCollisionStay, OnCollisionExit and OnTriggerStay and keep solid bodies
            // from passing through each other.
            foreach (var p in hits)
                if (!colliding.Contains(p))
                {
                    Tell(p.Item1, "OnCollisionEnter", new Collision { collider = p.Item2 });
                    Tell(p.Item2, "OnCollisionEnter", new Collision { collider = p.Item1 });
                }
            colliding.Clear();
            colliding.UnionWith(hits);
        }

        static bool Moving(GameObject body) => body is object && body.GetComponent<Rigidbody>() is Rigidbody rb && !rb.isKinematic;

        // To every component, enabled or not, of the collider's object and of its body's object.
        static void Tell(Collider c, string message, object arg)
        {
            if (!c || !c.gameObject.activeInHierarchy) return;
            GameObject b = Body(c);
            foreach (Component x in c.gameObject.comps.ToArray()) Engine.Send(x, message, arg);
            if (b is object && b != c.gameObject) foreach (Component x in b.comps.ToArray()) Engine.Send(x, message, arg);
        }
    }
}
