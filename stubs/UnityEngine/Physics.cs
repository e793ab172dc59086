// Stand-in for the Unity engine (not Unity's code): a plain physics. Bodies move each fixed step;
// enabled colliders of active objects are compared as world-space boxes; contacts send the trigger
// and collision messages; a ray finds the nearest 3D box it crosses.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D { Force = 0, Impulse = 1 }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        internal virtual (Vector3 center, Vector3 half) Bounds()
        {
            Vector3 s = transform.lossyScale;
            return (transform.position, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) * 0.5f);
        }
    }
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        internal override (Vector3, Vector3) Bounds()
        {
            Vector3 s = transform.lossyScale;
            return (transform.TransformPoint(center), new Vector3(Math.Abs(s.x * size.x), Math.Abs(s.y * size.y), Math.Abs(s.z * size.z)) * 0.5f);
        }
    }
    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        internal override (Vector3, Vector3) Bounds()
        {
            Vector3 s = transform.lossyScale;
            float r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
            return (transform.TransformPoint(center), new Vector3(r, r, r));
        }
    }
    /// <summary>
    /// sharedMesh is ignored, and Bounds gives the scaled unit box, unlike Unity, which collides
    /// against the mesh itself.
    /// </summary>
    public class MeshCollider : Collider { public Mesh sharedMesh; }

    public class Collider2D : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Vector2 offset;
        internal virtual Vector2 Size => Vector2.one;
        internal (Vector3 center, Vector3 half) Bounds()
        {
            Vector3 s = transform.lossyScale;
            Vector2 size = Size;
            return (transform.TransformPoint(offset), new Vector3(Math.Abs(s.x * size.x), Math.Abs(s.y * size.y), 1f) * 0.5f);
        }
    }
    public class BoxCollider2D : Collider2D { public Vector2 size = Vector2.one; internal override Vector2 Size => size; }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1f;
        public bool useGravity = true, isKinematic;
        internal Vector3 force;
        public void AddForce(Vector3 f) => force += f;
        public void AddForce(float x, float y, float z) => AddForce(new Vector3(x, y, z));
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1f;
        public float gravityScale = 1f;
        public bool isKinematic;
        internal Vector2 force;
        public void AddForce(Vector2 f) => AddForce(f, ForceMode2D.Force);
        public void AddForce(Vector2 f, ForceMode2D mode)
        {
            if (mode == ForceMode2D.Impulse) velocity += f / mass; else force += f;
        }
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        private static HashSet<(Component, Component)> touching = new HashSet<(Component, Component)>();

        private static bool Live(Component c) => !c.destroyed && c.gameObject.activeInHierarchy;
        private static bool Overlap((Vector3 c, Vector3 h) a, (Vector3 c, Vector3 h) b, bool flat) =>
            Math.Abs(a.c.x - b.c.x) < a.h.x + b.h.x && Math.Abs(a.c.y - b.c.y) < a.h.y + b.h.y &&
            (flat || Math.Abs(a.c.z - b.c.z) < a.h.z + b.h.z);

        internal static void Step(float dt)
        {
            var all = Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).ToList();
            var moved = new Dictionary<Rigidbody2D, Vector3>();
            foreach (var rb in all.OfType<Rigidbody2D>().Where(r => !r.isKinematic))
            {
                // 2D bodies fall by Physics.gravity here, where Unity uses Physics2D.gravity.
                rb.velocity += (Vector2)gravity * rb.gravityScale * dt + rb.force / rb.mass * dt;
                rb.force = Vector2.zero;
                if (rb.velocity == Vector2.zero) continue;
                moved[rb] = rb.transform.position;
                rb.transform.position += (Vector3)(rb.velocity * dt);
            }
            foreach (var rb in all.OfType<Rigidbody>().Where(r => !r.isKinematic))
            {
                rb.velocity += (rb.useGravity ? gravity * dt : Vector3.zero) + rb.force / rb.mass * dt;
                rb.force = Vector3.zero;
                rb.transform.position += rb.velocity * dt;
            }

            var now = new HashSet<(Component, Component)>();
            var messages = new List<Action>();
            var c3 = all.OfType<Collider>().Where(c => c.enabled).Select(c => (c: c, b: c.Bounds())).ToList();
            for (int i = 0; i < c3.Count; i++)
                for (int j = i + 1; j < c3.Count; j++)
                {
                    var (a, b) = (c3[i].c, c3[j].c);
                    // A 3D pair with no trigger is skipped: it sends no OnCollisionEnter and the
                    // bodies pass through, unlike Unity, which resolves the contact.
                    if (a.gameObject == b.gameObject || !Overlap(c3[i].b, c3[j].b, false) || !(a.isTrigger || b.isTrigger)) continue;
                    now.Add((a, b));
                    string m = touching.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter";
                    messages.Add(() => { Send(a, m, b); Send(b, m, a); });
                }
            var c2 = all.OfType<Collider2D>().Where(c => c.enabled).Select(c => (c: c, b: c.Bounds())).ToList();
            var stopped = new HashSet<Rigidbody2D>();
            for (int i = 0; i < c2.Count; i++)
                for (int j = i + 1; j < c2.Count; j++)
                {
                    var (a, b) = (c2[i].c, c2[j].c);
                    if (a.gameObject == b.gameObject || !Overlap(c2[i].b, c2[j].b, true)) continue;
                    now.Add((a, b));
                    bool trigger = a.isTrigger || b.isTrigger, fresh = !touching.Contains((a, b));
                    if (!trigger)
                        foreach (var rb in new[] { Body(a), Body(b) })
                            if (rb != null && moved.ContainsKey(rb)) stopped.Add(rb);
                    // Only the first frame of a 2D contact sends a message, so OnTriggerStay2D,
                    // OnTriggerExit2D, OnCollisionStay2D and OnCollisionExit2D never come, unlike
                    // Unity.
                    if (!fresh) continue;
                    if (trigger) messages.Add(() => { Send(a, "OnTriggerEnter2D", b); Send(b, "OnTriggerEnter2D", a); });
                    else messages.Add(() =>
                    {
                        Send(a, "OnCollisionEnter2D", new Collision2D { collider = b });
                        Send(b, "OnCollisionEnter2D", new Collision2D { collider = a });
                    });
                }
            // A body stopped by a solid 2D contact goes back to where it stood before this step
            // and loses all velocity, unlike Unity, which pushes it out and keeps the velocity
            // along the contact.
            foreach (var rb in stopped)
            {
                rb.transform.position = moved[rb];
                rb.velocity = Vector2.zero;
            }
            foreach (var pair in touching.Where(p => !now.Contains(p) && p.Item1 is Collider a && p.Item2 is Collider b))
            {
                var (a, b) = ((Collider)pair.Item1, (Collider)pair.Item2);
                if (Live(a) && Live(b) && a.enabled && b.enabled) messages.Add(() => { Send(a, "OnTriggerExit", b); Send(b, "OnTriggerExit", a); });
            }
            touching = now;
            foreach (var m in messages) m();
        }

        private static Rigidbody2D Body(Collider2D c) => c.GetComponent<Rigidbody2D>() ?? c.transform.parent?.GetComponent<Rigidbody2D>();

        private static void Send(Component to, string message, object arg)
        {
            if (!Live(to)) return;
            foreach (var mb in to.gameObject.components.OfType<MonoBehaviour>().ToList())
                if (mb.awoken && !mb.destroyed) Engine.Call(mb, message, arg);
        }

        public static bool Raycast(Ray ray, out RaycastHit hit) => Raycast(ray, out hit, float.PositiveInfinity);
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
        {
            hit = default;
            float best = float.PositiveInfinity;
            foreach (var c in Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<Collider>().Where(c => c.enabled))
            {
                var (center, half) = c.Bounds();
                // Because tmin starts at 0, a ray that starts inside a box hits it at distance 0,
                // unlike Unity, which does not detect colliders that contain the origin.
                float tmin = 0, tmax = maxDistance;
                bool miss = false;
                for (int k = 0; k < 3 && !miss; k++)
                {
                    float o = k == 0 ? ray.origin.x : k == 1 ? ray.origin.y : ray.origin.z;
                    float d = k == 0 ? ray.direction.x : k == 1 ? ray.direction.y : ray.direction.z;
                    float lo = (k == 0 ? center.x - half.x : k == 1 ? center.y - half.y : center.z - half.z);
                    float hi = (k == 0 ? center.x + half.x : k == 1 ? center.y + half.y : center.z + half.z);
                    if (Math.Abs(d) < 1e-8f) { if (o < lo || o > hi) miss = true; continue; }
                    float t1 = (lo - o) / d, t2 = (hi - o) / d;
                    tmin = Math.Max(tmin, Math.Min(t1, t2));
                    tmax = Math.Min(tmax, Math.Max(t1, t2));
                    if (tmin > tmax) miss = true;
                }
                if (!miss && tmin < best)
                {
                    best = tmin;
                    hit = new RaycastHit { collider = c };
                }
            }
            return hit.collider != null;
        }
    }
}
