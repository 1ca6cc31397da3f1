// Stand-in for UnityEngine.Transform and RectTransform (Unity engine): a parent, children and
// local values; world position and angles are the parent's plus the local ones (no rotation or
// scale of space).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity, angles are never wrapped into 0 to 360: a parent at 350 with a local 20 gives
    /// eulerAngles of 370, and a world value set stays exactly as given.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;

        public Vector3 localPosition;
        public Vector3 localEulerAngles;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value, true); }
        }

        public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
        public int childCount { get { return children.Count; } }

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public Vector3 eulerAngles
        {
            get { return parentTransform == null ? localEulerAngles : parentTransform.eulerAngles + localEulerAngles; }
            set { localEulerAngles = parentTransform == null ? value : value - parentTransform.eulerAngles; }
        }

        public void SetParent(Transform newParent)
        {
            SetParent(newParent, true);
        }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            if (newParent == parentTransform) return;
            Vector3 world = position;
            Vector3 worldAngles = eulerAngles;
            bool wasActive = go.activeInHierarchy;
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = newParent;
            if (newParent != null) newParent.children.Add(this);
            if (worldPositionStays)
            {
                position = world;
                eulerAngles = worldAngles;
            }
            UnityHost.ActiveChanged(go, wasActive);
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public Transform Find(string path)
        {
            Transform current = this;
            foreach (var part in path.Split('/'))
            {
                Transform next = null;
                foreach (var child in current.children)
                {
                    if (child.go.name == part)
                    {
                        next = child;
                        break;
                    }
                }
                if (next == null) return null;
                current = next;
            }
            return current;
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToArray().GetEnumerator();
        }

        internal void CopyFrom(Transform other)
        {
            localPosition = other.localPosition;
            localEulerAngles = other.localEulerAngles;
            localScale = other.localScale;
            parentTransform = other.parentTransform;
            if (parentTransform != null) parentTransform.children[parentTransform.children.IndexOf(other)] = this;
            children.AddRange(other.children);
            foreach (var child in children) child.parentTransform = this;
        }
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }
}
