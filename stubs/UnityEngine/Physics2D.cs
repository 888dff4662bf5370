// Stand-in for the Unity engine, which cannot be had here: 2D physics with boxes only. Bodies fall
// under gravity and are pushed out of solid boxes; trigger messages go to both objects where a trigger
// box overlaps another box and one of them has a body; Raycast and OverlapCircleAll by layer.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode2D
    {
        Force,
        Impulse
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    /// <summary>A body of mass 1.</summary>
    public class Rigidbody2D : Component
    {
        private Vector2 force;

        public Vector2 velocity;
        public float gravityScale = 1f;

        public Vector2 position
        {
            get => transform.position;
            set => transform.position = value;
        }

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            if (mode == ForceMode2D.Impulse)
                velocity += force;
            else
                this.force += force;
        }

        internal void Step(float dt)
        {
            velocity += (Physics2D.gravity * gravityScale + force) * dt;
            force = Vector2.zero;
            position += velocity * dt;
        }
    }

    public abstract class Collider2D : Component
    {
        public bool isTrigger;

        internal abstract Vector2 Min { get; }
        internal abstract Vector2 Max { get; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        public Vector2 offset;

        /// <summary>
        /// The box ignores the transform's rotation and scale, which Unity applies to a
        /// BoxCollider2D.
        /// </summary>
        internal override Vector2 Min => (Vector2)transform.position + offset - size * 0.5f;
        internal override Vector2 Max => (Vector2)transform.position + offset + size * 0.5f;
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0f, -9.81f);

        private static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        internal static void Reset() => touching.Clear();

        /// <summary>The nearest box on the layers that the ray meets within the distance.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            RaycastHit2D nearest = default;
            float nearestEnter = float.MaxValue;
            Vector2 dir = direction.normalized;
            foreach (Collider2D box in Object.FindObjectsOfType<Collider2D>())
            {
                if (!OnLayers(box, layerMask))
                    continue;
                float enter = 0f, exit = distance;
                if (!Slab(origin.x, dir.x, box.Min.x, box.Max.x, ref enter, ref exit) ||
                    !Slab(origin.y, dir.y, box.Min.y, box.Max.y, ref enter, ref exit))
                    continue;
                if (enter < nearestEnter)
                {
                    nearestEnter = enter;
                    nearest.collider = box;
                }
            }
            return nearest;
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask)
        {
            List<Collider2D> hits = new List<Collider2D>();
            foreach (Collider2D box in Object.FindObjectsOfType<Collider2D>())
            {
                Vector2 closest = new Vector2(Mathf.Clamp(point.x, box.Min.x, box.Max.x), Mathf.Clamp(point.y, box.Min.y, box.Max.y));
                if (OnLayers(box, layerMask) && (closest - point).magnitude <= radius)
                    hits.Add(box);
            }
            return hits.ToArray();
        }

        internal static void Step(float dt)
        {
            Collider2D[] colliders = Object.FindObjectsOfType<Collider2D>();
            foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>())
            {
                body.Step(dt);
                foreach (Collider2D own in colliders)
                {
                    if (own.gameObject != body.gameObject || own.isTrigger)
                        continue;
                    foreach (Collider2D solid in colliders)
                    {
                        // A box on another body is treated as fixed, so only this body is moved;
                        // Unity pushes both bodies apart.
                        if (solid.gameObject != body.gameObject && !solid.isTrigger)
                            PushOut(body, own, solid);
                    }
                }
            }

            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    // Only trigger messages exist here; solid contacts send no OnCollisionEnter2D,
                    // OnCollisionStay2D or OnCollisionExit2D as Unity would.
                    if (a.gameObject != b.gameObject && (a.isTrigger || b.isTrigger) && (HasBody(a) || HasBody(b)) &&
                        Overlap(a, b, out _, out _))
                        now.Add((a, b));
                }
            }

            HashSet<(Collider2D, Collider2D)> before = touching;
            touching = now;
            foreach ((Collider2D a, Collider2D b) in before)
            {
                if (!now.Contains((a, b)))
                    Notify(a, b, "OnTriggerExit2D");
            }
            foreach ((Collider2D a, Collider2D b) in now)
                Notify(a, b, before.Contains((a, b)) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
        }

        private static void Notify(Collider2D a, Collider2D b, string message)
        {
            Engine.SendToObject(a.gameObject, message, b);
            Engine.SendToObject(b.gameObject, message, a);
        }

        private static bool HasBody(Collider2D box) => box.GetComponent<Rigidbody2D>() != null;

        private static bool OnLayers(Collider2D box, int layerMask) => (layerMask & (1 << box.gameObject.layer)) != 0;

        private static bool Overlap(Collider2D a, Collider2D b, out float x, out float y)
        {
            x = Math.Min(a.Max.x, b.Max.x) - Math.Max(a.Min.x, b.Min.x);
            y = Math.Min(a.Max.y, b.Max.y) - Math.Max(a.Min.y, b.Min.y);
            return x > 0f && y > 0f;
        }

        /// <summary>Moves the body out along the shallower axis and stops its motion into the box.</summary>
        private static void PushOut(Rigidbody2D body, Collider2D own, Collider2D solid)
        {
            if (!Overlap(own, solid, out float x, out float y))
                return;
            Vector2 away = own.Min + own.Max - solid.Min - solid.Max;
            if (x < y)
            {
                float side = Mathf.Sign(away.x);
                body.position += new Vector2(side * x, 0f);
                // Only motion into the box is stopped, and sliding along it keeps its full speed,
                // with none of the friction that Unity's default contact applies.
                if (body.velocity.x * side < 0f)
                    body.velocity.x = 0f;
            }
            else
            {
                float side = Mathf.Sign(away.y);
                body.position += new Vector2(0f, side * y);
                if (body.velocity.y * side < 0f)
                    body.velocity.y = 0f;
            }
        }

        private static bool Slab(float start, float dir, float min, float max, ref float enter, ref float exit)
        {
            if (dir == 0f)
                return start >= min && start <= max;
            float t1 = (min - start) / dir, t2 = (max - start) / dir;
            enter = Math.Max(enter, Math.Min(t1, t2));
            exit = Math.Min(exit, Math.Max(t1, t2));
            return enter <= exit;
        }
    }
}
