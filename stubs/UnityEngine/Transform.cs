// Stand-in for Unity's Transform and RectTransform: local and world position, rotation and scale in a hierarchy.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent => _parent;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        /// <summary>
        /// Only a direct child with exactly this name is found; Unity's Find also follows "a/b"
        /// paths down the hierarchy.
        /// </summary>
        public Transform Find(string n) => children.Find(c => c.name == n);

        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            bool was = go.activeInHierarchy;
            Vector3 pos = position, s = lossyScale;
            Quaternion rot = rotation;
            _parent?.children.Remove(this);
            _parent = p;
            p?.children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                Vector3 ps = p is null ? Vector3.one : p.lossyScale;
                localScale = new Vector3(s.x / ps.x, s.y / ps.y, s.z / ps.z);
            }
            Engine.Activity(go, was);
        }

        public Vector3 position
        {
            get => _parent is null ? localPosition : _parent.TransformPoint(localPosition);
            set => localPosition = _parent is null ? value : _parent.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => _parent is null ? localRotation : _parent.rotation * localRotation;
            set => localRotation = _parent is null ? value : Inv(_parent.rotation) * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;
        public Vector3 up => rotation * Vector3.up;
        internal Vector3 lossyScale => _parent is null ? localScale : Mul(_parent.lossyScale, localScale);

        public void Translate(Vector3 translation) => position += rotation * translation;
        public void Rotate(Vector3 eulers) => Rotate(eulers.x, eulers.y, eulers.z);
        /// <summary>
        /// relativeTo is ignored, so the turn is always about local axes, unlike Unity, where
        /// Space.World turns about world axes.
        /// </summary>
        public void Rotate(float x, float y, float z, Space relativeTo = Space.Self) => localRotation = localRotation * Quaternion.Euler(x, y, z);
        public void Rotate(Vector3 axis, float angle) => localRotation = localRotation * AngleAxis(angle, axis);

        internal Vector3 TransformPoint(Vector3 p)
        {
            Vector3 q = localPosition + localRotation * Mul(localScale, p);
            return _parent is null ? q : _parent.TransformPoint(q);
        }
        internal Vector3 InverseTransformPoint(Vector3 w)
        {
            Vector3 q = Inv(localRotation) * ((_parent is null ? w : _parent.InverseTransformPoint(w)) - localPosition);
            return new Vector3(q.x / localScale.x, q.y / localScale.y, q.z / localScale.z);
        }

        // Takes the place of the Transform it replaces (a RectTransform added to a plain object).
        internal void Take(Transform old)
        {
            localPosition = old.localPosition;
            localRotation = old.localRotation;
            localScale = old.localScale;
            _parent = old._parent;
            if (_parent is object) _parent.children[_parent.children.IndexOf(old)] = this;
            children.AddRange(old.children);
            foreach (Transform c in children) c._parent = this;
            old.dead = true;
        }

        internal static Vector3 Mul(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        internal static Quaternion Inv(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);
        internal static Quaternion AngleAxis(float degrees, Vector3 axis)
        {
            axis = axis.normalized;
            double h = degrees * Math.PI / 360.0;
            float s = (float)Math.Sin(h);
            return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(h));
        }
    }

    // No layout: localPosition stands in for the anchored position.
    public class RectTransform : Transform
    {
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f), anchorMax = new Vector2(0.5f, 0.5f);
        public Vector2 pivot = new Vector2(0.5f, 0.5f), sizeDelta = new Vector2(100f, 100f);
        public Vector2 offsetMin
        {
            get => new Vector2(localPosition.x - sizeDelta.x * pivot.x, localPosition.y - sizeDelta.y * pivot.y);
            set
            {
                Vector2 o = offsetMin;
                float dx = value.x - o.x, dy = value.y - o.y;
                sizeDelta = new Vector2(sizeDelta.x - dx, sizeDelta.y - dy);
                localPosition = new Vector3(localPosition.x + dx * (1f - pivot.x), localPosition.y + dy * (1f - pivot.y), localPosition.z);
            }
        }
    }
}
