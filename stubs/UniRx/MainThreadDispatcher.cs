// Stand-in for UniRx's MainThreadDispatcher: runs coroutines on a hidden dispatcher object that
// survives scene loads, made on first use.
using System.Collections;
using UnityEngine;

namespace UniRx
{
    public sealed class MainThreadDispatcher : MonoBehaviour
    {
        private static MainThreadDispatcher _instance;

        /// <summary>
        /// Starts the coroutine on the dispatcher object.
        /// </summary>
        public static new Coroutine StartCoroutine(IEnumerator routine)
        {
            if (_instance == null)
            {
                var dispatcher = new GameObject("MainThreadDispatcher");
                DontDestroyOnLoad(dispatcher);
                _instance = dispatcher.AddComponent<MainThreadDispatcher>();
            }

            return ((MonoBehaviour)_instance).StartCoroutine(routine);
        }
    }
}
