/*
 * Holds one OnListener delegate and, when Invoke is called with a response, passes it on, doing
 * nothing if no delegate was given.
 */
using System;
using UnityEngine;

namespace BelneLor
{
    public sealed class EventHandler
    {
        public readonly OnListener Callback;

        public EventHandler(OnListener callback)
        {
            Callback = callback;
        }

        public void Invoke<T>(T response) where T : ResponseBase
        {
            if (Callback != null)
            {
                Callback(response);
            }
        }

        public delegate void OnListener(ResponseBase response);
    }
}
