// Stand-in for the Unity engine (not Unity itself): 2D colliders and point queries. A collider
// covers its object's rectangle (RectTransform size, or its own size, times the scale) around the
// object's position; a point query hits the active, enabled colliders that contain the point,
// the nearest centre first and, among equals, the one drawn last (the topmost).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        public Rigidbody2D attachedRigidbody { get { return owner.GetComponent<Rigidbody2D>(); } }

        internal virtual Vector2 Size
        {
            get { return owner.transform is RectTransform rt ? rt.sizeDelta : Vector2.one; }
        }

        public Bounds bounds
        {
            get
            {
                Vector3 s = Vector3.Scale(Size, transform.lossyScale);
                s.x = System.Math.Abs(s.x); s.y = System.Math.Abs(s.y); s.z = 1f;
                Vector3 c = transform.position + new Vector3(offset.x, offset.y, 0);
                c.z = 0;
                return new Bounds(c, s);
            }
        }

        public bool OverlapPoint(Vector2 point)
        {
            Bounds b = bounds;
            return point.x >= b.min.x && point.x <= b.max.x && point.y >= b.min.y && point.y <= b.max.y;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.zero;
        internal override Vector2 Size { get { return size == Vector2.zero ? base.Size : size; } }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius;
        internal override Vector2 Size { get { return radius > 0 ? new Vector2(2 * radius, 2 * radius) : base.Size; } }
    }

    public class PolygonCollider2D : Collider2D { }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
        public float distance;
        public Transform transform { get { return collider == null ? null : collider.transform; } }
        public Rigidbody2D rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    public static class Physics2D
    {
        public static bool queriesHitTriggers = true;

        static List<Collider2D> Hits(Vector2 point)
        {
            var hits = new List<(Collider2D c, float d, int order)>();
            int order = 0;
            foreach (GameObject go in Engine.AllObjects(false))
                foreach (Component c in go.components)
                    if (c is Collider2D col && col.enabled && col.OverlapPoint(point))
                        hits.Add((col, Vector2.Distance(col.bounds.center, point), order++));
            hits.Sort((a, b) => a.d != b.d ? a.d.CompareTo(b.d) : b.order.CompareTo(a.order));
            return hits.ConvertAll(h => h.c);
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            List<Collider2D> hits = Hits(origin);
            return hits.Count == 0 ? new RaycastHit2D() : new RaycastHit2D { collider = hits[0], point = origin };
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance) { return Raycast(origin, direction); }
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask) { return Raycast(origin, direction); }

        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction)
        {
            return Hits(origin).ConvertAll(c => new RaycastHit2D { collider = c, point = origin }).ToArray();
        }

        public static Collider2D OverlapPoint(Vector2 point)
        {
            List<Collider2D> hits = Hits(point);
            return hits.Count == 0 ? null : hits[0];
        }

        public static Collider2D[] OverlapPointAll(Vector2 point) { return Hits(point).ToArray(); }
    }
}
