// Stand-in for the Unity engine's physics and cameras, kept plain: bodies move by their velocity
// and drag (no gravity, no collision response), box colliders are axis-aligned boxes in world
// space whose overlaps send the trigger and collision messages, and rays find the nearest box.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float drag;
        public bool isKinematic;

        /// <summary>A body of mass 1: an impulse changes the velocity at once, an acceleration over the frame.</summary>
        public void AddForce(Vector3 force, ForceMode mode)
        {
            // Every mode other than Impulse is scaled by the frame time, so a VelocityChange,
            // which Unity applies at once, is spread over the frame here.
            velocity += mode == ForceMode.Impulse ? force : force * Time.deltaTime;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true, isTrigger;

        /// <summary>The Rigidbody on this object or the nearest parent.</summary>
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (t.rigidbody != null) return t.rigidbody;
                return null;
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;

        internal void Bounds(out Vector3 min, out Vector3 max)
        {
            Vector3 c = transform.TransformPoint(center), s = Vector3.Scale(transform.lossyScale, size);
            Vector3 half = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) / 2;
            min = c - half;
            max = c + half;
        }
    }

    public class Collision
    {
        readonly Collider collider;
        public Collision(Collider other) { collider = other; }
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public static class Physics
    {
        /// <summary>The pairs that overlapped last frame, by their two ids.</summary>
        internal static readonly Dictionary<(int, int), BoxCollider[]> contacts = new Dictionary<(int, int), BoxCollider[]>();

        static List<BoxCollider> Colliders()
        {
            return Engine.Live().SelectMany(g => g.components.OfType<BoxCollider>()).Where(c => c.enabled).ToList();
        }

        static float Axis(Vector3 v, int i) { return i == 0 ? v.x : i == 1 ? v.y : v.z; }

        internal static void Step(float dt)
        {
            foreach (Rigidbody body in Engine.Live().SelectMany(g => g.components.OfType<Rigidbody>()).Where(b => !b.isKinematic))
            {
                body.velocity = body.velocity * Mathf.Clamp01(1 - body.drag * dt);
                body.transform.position += body.velocity * dt;
            }
            List<BoxCollider> all = Colliders();
            Dictionary<(int, int), BoxCollider[]> touching = new Dictionary<(int, int), BoxCollider[]>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    BoxCollider a = all[i], b = all[j];
                    Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    // Only pairs where neither collider has a body are skipped, so two kinematic
                    // bodies still get OnCollisionEnter, which Unity sends only when at least one
                    // body is non-kinematic.
                    if ((ra == null && rb == null) || (ra != null && ra == rb) || !Overlap(a, b)) continue;
                    touching[(a.id, b.id)] = new[] { a, b };
                }
            foreach (KeyValuePair<(int, int), BoxCollider[]> pair in touching)
            {
                BoxCollider a = pair.Value[0], b = pair.Value[1];
                bool trigger = a.isTrigger || b.isTrigger, stay = contacts.ContainsKey(pair.Key);
                // Solid pairs hear only OnCollisionEnter, on their first frame of contact. Unlike
                // Unity, OnCollisionStay and OnCollisionExit are never sent.
                if (trigger) Notify(a, b, stay ? "OnTriggerStay" : "OnTriggerEnter", b, a);
                else if (!stay) Notify(a, b, "OnCollisionEnter", new Collision(b), new Collision(a));
            }
            foreach (KeyValuePair<(int, int), BoxCollider[]> pair in contacts)
            {
                BoxCollider a = pair.Value[0], b = pair.Value[1];
                if (!touching.ContainsKey(pair.Key) && (a.isTrigger || b.isTrigger)) Notify(a, b, "OnTriggerExit", b, a);
            }
            contacts.Clear();
            foreach (KeyValuePair<(int, int), BoxCollider[]> pair in touching) contacts.Add(pair.Key, pair.Value);
        }

        /// <summary>Each side's own object hears of the other, and so does its body's object.</summary>
        static void Notify(Collider a, Collider b, string message, object toA, object toB)
        {
            foreach (var side in new[] { (a, toA), (b, toB) })
            {
                GameObject own = side.Item1.gameObject;
                Rigidbody body = side.Item1.attachedRigidbody;
                if (own.activeInHierarchy) own.SendMessage(message, side.Item2);
                if (body != null && body.gameObject != own && body.gameObject.activeInHierarchy) body.gameObject.SendMessage(message, side.Item2);
            }
        }

        static bool Overlap(BoxCollider a, BoxCollider b)
        {
            Vector3 amin, amax, bmin, bmax;
            a.Bounds(out amin, out amax);
            b.Bounds(out bmin, out bmax);
            for (int i = 0; i < 3; i++)
                if (Axis(amin, i) >= Axis(bmax, i) || Axis(amax, i) <= Axis(bmin, i)) return false;
            return true;
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit { distance = float.MaxValue };
            foreach (BoxCollider box in Colliders())
            {
                Vector3 min, max;
                box.Bounds(out min, out max);
                // Because near starts at 0, a ray whose origin lies inside a box hits that box at
                // distance 0, whereas Unity's Raycast does not detect colliders the ray starts
                // inside.
                float near = 0, far = float.MaxValue;
                for (int i = 0; i < 3 && near <= far; i++)
                {
                    float o = Axis(ray.origin, i), d = Axis(ray.direction, i);
                    if (Math.Abs(d) < 1e-8f) { if (o < Axis(min, i) || o > Axis(max, i)) near = float.MaxValue; continue; }
                    float t1 = (Axis(min, i) - o) / d, t2 = (Axis(max, i) - o) / d;
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near <= far && near < hitInfo.distance)
                    hitInfo = new RaycastHit { collider = box, distance = near };
            }
            return hitInfo.collider != null;
        }
    }

    public class Camera : Behaviour
    {
        internal float fieldOfView = 60;
        public float orthographicSize = 5;
        public bool orthographic;

        /// <summary>The enabled camera tagged MainCamera.</summary>
        public static Camera main
        {
            get { return Engine.Live().Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
        }

        public float aspect { get { return (float)Screen.width / Screen.height; } }

        public Ray ScreenPointToRay(Vector3 position)
        {
            float nx = position.x / Screen.width * 2 - 1, ny = position.y / Screen.height * 2 - 1;
            if (orthographic)
                return new Ray(transform.position + transform.rotation * new Vector3(nx * orthographicSize * aspect, ny * orthographicSize, 0), transform.forward);
            float tan = (float)Math.Tan(fieldOfView * Math.PI / 360);
            return new Ray(transform.position, transform.rotation * new Vector3(nx * tan * aspect, ny * tan, 1));
        }
    }
}
