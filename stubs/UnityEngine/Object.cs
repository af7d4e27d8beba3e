// Stand-in for UnityEngine.Object (Unity engine, not rebuilt): names, copies, destruction and the
// "destroyed objects are null" comparison that Unity scripts rely on.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>
    /// A destroyed flag makes an object equal null and convert to false through ==, Equals and
    /// bool. Destroy only queues into Engine.toDestroy, and Instantiate copies under Engine.loading
    /// so that the copies wake only after their fields are remapped.
    /// </summary>
    public class Object
    {
        string objectName = string.Empty;
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static implicit operator bool(Object obj)
        {
            return !ReferenceEquals(obj, null) && !obj.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a, bNull = !b;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other == null ? !this : other is Object obj && this == obj;
        }

        public override int GetHashCode()
        {
            return RuntimeHelpers.GetHashCode(this);
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        /// <summary>A deep copy of a GameObject tree (or of the tree holding a component); references
        /// inside the copied tree point at the copies.</summary>
        public static Object Instantiate(Object original)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject copy;
            Engine.loading++;
            try
            {
                copy = Engine.Copy(source, copies);
                foreach (KeyValuePair<Object, Object> pair in copies)
                {
                    if (pair.Key is Component && !(pair.Key is Transform))
                        Engine.CopyFields((Component)pair.Key, (Component)pair.Value, copies);
                }
            }
            finally
            {
                Engine.loading--;
            }
            copy.name = source.name + "(Clone)";
            if (Engine.loading == 0) Engine.Wake(copy);
            return copies[original];
        }

        public static void Destroy(Object obj)
        {
            if (obj) Engine.toDestroy.Add(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.keep = true;
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in Engine.objects.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                {
                    if (type.IsInstanceOfType(c) && c) return c;
                }
            }
            return null;
        }
    }
}
