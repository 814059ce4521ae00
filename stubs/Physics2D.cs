// Stand-in for the Unity engine (not Unity): a small 2D physics of boxes that do not turn.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    // A box of the given size centred on its object.
    public class Collider2D : Component
    {
        public Vector2 size = new Vector2(1, 1);
        public bool isTrigger;

        internal float Min(int axis) => Centre(axis) - (axis == 0 ? size.x : size.y) / 2;
        internal float Max(int axis) => Centre(axis) + (axis == 0 ? size.x : size.y) / 2;
        float Centre(int axis) => axis == 0 ? transform.position.x : transform.position.y;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1;

        // A force over one physics step.
        public void AddForce(Vector2 force)
        {
            velocity += force * (Time.deltaTime / mass);
        }
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public struct RaycastHit2D
    {
        /// <summary>
        /// Only the collider is reported; Unity's hit also gives the point, normal and distance and
        /// tests as false when nothing is met.
        /// </summary>
        public Collider2D collider;
    }

    public static class Physics2D
    {
        const float gravity = -9.81f;
        internal static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        // The nearest collider that the ray meets within distance; one it starts in is met at once.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
        {
            RaycastHit2D hit = new RaycastHit2D();
            foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>())
            {
                float near = 0, far = distance;
                Slab(origin.x, direction.x, c.Min(0), c.Max(0), ref near, ref far);
                Slab(origin.y, direction.y, c.Min(1), c.Max(1), ref near, ref far);
                if (near <= far)
                {
                    hit.collider = c;
                    distance = near;
                }
            }
            return hit;
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius)
        {
            return Object.FindObjectsOfType<Collider2D>().Where(c =>
            {
                float dx = point.x - Math.Clamp(point.x, c.Min(0), c.Max(0));
                float dy = point.y - Math.Clamp(point.y, c.Min(1), c.Max(1));
                return dx * dx + dy * dy <= radius * radius;
            }).ToArray();
        }

        static void Slab(float origin, float direction, float min, float max, ref float near, ref float far)
        {
            if (direction == 0)
            {
                if (origin < min || origin > max)
                    far = -1;
                return;
            }
            float t1 = (min - origin) / direction, t2 = (max - origin) / direction;
            near = Math.Max(near, Math.Min(t1, t2));
            far = Math.Min(far, Math.Max(t1, t2));
        }

        static float Overlap(Collider2D a, Collider2D b, int axis)
        {
            return Math.Min(a.Max(axis), b.Max(axis)) - Math.Max(a.Min(axis), b.Min(axis));
        }

        // Moves each body under gravity and out of the solid boxes it sinks into, then tells both
        // objects of each pair, one of them a body, that starts to touch.
        internal static void Step()
        {
            Collider2D[] colliders = Object.FindObjectsOfType<Collider2D>();
            foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>())
            {
                Vector2 v = body.velocity + new Vector2(0, gravity * Time.deltaTime);
                body.transform.position += (Vector3)(v * Time.deltaTime);
                Collider2D box = body.GetComponent<Collider2D>();
                if (box && !box.isTrigger)
                {
                    foreach (Collider2D other in colliders.Where(c => !c.isTrigger && c.gameObject != body.gameObject))
                    {
                        float dx = Overlap(box, other, 0), dy = Overlap(box, other, 1);
                        if (dx <= 0 || dy <= 0)
                            continue;
                        if (dx < dy)
                        {
                            body.transform.position += new Vector3(box.Min(0) < other.Min(0) ? -dx : dx, 0, 0);
                            v.x = 0;
                        }
                        else
                        {
                            body.transform.position += new Vector3(0, box.Min(1) < other.Min(1) ? -dy : dy, 0);
                            v.y = 0;
                        }
                    }
                }
                body.velocity = v;
            }

            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    bool body = a.GetComponent<Rigidbody2D>() != null || b.GetComponent<Rigidbody2D>() != null;
                    if (!a || !b || !body || a.gameObject == b.gameObject || Overlap(a, b, 0) < -0.01f || Overlap(a, b, 1) < -0.01f)
                        continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b)))
                        continue;
                    // Only the entering messages are sent, with no stay or exit message as Unity
                    // sends, and the Collision2D carries only the other object.
                    Tell(a, b);
                    Tell(b, a);
                }
            }
            touching = now;
        }

        static void Tell(Collider2D to, Collider2D other)
        {
            if (to.isTrigger || other.isTrigger)
                Engine.Send(to.gameObject, "OnTriggerEnter2D", other);
            else
                Engine.Send(to.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = other.gameObject });
        }
    }
}
