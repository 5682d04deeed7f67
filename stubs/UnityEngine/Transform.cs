// Stand-in for UnityEngine's Transform and RectTransform: Unity cannot run here. A child keeps
// its local position and follows its parent; rotation and scale do not carry down the tree.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        private readonly List<Transform> _children = new List<Transform>();

        public Transform parent { get; private set; }
        public Vector3 localPosition;
        public Vector3 eulerAngles;
        public Vector3 localScale = Vector3.one;

        public override Transform transform => this;
        public Transform root => parent == null ? this : parent.root;
        public int childCount => _children.Count;

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Quaternion rotation => Quaternion.Euler(eulerAngles.x, eulerAngles.y, eulerAngles.z);

        public Transform GetChild(int index) => _children[index];

        public void SetParent(Transform newParent)
        {
            var worldPosition = position;
            parent?._children.Remove(this);
            parent = newParent;
            newParent?._children.Add(this);
            position = worldPosition;
            PlayerLoop.RefreshHierarchy(gameObject);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }
}
