// Stand-in for UnityEngine.Transform: position, rotation and scale in a parent/child hierarchy.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Stores each transform's local position, rotation and scale and composes them up the parent
    /// chain, so every world getter recurses to the root. SetParent moves the transform between the
    /// children lists, restores the old world pose when asked, and then reports the change and the
    /// old active state to the engine loop.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        private Transform _parent;
        private readonly List<Transform> _children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent { get => _parent; set => SetParent(value, true); }

        public Transform root => _parent == null ? this : _parent.root;

        public int childCount => _children.Count;

        public Transform GetChild(int inIndex) => _children[inIndex];

        public IEnumerator GetEnumerator() => _children.ToArray().GetEnumerator();

        public void SetParent(Transform inParent, bool inWorldPositionStays = true)
        {
            if (_parent == inParent)
                return;
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            bool wasActive = gameObject.activeInHierarchy;

            _parent?._children.Remove(this);
            _parent = inParent;
            _parent?._children.Add(this);

            if (inWorldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
            }
            EngineLoop.HierarchyChanged(gameObject, wasActive);
        }

        internal void Detach() => _parent?._children.Remove(this);

        public Vector3 position
        {
            get => _parent == null ? localPosition : _parent.TransformPoint(localPosition);
            set => localPosition = _parent == null ? value : _parent.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => _parent == null ? localRotation : _parent.rotation * localRotation;
            set => localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value;
        }

        public Vector3 lossyScale => _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale);

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }

        public void SetPositionAndRotation(Vector3 inPosition, Quaternion inRotation)
        {
            position = inPosition;
            rotation = inRotation;
        }

        public Vector3 TransformPoint(Vector3 inPoint)
        {
            Vector3 local = localPosition + localRotation * Vector3.Scale(localScale, inPoint);
            return _parent == null ? local : _parent.TransformPoint(local);
        }

        public Vector3 InverseTransformPoint(Vector3 inPoint)
        {
            Vector3 local = _parent == null ? inPoint : _parent.InverseTransformPoint(inPoint);
            Vector3 unrotated = Quaternion.Inverse(localRotation) * (local - localPosition);
            return new Vector3(unrotated.x / localScale.x, unrotated.y / localScale.y, unrotated.z / localScale.z);
        }
    }
}
