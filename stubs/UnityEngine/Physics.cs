// Stand-in for Unity's engine: a plain 2D physics step with boxes, bodies, trigger and collision
// messages, and circle overlap queries.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
        public float mass = 1f;
        [NonSerialized] internal Vector2 force;

        public void AddForce(Vector2 force) => this.force += force;
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;

        /// <summary>The body this collider moves with: its own object's, or the nearest parent's.</summary>
        internal Rigidbody2D Body
        {
            get
            {
                for (Transform t = transform; !(t is null); t = t.parent)
                    if (t.gameObject.GetComponent<Rigidbody2D>() is Rigidbody2D rb) return rb;
                return null;
            }
        }

        internal abstract (Vector2 min, Vector2 max) Box();
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;

        internal override (Vector2 min, Vector2 max) Box()
        {
            Vector2 center = transform.TransformPoint(offset);
            Vector3 s = transform.lossyScale;
            var half = new Vector2(Math.Abs(size.x * s.x) / 2, Math.Abs(size.y * s.y) / 2);
            return (center - half, center + half);
        }
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }

    public static class Physics2D
    {
        const float Gravity = -9.81f, Contact = 0.01f;
        internal static readonly HashSet<(Collider2D a, Collider2D b)> contacts = new HashSet<(Collider2D, Collider2D)>();

        static List<Collider2D> Colliders() => Engine.Active().SelectMany(go => go.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();

        /// <summary>How far two boxes overlap on each axis; negative is a gap.</summary>
        static Vector2 Overlap(Collider2D a, Collider2D b)
        {
            var (amin, amax) = a.Box();
            var (bmin, bmax) = b.Box();
            return new Vector2(Math.Min(amax.x, bmax.x) - Math.Max(amin.x, bmin.x), Math.Min(amax.y, bmax.y) - Math.Max(amin.y, bmin.y));
        }

        static Vector2 Center(Collider2D c)
        {
            var (min, max) = c.Box();
            return (min + max) / 2;
        }

        internal static void Step(float dt)
        {
            foreach (Rigidbody2D rb in Engine.Active().SelectMany(go => go.components.OfType<Rigidbody2D>()).ToList())
            {
                rb.velocity += (new Vector2(0, Gravity * rb.gravityScale) + rb.force / rb.mass) * dt;
                rb.force = new Vector2(0, 0);
                rb.transform.position += (Vector3)(rb.velocity * dt);
            }

            List<Collider2D> colliders = Colliders();
            List<Collider2D> solids = colliders.Where(c => !c.isTrigger && c.Body is null).ToList();
            foreach (Collider2D c in colliders.Where(c => !c.isTrigger && !(c.Body is null)))
                foreach (Collider2D solid in solids)
                {
                    Vector2 o = Overlap(c, solid);
                    if (o.x <= 0 || o.y <= 0) continue;
                    Rigidbody2D rb = c.Body;
                    Vector2 mine = Center(c), theirs = Center(solid);
                    if (o.x < o.y)
                    {
                        rb.transform.position += new Vector3(mine.x < theirs.x ? -o.x : o.x, 0);
                        rb.velocity.x = 0;
                    }
                    else
                    {
                        rb.transform.position += new Vector3(0, mine.y < theirs.y ? -o.y : o.y);
                        rb.velocity.y = 0;
                    }
                }

            var now = new HashSet<(Collider2D a, Collider2D b)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (a.gameObject == b.gameObject || (!(a.Body is null) && a.Body == b.Body)) continue;
                    Vector2 o = Overlap(a, b);
                    float margin = a.isTrigger || b.isTrigger ? 0 : -Contact;
                    if (o.x > margin && o.y > margin) now.Add((a, b));
                }
            foreach (var pair in contacts.Where(p => !now.Contains(p)).ToList())
            {
                contacts.Remove(pair);
                Tell(pair.a, pair.b, "Exit");
            }
            foreach (var pair in now.Where(p => !contacts.Contains(p)).ToList())
            {
                contacts.Add(pair);
                Tell(pair.a, pair.b, "Enter");
            }
        }

        static void Tell(Collider2D a, Collider2D b, string phase)
        {
            bool trigger = a.isTrigger || b.isTrigger;
            foreach (var (self, other) in new[] { (a, b), (b, a) })
            {
                if (!self.gameObject.InScene || !self.gameObject.activeInHierarchy) continue;
                object arg = trigger ? other : new Collision2D { gameObject = other.gameObject };
                foreach (MonoBehaviour m in self.gameObject.components.OfType<MonoBehaviour>().ToList())
                    m.Send((trigger ? "OnTrigger" : "OnCollision") + phase + "2D", arg);
            }
        }

        static bool Meets(Collider2D c, Vector2 point, float radius)
        {
            var (min, max) = c.Box();
            float dx = Math.Max(min.x - point.x, Math.Max(0, point.x - max.x));
            float dy = Math.Max(min.y - point.y, Math.Max(0, point.y - max.y));
            return dx * dx + dy * dy <= radius * radius;
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask) =>
            Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0 && Meets(c, point, radius)).ToArray();

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask) => OverlapCircleAll(point, radius, layerMask).FirstOrDefault();
    }
}
