// Stand-in for the Unity engine (not Unity's code): plain 2D physics. Bodies move by their velocity (forces
// added since the last step first), colliders are axis-aligned boxes, overlaps raise the trigger and collision
// messages; no gravity, no collision response.
using System;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints2D { None = 0, FreezePositionX = 1, FreezePositionY = 2, FreezeRotation = 4, FreezePosition = 3, FreezeAll = 7 }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public float gravityScale { get; set; } = 1f;
        public bool isKinematic { get; set; }
        public RigidbodyConstraints2D constraints { get; set; }
        internal Vector2 force;
        /// <summary>As in Unity, the force acts at the next physics step (mass 1): a velocity set before then does not cancel it.</summary>
        public void AddForce(Vector2 force) { this.force = new Vector2(this.force.x + force.x, this.force.y + force.y); }
    }

    public class PhysicsMaterial2D : Object { }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public PhysicsMaterial2D sharedMaterial { get; set; }
        internal virtual Vector2 Size { get { return new Vector2(1, 1); } }
        internal virtual Vector2 Offset { get { return new Vector2(0, 0); } }

        internal Rigidbody2D Body { get { return GetComponentInParent<Rigidbody2D>(); } }

        /// <summary>World box: min corner and max corner.</summary>
        internal void Bounds(out Vector2 min, out Vector2 max)
        {
            Vector3 s = transform.lossyScale, p = transform.position;
            float cx = p.x + Offset.x * s.x, cy = p.y + Offset.y * s.y;
            float hx = Math.Abs(Size.x * s.x) / 2, hy = Math.Abs(Size.y * s.y) / 2;
            min = new Vector2(cx - hx, cy - hy);
            max = new Vector2(cx + hx, cy + hy);
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(1, 1);
        /// <summary>Host: the box's offset from the transform.</summary>
        public Vector2 offset { get; set; }
        internal override Vector2 Size { get { return size; } }
        internal override Vector2 Offset { get { return offset; } }
    }

    public class CircleCollider2D : Collider2D
    {
        /// <summary>Host: the circle's radius (its box is 2 radius wide).</summary>
        public float radius = 0.5f;
        internal override Vector2 Size { get { return new Vector2(radius * 2, radius * 2); } }
    }

    public class PolygonCollider2D : Collider2D { }

    public class Collision2D
    {
        internal Collision2D(Collider2D other) { collider = other; }
        /// <summary>Host: the other collider.</summary>
        public Collider2D collider { get; private set; }
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public struct RaycastHit2D
    {
        /// <summary>The collider hit, null when nothing was hit.</summary>
        public Collider2D collider;
        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    public static class LayerMask
    {
        public static int NameToLayer(string layerName)
        {
            for (int i = 0; i < Engine.layers.Length; i++) if (Engine.layers[i] == layerName) return i;
            return -1;
        }
    }

    public static class Physics2D
    {
        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask)
        {
            RaycastHit2D best = new RaycastHit2D();
            float bestT = float.MaxValue;
            foreach (Collider2D c in Engine.Colliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                Vector2 min, max;
                c.Bounds(out min, out max);
                float t;
                if (Segment(start, end, min, max, out t) && t < bestT) { bestT = t; best.collider = c; }
            }
            return best;
        }

        static bool Segment(Vector2 a, Vector2 b, Vector2 min, Vector2 max, out float hit)
        {
            float t0 = 0, t1 = 1;
            hit = 0;
            if (!Slab(a.x, b.x - a.x, min.x, max.x, ref t0, ref t1)) return false;
            if (!Slab(a.y, b.y - a.y, min.y, max.y, ref t0, ref t1)) return false;
            hit = t0;
            return true;
        }

        static bool Slab(float start, float dir, float min, float max, ref float t0, ref float t1)
        {
            if (Math.Abs(dir) < 1e-9f) return start >= min && start <= max;
            float ta = (min - start) / dir, tb = (max - start) / dir;
            if (ta > tb) { float x = ta; ta = tb; tb = x; }
            t0 = Math.Max(t0, ta);
            t1 = Math.Min(t1, tb);
            return t0 <= t1;
        }
    }
}
