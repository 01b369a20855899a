// Stand-in for UnityEngine.Object: the base of every engine object, with Unity's rule that a
// destroyed object equals null, and Destroy, Instantiate (a deep copy), Find and DontDestroyOnLoad.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        internal bool _destroyed;
        private string _name = string.Empty;

        public virtual string name { get => _name; set => _name = value; }

        public int GetInstanceID() => RuntimeHelpers.GetHashCode(this);

        private static bool IsNull(Object inObject) => ReferenceEquals(inObject, null) || inObject._destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = IsNull(a), bNull = IsNull(b);
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object inObject) => !IsNull(inObject);

        public override bool Equals(object other) => other is Object o ? this == o : other == null && IsNull(this);

        public override int GetHashCode() => GetInstanceID();

        public override string ToString() => name + " (" + GetType().Name + ")";

        /// <summary> Destroys the object at the end of the frame. </summary>
        public static void Destroy(Object inObject, float inDelay = 0.0f) => EngineLoop.Destroy(inObject);

        /// <summary>
        /// The delay is ignored here, as it is in Destroy above. Unity destroys the object only
        /// after inDelay seconds.
        /// </summary>
        public static void DestroyObject(Object inObject, float inDelay = 0.0f) => EngineLoop.Destroy(inObject);

        public static void DontDestroyOnLoad(Object inTarget)
        {
            var go = inTarget as GameObject ?? (inTarget as Component)?.gameObject;
            // When the target sits under a parent, this stub marks the root of its tree. Unity
            // applies DontDestroyOnLoad only to root objects and only logs a warning for a child.
            if (go != null)
                go.transform.root.gameObject._dontDestroy = true;
        }

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));

        public static Object FindObjectOfType(Type inType) => EngineLoop.LiveComponents(inType).FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object => EngineLoop.LiveComponents(typeof(T)).Cast<T>().ToArray();

        public static T Instantiate<T>(T inOriginal) where T : Object => (T)Instantiate((Object)inOriginal, null);

        public static T Instantiate<T>(T inOriginal, Transform inParent) where T : Object => (T)Instantiate((Object)inOriginal, inParent);

        public static Object Instantiate(Object inOriginal) => Instantiate(inOriginal, null);

        /// <summary>
        /// Copies the object tree: serialized fields are copied and references inside the tree
        /// point at the copies; the copy then wakes as a new scene object.
        /// </summary>
        public static Object Instantiate(Object inOriginal, Transform inParent)
        {
            if (inOriginal == null)
                throw new ArgumentException("The Object you want to instantiate is null.");

            // Anything that is neither a GameObject nor a Component fails this cast with
            // InvalidCastException in this stub. Unity can instantiate other Object types too.
            var source = inOriginal as GameObject ?? ((Component)inOriginal).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var copy = CopyTree(source, map);
            copy._isAsset = true;
            copy.name = source.name + "(Clone)";

            foreach (var pair in map.ToArray())
            {
                if (pair.Key is Component from && !(from is Transform))
                    CopyFields(from, pair.Value, from.GetType(), map);
            }

            copy.transform.SetParent(inParent, false);
            copy._isAsset = false;
            EngineLoop.HierarchyChanged(copy, false);

            return (Object)map[inOriginal];
        }

        private static GameObject CopyTree(GameObject inSource, Dictionary<object, object> inMap)
        {
            var copy = new GameObject(inSource.name) { _isAsset = true, layer = inSource.layer, tag = inSource.tag };
            copy._activeSelf = inSource.activeSelf;
            inMap[inSource] = copy;
            inMap[inSource.transform] = copy.transform;
            copy.transform.localPosition = inSource.transform.localPosition;
            copy.transform.localRotation = inSource.transform.localRotation;
            copy.transform.localScale = inSource.transform.localScale;

            foreach (var component in inSource._components)
            {
                if (component is Transform)
                    continue;
                inMap[component] = copy.AddComponent(component.GetType());
                if (component is Behaviour behaviour)
                    ((Behaviour)inMap[component])._enabled = behaviour._enabled;
            }

            foreach (Transform child in inSource.transform)
            {
                var childCopy = CopyTree(child.gameObject, inMap);
                childCopy._isAsset = false;
                childCopy.transform.SetParent(copy.transform, false);
            }

            return copy;
        }

        private static void CopyFields(object inFrom, object inTo, Type inType, Dictionary<object, object> inMap)
        {
            bool isStandIn = inType.Assembly == typeof(Object).Assembly;
            for (var type = inType; type != null && type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component) && type != typeof(object); type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool serialized = (field.IsPublic || field.IsDefined(typeof(SerializeField))) && !field.IsDefined(typeof(NonSerializedAttribute));
                    if ((serialized || isStandIn) && !typeof(Delegate).IsAssignableFrom(field.FieldType))
                        field.SetValue(inTo, CopyValue(field.GetValue(inFrom), inMap));
                }
            }
        }

        private static object CopyValue(object inValue, Dictionary<object, object> inMap)
        {
            if (inValue == null || inValue is string || inValue.GetType().IsPrimitive || inValue.GetType().IsEnum)
                return inValue;
            if (inValue is Object unityObject)
                return inMap.TryGetValue(unityObject, out var mapped) ? mapped : inValue;
            if (inValue is Array array)
            {
                var copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                    copy.SetValue(CopyValue(array.GetValue(i), inMap), i);
                return copy;
            }
            if (inValue is IList list && inValue.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(inValue.GetType());
                foreach (var item in list)
                    copy.Add(CopyValue(item, inMap));
                return copy;
            }
            if (inValue.GetType().IsDefined(typeof(SerializableAttribute)) && !inValue.GetType().IsValueType && !(inValue is IEnumerable))
            {
                var copy = RuntimeHelpers.GetUninitializedObject(inValue.GetType());
                for (var type = inValue.GetType(); type != null && type != typeof(object); type = type.BaseType)
                {
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        field.SetValue(copy, CopyValue(field.GetValue(inValue), inMap));
                }
                return copy;
            }
            return inValue;
        }
    }
}
