// Stand-in of the engine's 2D physics, kept plain: bodies fall under gravity, move by their
// velocity and stop on top of solid colliders; colliders are boxes on their object's position.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public float mass = 1f;
        public float gravityScale = 1f;

        /// <summary>A force over one fixed step: velocity grows by force / mass × fixed step.</summary>
        public void AddForce(Vector2 force) => velocity += force * (Time.fixedDeltaTime / mass);
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 size = new Vector2(1, 1);

        internal float Left => transform.position.x - size.x / 2;
        internal float Right => transform.position.x + size.x / 2;
        internal float Bottom => transform.position.y - size.y / 2;
        internal float Top => transform.position.y + size.y / 2;
    }

    public class Collision2D { }

    public static class Physics2D
    {
        public static Vector2 gravity => new Vector2(0, -9.81f);

        static IEnumerable<Collider2D> Colliders() =>
            Engine.SceneObjects().Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.enabled);

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask) =>
            Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0 && Touches(c, point, radius)).ToArray();

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask) =>
            OverlapCircleAll(point, radius, layerMask).FirstOrDefault();

        static bool Touches(Collider2D c, Vector2 p, float r)
        {
            float dx = p.x - Math.Clamp(p.x, c.Left, c.Right), dy = p.y - Math.Clamp(p.y, c.Bottom, c.Top);
            return dx * dx + dy * dy <= r * r;
        }

        /// <summary>One fixed step for every body; a body coming down onto a solid collider without a body stops on it.</summary>
        internal static void Step()
        {
            List<Collider2D> solids = Colliders().Where(c => !c.isTrigger && c.GetComponent<Rigidbody2D>() == null).ToList();
            foreach (Rigidbody2D body in Engine.SceneObjects().Where(g => g.activeInHierarchy)
                         .SelectMany(g => g.components.OfType<Rigidbody2D>()).ToList())
            {
                float dt = Time.fixedDeltaTime;
                body.velocity += gravity * (body.gravityScale * dt);
                Collider2D own = body.gameObject.components.OfType<Collider2D>().FirstOrDefault(c => c.enabled && !c.isTrigger);
                float oldBottom = own != null ? own.Bottom : 0;
                body.transform.position += (Vector3)(body.velocity * dt);
                if (own == null || body.velocity.y > 0) continue;
                Collider2D floor = solids.Where(s => s.Right > own.Left && s.Left < own.Right
                                                     && oldBottom >= s.Top - 0.001f && own.Bottom < s.Top)
                    .OrderByDescending(s => s.Top).FirstOrDefault();
                if (floor == null) continue;
                body.transform.position += new Vector3(0, floor.Top - own.Bottom, 0);
                body.velocity = new Vector2(body.velocity.x, 0);
            }
        }
    }
}
