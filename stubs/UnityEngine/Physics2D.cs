// A plain stand-in for the Unity engine's 2D physics, which can't be had here: see README.md.
// Boxes only: gravity, velocity, push-out along the axis of least overlap, contact messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public abstract class Collider2D : Behaviour
    {
        static int s_NextId;
        internal readonly int id = ++s_NextId;
        public bool isTrigger;
        public Vector2 offset;

        internal abstract Vector2 LocalSize();

        public Rigidbody2D attachedRigidbody
        {
            get { return GetComponentInParent<Rigidbody2D>(); }
        }

        /// <summary>
        /// The world box: its centre and half size.
        /// </summary>
        internal void Box(out Vector2 center, out Vector2 half)
        {
            center = transform.TransformPoint(offset);
            var scale = transform.lossyScale;
            var size = LocalSize();
            half = new Vector2(Math.Abs(size.x * scale.x) * 0.5f, Math.Abs(size.y * scale.y) * 0.5f);
        }
    }

    public sealed class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        internal override Vector2 LocalSize()
        {
            return size;
        }
    }

    /// <summary>
    /// Taken as its bounding box.
    /// </summary>
    public sealed class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override Vector2 LocalSize()
        {
            return new Vector2(radius * 2, radius * 2);
        }
    }

    public sealed class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
        internal Vector2 force;

        /// <summary>
        /// Changes the velocity by force times the step at the next step: the mass is 1.
        /// </summary>
        public void AddForce(Vector2 force)
        {
            this.force += force;
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public float distance;

        public static implicit operator bool(RaycastHit2D hit)
        {
            return hit.collider != null;
        }
    }

    public sealed class Collision2D
    {
        public GameObject gameObject;
        public Collider2D collider;
    }

    public static class Physics2D
    {
        public const int DefaultRaycastLayers = ~4;
        public static Vector2 gravity = new Vector2(0, -9.81f);
        static readonly bool[,] ignored = new bool[32, 32];
        internal static readonly Dictionary<(Collider2D, Collider2D), bool> contacts = new Dictionary<(Collider2D, Collider2D), bool>();

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            ignored[layer1, layer2] = ignore;
            ignored[layer2, layer1] = ignore;
        }

        public static bool GetIgnoreLayerCollision(int layer1, int layer2)
        {
            return ignored[layer1, layer2];
        }

        static List<Collider2D> Colliders()
        {
            var result = new List<Collider2D>();
            foreach (var go in Engine.objects)
            {
                if (!go.destroyed && go.activeInHierarchy)
                {
                    foreach (var component in go.components)
                    {
                        if (component is Collider2D collider && collider.enabled && !collider.destroyed)
                        {
                            result.Add(collider);
                        }
                    }
                }
            }
            return result;
        }

        static bool InMask(Collider2D collider, int layerMask)
        {
            return (layerMask & (1 << collider.gameObject.layer)) != 0;
        }

        /// <summary>
        /// The nearest collider whose box the segment crosses, triggers included; a box that
        /// holds the origin is hit at distance 0.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            var best = new RaycastHit2D { distance = float.PositiveInfinity };
            var length = (float)Math.Sqrt(direction.x * direction.x + direction.y * direction.y);
            var d = length > 0 ? direction / length : Vector2.zero;
            foreach (var collider in Colliders())
            {
                if (!InMask(collider, layerMask))
                {
                    continue;
                }
                Vector2 center, half;
                collider.Box(out center, out half);
                float near = 0, far = distance;
                if (Slab(origin.x, d.x, center.x - half.x, center.x + half.x, ref near, ref far)
                    && Slab(origin.y, d.y, center.y - half.y, center.y + half.y, ref near, ref far)
                    && near < best.distance)
                {
                    best = new RaycastHit2D { collider = collider, distance = near };
                }
            }
            return best;
        }

        static bool Slab(float origin, float direction, float min, float max, ref float near, ref float far)
        {
            if (direction == 0)
            {
                return origin >= min && origin <= max;
            }
            var t1 = (min - origin) / direction;
            var t2 = (max - origin) / direction;
            near = Math.Max(near, Math.Min(t1, t2));
            far = Math.Min(far, Math.Max(t1, t2));
            return near <= far;
        }

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask = DefaultRaycastLayers)
        {
            foreach (var collider in Colliders())
            {
                Vector2 center, half;
                collider.Box(out center, out half);
                var dx = Math.Max(Math.Abs(point.x - center.x) - half.x, 0);
                var dy = Math.Max(Math.Abs(point.y - center.y) - half.y, 0);
                if (InMask(collider, layerMask) && dx * dx + dy * dy <= radius * radius)
                {
                    return collider;
                }
            }
            return null;
        }

        static bool Ignored(Collider2D a, Collider2D b)
        {
            return ignored[a.gameObject.layer, b.gameObject.layer];
        }

        static float Overlap(Collider2D a, Collider2D b, out Vector2 push)
        {
            Vector2 ca, ha, cb, hb;
            a.Box(out ca, out ha);
            b.Box(out cb, out hb);
            var ox = ha.x + hb.x - Math.Abs(ca.x - cb.x);
            var oy = ha.y + hb.y - Math.Abs(ca.y - cb.y);
            push = ox < oy ? new Vector2(ca.x < cb.x ? -ox : ox, 0) : new Vector2(0, ca.y < cb.y ? -oy : oy);
            return Math.Min(ox, oy);
        }

        /// <summary>
        /// One step: gravity and velocity move the bodies, their solid colliders are pushed out
        /// of other solid colliders, then contacts send their messages.
        /// </summary>
        public static void Simulate(float step)
        {
            var colliders = Colliders();
            var bodies = new List<Rigidbody2D>();
            foreach (var collider in colliders)
            {
                var body = collider.attachedRigidbody;
                if (body != null && !bodies.Contains(body))
                {
                    bodies.Add(body);
                }
            }
            foreach (var body in bodies)
            {
                body.velocity += body.force * step;
                body.force = Vector2.zero;
                body.velocity += gravity * body.gravityScale * step;
                body.transform.position += (Vector3)(body.velocity * step);
            }
            foreach (var a in colliders)
            {
                var body = a.attachedRigidbody;
                if (body == null || a.isTrigger)
                {
                    continue;
                }
                foreach (var b in colliders)
                {
                    Vector2 push;
                    if (!b.isTrigger && b.attachedRigidbody != body && !Ignored(a, b) && Overlap(a, b, out push) > 1e-5f)
                    {
                        // Only the moving body is shifted, by the whole overlap along the shorter
                        // axis, and its velocity on that axis is set to 0; Unity's solver instead
                        // weighs mass, friction and bounciness.
                        body.transform.position += (Vector3)push;
                        if (push.x != 0)
                        {
                            body.velocity.x = 0;
                        }
                        else
                        {
                            body.velocity.y = 0;
                        }
                    }
                }
            }
            var count = colliders.Count;
            var centers = new Vector2[count];
            var halves = new Vector2[count];
            var owners = new Rigidbody2D[count];
            for (int i = 0; i < count; i++)
            {
                colliders[i].Box(out centers[i], out halves[i]);
                owners[i] = colliders[i].attachedRigidbody;
            }
            var current = new Dictionary<(Collider2D, Collider2D), bool>();
            for (int i = 0; i < count; i++)
            {
                for (int j = i + 1; j < count; j++)
                {
                    var a = colliders[i];
                    var b = colliders[j];
                    if ((owners[i] != null || owners[j] != null) && owners[i] != owners[j] && !Ignored(a, b)
                        && halves[i].x + halves[j].x - Math.Abs(centers[i].x - centers[j].x) >= -1e-4f
                        && halves[i].y + halves[j].y - Math.Abs(centers[i].y - centers[j].y) >= -1e-4f)
                    {
                        current[a.id < b.id ? (a, b) : (b, a)] = a.isTrigger || b.isTrigger;
                    }
                }
            }
            var previous = new Dictionary<(Collider2D, Collider2D), bool>(contacts);
            contacts.Clear();
            foreach (var pair in current)
            {
                contacts[pair.Key] = pair.Value;
                var (a, b) = pair.Key;
                if (pair.Value)
                {
                    var message = previous.ContainsKey(pair.Key) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
                    Deliver(a, message, b);
                    Deliver(b, message, a);
                }
                else if (!previous.ContainsKey(pair.Key))
                {
                    // For solid contacts only the entering message is sent: this stub sends no
                    // OnCollisionStay2D or OnCollisionExit2D, both of which Unity sends.
                    Deliver(a, "OnCollisionEnter2D", Collision(b));
                    Deliver(b, "OnCollisionEnter2D", Collision(a));
                }
            }
            foreach (var pair in previous)
            {
                if (pair.Value && !current.ContainsKey(pair.Key))
                {
                    Deliver(pair.Key.Item1, "OnTriggerExit2D", pair.Key.Item2);
                    Deliver(pair.Key.Item2, "OnTriggerExit2D", pair.Key.Item1);
                }
            }
        }

        static Collision2D Collision(Collider2D other)
        {
            var body = other.attachedRigidbody;
            return new Collision2D { collider = other, gameObject = body != null ? body.gameObject : other.gameObject };
        }

        /// <summary>
        /// To the collider's GameObject, and to its body's where that is another one.
        /// </summary>
        static void Deliver(Collider2D collider, string message, object argument)
        {
            if (collider.destroyed || !collider.gameObject.activeInHierarchy)
            {
                return;
            }
            Engine.SendMessage(collider.gameObject, message, argument);
            var body = collider.attachedRigidbody;
            if (body != null && body.gameObject != collider.gameObject)
            {
                Engine.SendMessage(body.gameObject, message, argument);
            }
        }
    }
}
