// Stand-in for the Unity engine: every object's transform is a RectTransform. Positions add up along
// the parents; there is no scale or rotation in them and no layout.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation;

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public void SetParent(Transform newParent)
        {
            bool was = gameObject.activeInHierarchy;
            if (parent != null) parent.children.Remove(this);
            parent = newParent;
            if (parent != null) parent.children.Add(this);
            Engine.ActiveChanged(gameObject, was);
        }

        public Transform FindChild(string childName) { return children.FirstOrDefault(c => c.name == childName); }

        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta, offsetMin, offsetMax, anchorMin, anchorMax, pivot;

        /// <summary>
        /// The anchors are taken to sit on the pivot, so this is the local position in x and y.
        /// </summary>
        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
    }
}
