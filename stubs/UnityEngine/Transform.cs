// Stand-in for UnityEngine.Transform (Unity engine, not rebuilt): the object hierarchy with local
// and world positions (rotation is kept as angles and not applied to positions).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Parent and child lists are kept in step by SetParentOnly, and world position and lossy scale
    /// are folded up the parent chain.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Vector3 localEulerAngles { get; set; }

        public Transform parent
        {
            get { return parentTransform; }
            // localPosition stays as it is, so the world position moves with the new parent, while
            // Unity's parent setter keeps the world position.
            set { Engine.ChangeActive(gameObject, () => SetParentOnly(value)); }
        }

        internal void SetParentOnly(Transform value)
        {
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = value;
            if (value != null) value.children.Add(this);
        }

        public Vector3 lossyScale
        {
            get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
        }

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + Vector3.Scale(parentTransform.lossyScale, localPosition); }
            set
            {
                if (parentTransform == null)
                {
                    localPosition = value;
                    return;
                }
                Vector3 scale = parentTransform.lossyScale;
                Vector3 offset = value - parentTransform.position;
                localPosition = new Vector3(Divide(offset.x, scale.x), Divide(offset.y, scale.y), Divide(offset.z, scale.z));
            }
        }

        static float Divide(float a, float b)
        {
            return b == 0 ? 0 : a / b;
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public int GetChildCount()
        {
            return children.Count;
        }

        /// <summary>The descendant at that name or path of names ("Child/Grandchild"), or null.</summary>
        public Transform Find(string path)
        {
            Transform current = this;
            foreach (string part in path.Split('/'))
            {
                current = current.children.Find(child => child.name == part);
                if (current == null) return null;
            }
            return current;
        }

        public Transform FindChild(string name)
        {
            return Find(name);
        }

        public void DetachChildren()
        {
            foreach (Transform child in children.ToArray()) child.parent = null;
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            localEulerAngles += new Vector3(xAngle, yAngle, zAngle);
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToArray().GetEnumerator();
        }
    }
}
