// Stand-in for UnityEngine's Transform and RectTransform: hierarchy and simple 2D placement (engine stand-in; not Unity's code).
// World position = parent position + localPosition scaled by the parent's lossy scale (parent rotation is ignored).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space
    {
        World = 0,
        Self = 1,
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform m_Parent;
        internal List<Transform> m_Children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent
        {
            get { return m_Parent; }
            set { SetParent(value, true); }
        }

        public Transform root => m_Parent == null ? this : m_Parent.root;
        public int childCount => m_Children.Count;

        public Vector3 position
        {
            get { return m_Parent == null ? localPosition : m_Parent.position + Vector3.Scale(localPosition, m_Parent.lossyScale); }
            set { localPosition = m_Parent == null ? value : Divide(value - m_Parent.position, m_Parent.lossyScale); }
        }

        public Vector3 lossyScale => m_Parent == null ? localScale : Vector3.Scale(m_Parent.lossyScale, localScale);

        public Quaternion rotation
        {
            get { return m_Parent == null ? localRotation : m_Parent.rotation * localRotation; }
            set { localRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 localEulerAngles
        {
            get { return localRotation.eulerAngles; }
            set { localRotation = Quaternion.Euler(value); }
        }

        // The x axis in world space; setting it turns the object in the 2D plane.
        public Vector3 right
        {
            get { return rotation * Vector3.right; }
            set { rotation = Quaternion.Euler(0f, 0f, Mathf.Atan2(value.y, value.x) * Mathf.Rad2Deg); }
        }

        static Vector3 Divide(Vector3 v, Vector3 s)
        {
            return new Vector3(s.x != 0f ? v.x / s.x : 0f, s.y != 0f ? v.y / s.y : 0f, s.z != 0f ? v.z / s.z : 0f);
        }

        public void SetParent(Transform p)
        {
            SetParent(p, true);
        }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 world = position;
            Quaternion worldRotation = rotation;
            bool wasActive = m_GameObject.activeInHierarchy;
            m_Parent?.m_Children.Remove(this);
            m_Parent = p;
            p?.m_Children.Add(this);
            // Only position and rotation are restored here; in Unity, worldPositionStays also
            // adjusts localScale so the world scale stays the same, which this stub does not do.
            if (worldPositionStays)
            {
                position = world;
                rotation = worldRotation;
            }
            if (wasActive != m_GameObject.activeInHierarchy)
            {
                Engine.ActiveChanged(m_GameObject, !wasActive);
            }
        }

        public Transform GetChild(int index)
        {
            return m_Children[index];
        }

        // A direct child by name, or a path of names ("a/b").
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                t = t.m_Children.Find(c => c.m_GameObject.name == part);
                if (t == null)
                {
                    return null;
                }
            }
            return t;
        }

        List<Transform> Siblings => m_Parent?.m_Children;

        public int GetSiblingIndex()
        {
            // A transform with no parent always reports 0 here, and SetSiblingIndex does nothing
            // on it; in Unity, root objects have their own order in the scene.
            return Siblings?.IndexOf(this) ?? 0;
        }

        public void SetSiblingIndex(int index)
        {
            List<Transform> s = Siblings;
            if (s == null)
            {
                return;
            }
            s.Remove(this);
            s.Insert(Mathf.Clamp(index, 0, s.Count), this);
        }

        public void SetAsFirstSibling()
        {
            SetSiblingIndex(0);
        }

        public void SetAsLastSibling()
        {
            SetSiblingIndex(int.MaxValue);
        }

        public void Translate(Vector3 translation)
        {
            Translate(translation, Space.Self);
        }

        public void Translate(Vector3 translation, Space relativeTo)
        {
            position += relativeTo == Space.Self ? rotation * translation : translation;
        }

        public void Rotate(Vector3 eulers)
        {
            Rotate(eulers, Space.Self);
        }

        public void Rotate(Vector3 eulers, Space relativeTo)
        {
            if (relativeTo == Space.Self)
            {
                localRotation = localRotation * Quaternion.Euler(eulers);
            }
            else
            {
                rotation = Quaternion.Euler(eulers) * rotation;
            }
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            // Only position and scale are undone; Unity's InverseTransformPoint also removes the
            // transform's rotation.
            return Divide(p - position, lossyScale);
        }

        public IEnumerator GetEnumerator()
        {
            return new List<Transform>(m_Children).GetEnumerator();
        }
    }

    // Every GameObject of the stand-in carries a RectTransform; anchoredPosition is the local position.
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);

        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
    }
}
