// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour: parts of a GameObject; the
// engine loop sends them their messages (Awake, Start, Update, ...) by reflection.
using System;
using System.Collections;

namespace UnityEngine
{
    /// <summary>
    /// Name, tag, lookups and messages forward to the owning object; the flags record which of
    /// Awake, Start and OnEnable the engine loop has sent, so Awake and Start go out once and
    /// OnEnable once per enabling.
    /// </summary>
    public class Component : Object
    {
        internal GameObject _gameObject;
        internal bool _awoken;
        internal bool _started;
        internal bool _onEnabled;

        public GameObject gameObject => _gameObject;

        public Transform transform => _gameObject.transform;

        public override string name { get => _gameObject.name; set => _gameObject.name = value; }

        public string tag { get => _gameObject.tag; set => _gameObject.tag = value; }

        public T GetComponent<T>() => _gameObject.GetComponent<T>();

        public T[] GetComponents<T>() => _gameObject.GetComponents<T>();

        public Component GetComponent(Type inType) => _gameObject.GetComponent(inType);

        public T GetComponentInChildren<T>() => _gameObject.GetComponentInChildren<T>();

        public T[] GetComponentsInChildren<T>(bool inIncludeInactive = false) => _gameObject.GetComponentsInChildren<T>(inIncludeInactive);

        public void SendMessage(string inMethodName, object inValue = null) => _gameObject.SendMessage(inMethodName, inValue);
    }

    public class Behaviour : Component
    {
        internal bool _enabled = true;

        public bool enabled
        {
            get => _enabled;
            set
            {
                if (_enabled == value)
                    return;
                _enabled = value;
                EngineLoop.EnabledChanged(this);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public bool useGUILayout { get; set; } = true;

        /// <summary> Starts a coroutine: it runs at once to its first yield. </summary>
        public Coroutine StartCoroutine(IEnumerator inRoutine) => EngineLoop.StartCoroutine(this, inRoutine);

        public void StopCoroutine(Coroutine inRoutine) => EngineLoop.StopCoroutines(this, inRoutine);

        public void StopCoroutine(IEnumerator inRoutine) => EngineLoop.StopCoroutines(this, inRoutine);

        public void StopAllCoroutines() => EngineLoop.StopCoroutines(this, null);
    }
}
