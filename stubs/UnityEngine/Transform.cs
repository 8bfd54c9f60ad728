// Stand-in for the Unity engine (not Unity itself): Transform and RectTransform, and GoKit's
// positionTo tween. Positions are plain offsets: position = parent's position + localPosition
// (rotation and scale are kept, not applied). A child looked up by name or index that is not
// there is added blank.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentT;

        internal void Bind(GameObject go) { owner = go; }

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return parentT; }
            set { SetParent(value, true); }
        }

        public Transform root
        {
            get { Transform x = this; while (x.parentT != null) x = x.parentT; return x; }
        }

        public int childCount { get { return children.Count; } }

        public Vector3 position
        {
            get { return parentT == null ? localPosition : parentT.position + localPosition; }
            set { localPosition = parentT == null ? value : value - parentT.position; }
        }

        public Quaternion rotation
        {
            get { return parentT == null ? localRotation : parentT.rotation * localRotation; }
            set { localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

        public Vector3 lossyScale
        {
            get
            {
                Vector3 s = localScale;
                for (Transform x = parentT; x != null; x = x.parentT) s = Vector3.Scale(s, x.localScale);
                return s;
            }
        }


        public void SetParent(Transform p) { SetParent(p, true); }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == parentT) return;
            Vector3 world = position;
            bool wasActive = owner.activeInHierarchy;
            if (parentT != null) parentT.children.Remove(this);
            else Engine.RemoveRoot(owner);
            parentT = p;
            if (p != null) p.children.Add(this);
            else Engine.AddRoot(owner);
            if (worldPositionStays) position = world;
            bool isActive = owner.activeInHierarchy;
            if (wasActive != isActive) Engine.ActiveChanged(owner, isActive);
        }

        internal void SetParentRaw(Transform p)
        {
            parentT = p;
            p.children.Add(this);
        }

        internal Transform AddBlank(string childName)
        {
            var go = new GameObject(childName, false);
            go.transform.parentT = this;
            children.Add(go.transform);
            if (go.activeInHierarchy) Engine.ActiveChanged(go, true);
            return go.transform;
        }

        public Transform GetChild(int index)
        {
            while (index >= children.Count && index >= 0 && !owner.destroyed) AddBlank("GameObject");
            return children[index];
        }

        public Transform Find(string path)
        {
            Transform x = this;
            foreach (string part in path.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in x.children)
                    if (c.owner.name == part) { next = c; break; }
                x = next ?? x.AddBlank(part);
            }
            return x;
        }

        internal static bool MatchesPath(Transform t, string path)
        {
            bool rooted = path.StartsWith("/");
            string[] parts = path.Trim('/').Split('/');
            Transform x = t;
            for (int i = parts.Length - 1; i >= 0; i--)
            {
                if (x == null || x.owner.name != parts[i]) return false;
                x = x.parentT;
            }
            return !rooted || x == null;
        }

        public int GetSiblingIndex()
        {
            return parentT == null ? Engine.RootIndex(owner) : parentT.children.IndexOf(this);
        }

        void SetSiblingIndex(int index)
        {
            // Root objects keep their order here, while Unity reorders roots in the scene too.
            if (parentT == null) return;
            parentT.children.Remove(this);
            parentT.children.Insert(System.Math.Max(0, System.Math.Min(index, parentT.children.Count)), this);
        }

        public void SetAsFirstSibling() { SetSiblingIndex(0); }
        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }

        /// <summary>
        /// Adds straight to localPosition, whereas Unity's default Space.Self moves along the
        /// object's own rotated axes.
        /// </summary>
        public void Translate(Vector3 v) { localPosition += v; }
        public void Translate(float x, float y, float z) { localPosition += new Vector3(x, y, z); }

        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

        internal IEnumerable<GameObject> Walk(bool includeInactive)
        {
            if (!includeInactive && !owner.activeInHierarchy) yield break;
            yield return owner;
            foreach (Transform c in children.ToArray())
                foreach (GameObject g in c.Walk(includeInactive)) yield return g;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);

        public Vector2 anchoredPosition
        {
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        /// <summary>
        /// Always centred as if the pivot were (0.5, 0.5); Unity shifts the rect by the pivot.
        /// </summary>
        public Rect rect { get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); } }
    }

    /// <summary>GoKit's tween of a transform (asset code the scripts call), as the engine runs it:
    /// the transform moves to the position over duration seconds of game time.</summary>
    public static class GoKitTweenExtensions
    {
        public static void positionTo(this Transform self, float duration, Vector3 endValue)
        {
            Engine.AddTween(self, endValue, duration);
        }
    }
}
