// Stand-in for the Unity engine (not Unity itself): 2D colliders and point queries. A collider
// covers its object's rectangle (RectTransform size, or its own size, times the scale) around the
// object's position; a point query hits the active, enabled colliders that contain the point,
// the nearest centre first and, among equals, the one drawn last (the topmost).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public Vector2 offset;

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


    public class PolygonCollider2D : Collider2D { }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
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
            return new RaycastHit2D { collider = hits.Count == 0 ? null : hits[0] };
        }
    }
}
