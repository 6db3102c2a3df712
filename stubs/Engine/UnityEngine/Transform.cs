// Stand-in for UnityEngine's Transform (the Unity engine is not here): parent/children in
// sibling order and local/world position, rotation and scale.
using System.Collections;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity's Transform, this stub has no forward, right or up, no Rotate, Translate or
    /// LookAt, and no GetSiblingIndex, SetAsFirstSibling, TransformDirection or DetachChildren.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> m_Children = new List<Transform>();
        private Transform m_Parent;
        private Vector3 m_LocalPosition = Vector3.zero;
        private Vector3 m_LocalEuler = Vector3.zero;
        private Vector3 m_LocalScale = Vector3.one;

        internal Transform()
        {
        }

        public Transform parent
        {
            get { return m_Parent; }
            set { SetParent(value, true); }
        }

        public Transform root
        {
            get { return m_Parent == null ? this : m_Parent.root; }
        }

        public int childCount { get { return m_Children.Count; } }

        public Transform GetChild(int index)
        {
            return m_Children[index];
        }

        public IEnumerator GetEnumerator()
        {
            return m_Children.ToArray().GetEnumerator();
        }

        public void SetParent(Transform p)
        {
            SetParent(p, true);
        }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == this)
            {
                Debug.LogError("A transform cannot be its own parent.");
                return;
            }
            if (p == m_Parent)
            {
                return;
            }
            Vector3 worldPos = position;
            Vector3 worldEuler = eulerAngles;
            Vector3 worldScale = lossyScale;
            bool wasActive = gameObject.activeInHierarchy;
            SetParentRaw(p);
            if (worldPositionStays)
            {
                position = worldPos;
                eulerAngles = worldEuler;
                Vector3 ps = m_Parent != null ? m_Parent.lossyScale : Vector3.one;
                m_LocalScale = new Vector3(Div(worldScale.x, ps.x), Div(worldScale.y, ps.y), Div(worldScale.z, ps.z));
            }
            if (wasActive != gameObject.activeInHierarchy)
            {
                Scene.OnHierarchyActiveChanged(gameObject, !wasActive);
            }
        }

        private static float Div(float a, float b)
        {
            return b == 0f ? a : a / b;
        }

        // Re-links without messages or transform changes.
        internal void SetParentRaw(Transform p)
        {
            if (m_Parent != null)
            {
                m_Parent.m_Children.Remove(this);
            }
            m_Parent = p;
            if (p != null)
            {
                p.m_Children.Add(this);
            }
        }

        // A direct child by name, or a path of names "a/b/c".
        public Transform Find(string n)
        {
            Transform current = this;
            foreach (string part in n.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in current.m_Children)
                {
                    if (child.name == part)
                    {
                        next = child;
                        break;
                    }
                }
                if (next == null)
                {
                    return null;
                }
                current = next;
            }
            return current;
        }

        /// <summary>
        /// A root transform is left where it is here, while Unity reorders it among the scene's
        /// root objects.
        /// </summary>
        public void SetSiblingIndex(int index)
        {
            if (m_Parent == null)
            {
                return;
            }
            List<Transform> list = m_Parent.m_Children;
            list.Remove(this);
            list.Insert(Mathf.Clamp(index, 0, list.Count), this);
        }

        public void SetAsLastSibling()
        {
            SetSiblingIndex(int.MaxValue);
        }

        public Vector3 localPosition
        {
            get { return m_LocalPosition; }
            set { m_LocalPosition = value; }
        }

        public Vector3 localEulerAngles
        {
            // Angles come back as they were set, only wrapped into 0 to 360, whereas Unity stores
            // a rotation and derives the angles from it, so Unity can read the same rotation back
            // as a different triple.
            get { return Normalize(m_LocalEuler); }
            set { m_LocalEuler = value; }
        }

        public Quaternion localRotation
        {
            get { return Quaternion.Euler(m_LocalEuler); }
            set { m_LocalEuler = value.eulerAngles; }
        }

        public Vector3 localScale
        {
            get { return m_LocalScale; }
            set { m_LocalScale = value; }
        }

        public Vector3 lossyScale
        {
            get { return m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale); }
        }

        public Quaternion rotation
        {
            get { return m_Parent == null ? localRotation : m_Parent.rotation * localRotation; }
            set { localRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return HasRotatedAncestor() ? rotation.eulerAngles : localEulerAngles; }
            set
            {
                if (HasRotatedAncestor())
                {
                    rotation = Quaternion.Euler(value);
                }
                else
                {
                    m_LocalEuler = value;
                }
            }
        }

        public Vector3 position
        {
            get { return m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
            set { m_LocalPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
        }

        public Vector3 TransformPoint(Vector3 local)
        {
            return position + rotation * Vector3.Scale(lossyScale, local);
        }

        public Vector3 InverseTransformPoint(Vector3 world)
        {
            Vector3 v = Quaternion.Inverse(rotation) * (world - position);
            Vector3 s = lossyScale;
            return new Vector3(Div(v.x, s.x), Div(v.y, s.y), Div(v.z, s.z));
        }

        private bool HasRotatedAncestor()
        {
            for (Transform t = m_Parent; t != null; t = t.m_Parent)
            {
                if (t.m_LocalEuler != Vector3.zero)
                {
                    return true;
                }
            }
            return false;
        }

        private static Vector3 Normalize(Vector3 e)
        {
            return new Vector3(Wrap(e.x), Wrap(e.y), Wrap(e.z));
        }

        private static float Wrap(float deg)
        {
            deg %= 360f;
            return deg < 0f ? deg + 360f : deg;
        }

        // Copies the local values of another transform (used when cloning).
        internal virtual void CopyLocalFrom(Transform other)
        {
            m_LocalPosition = other.m_LocalPosition;
            m_LocalEuler = other.m_LocalEuler;
            m_LocalScale = other.m_LocalScale;
        }
    }
}
