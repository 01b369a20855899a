/*
 * Base for the platform native services: each operation has a neutral default (signal strength
 * 1.0, empty country code, no missing permissions, share returns false, network state 0) for
 * subclasses to override. RegisterCallback files a handler under a new GUID key in handlerMap, and
 * InvokeCallback turns a reply's JSON into the requested response type before calling it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BelneLor
{
    public abstract class AbstractNativeService : INativeService, IDisposable
    {
        protected bool initialized = false;
        /// <summary>
        /// Pending handlers, keyed by the string RegisterCallback returned; an entry stays until a
        /// subclass removes it.
        /// </summary>
        protected Dictionary<string, EventHandler> handlerMap = new Dictionary<string, EventHandler>();

        protected void InvokeCallback<T>(string jsonString, EventHandler callback) where T : ResponseBase
        {
            if (callback == null)
            {
                return;
            }

            // Unity's JsonUtility fills only the fields of T it can map from the JSON.
            var response = JsonUtility.FromJson(jsonString, typeof(T)) as T;
            callback.Invoke(response);
        }

        protected string RegisterCallback(EventHandler callback)
        {
            // A new GUID per call keeps two pending requests from replacing each other's handler.
            string key = Guid.NewGuid().ToString();
            handlerMap[key] = callback;
            return key;
        }

        public virtual void Initialize()
        {
            initialized = true;
        }

        public bool IsInitialized()
        {
            return initialized == true;
        }

        public virtual void Dispose()
        {
            initialized = false;
        }

        public virtual void OnEvent(string msg)
        {
        }

        public virtual void LocalPush(LocalPushRequest request)
        {
        }

        public virtual void AppReview(string identifier)
        {
        }

        public virtual double NetworkSignalStrength()
        {
            return 1.0;
        }

        public virtual string GetCountryCode()
        {
            return string.Empty;
        }

        public virtual void GrantRuntimePermissions(List<Constants.Android.Permission> permissions, EventHandler callback)
        {
        }

        public virtual List<Constants.Android.Permission> HasPermissions(List<Constants.Android.Permission> permissions)
        {
            return new List<Constants.Android.Permission>();
        }

        public virtual bool ShareInfo(string title, string message, string imagePath)
        {
            return false;
        }

        public virtual int CheckNetworkState()
        {
            return 0;
        }
    }
}
