// Stand-in for UnityEngine.GameObject: a named object holding components in a Transform hierarchy,
// active or not; prefabs are asset objects (never found, never sent messages).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Each object keeps its Transform as its first component and registers with the engine loop
    /// when made; added components go to the loop to be woken.
    /// </summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal bool _activeSelf = true;
        internal bool _isAsset;
        internal bool _dontDestroy;

        public int layer;
        /// <summary>
        /// Any string is accepted, unlike Unity, whose tag setter throws for a tag that is not
        /// defined.
        /// </summary>
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            _components.Add(new Transform { _gameObject = this });
            EngineLoop.Register(this);
        }

        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (var type in components)
                AddComponent(type);
        }

        public Transform transform => (Transform)_components[0];

        public GameObject gameObject => this;

        public bool activeSelf => _activeSelf;

        public bool activeInHierarchy => !_destroyed && !IsAsset && _activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        internal bool IsAsset => _isAsset || (transform.parent != null && transform.parent.gameObject.IsAsset);

        public void SetActive(bool value)
        {
            if (_activeSelf == value)
                return;
            bool wasActive = activeInHierarchy;
            _activeSelf = value;
            EngineLoop.HierarchyChanged(this, wasActive);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type inType)
        {
            var component = (Component)Activator.CreateInstance(inType, true);
            component._gameObject = this;
            _components.Add(component);
            EngineLoop.Added(component);
            return component;
        }

        public T GetComponent<T>() => _components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => _components.OfType<T>().ToArray();

        public Component GetComponent(Type inType) => _components.FirstOrDefault(inType.IsInstanceOfType);

        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

        public T[] GetComponentsInChildren<T>(bool inIncludeInactive = false)
        {
            var found = new List<T>();
            Collect(this, inIncludeInactive, found);
            return found.ToArray();
        }

        private static void Collect<T>(GameObject inObject, bool inIncludeInactive, List<T> outFound)
        {
            if (!inIncludeInactive && !inObject._activeSelf)
                return;
            outFound.AddRange(inObject._components.OfType<T>());
            foreach (Transform child in inObject.transform)
                Collect(child.gameObject, inIncludeInactive, outFound);
        }

        /// <summary> Calls the named method on every component of this object that has it. </summary>
        public void SendMessage(string inMethodName, object inValue = null)
        {
            if (IsAsset || _destroyed)
                return;
            // When no component has the method nothing happens, whereas Unity's default
            // RequireReceiver option logs an error.
            foreach (var component in _components.ToArray())
                EngineLoop.Send(component, inMethodName, inValue == null ? null : new[] { inValue }, false);
        }

        /// <summary> Finds an active scene object by name. </summary>
        public static GameObject Find(string inName) => EngineLoop.LiveObjects().FirstOrDefault(go => go.name == inName && go.activeInHierarchy);
    }
}
