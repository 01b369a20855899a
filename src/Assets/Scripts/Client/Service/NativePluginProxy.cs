using System.Collections.Generic;
using UnityEngine;

namespace BelneLor
{
    public sealed class NativePluginProxy : MonoBehaviour
    {
        private static NativePluginProxy _instance;

        public static NativePluginProxy Instance
        {
            get
            {
                if (_instance == null)
                {
                    GameObject go = GameObject.Find(Constants.UNITY_OBJECT);
                    if (go == null)
                    {
                        go = new GameObject(Constants.UNITY_OBJECT);
                    }

                    _instance = go.GetComponent<NativePluginProxy>();
                    if (_instance == null)
                    {
                        _instance = go.AddComponent<NativePluginProxy>();
                    }

                    DontDestroyOnLoad(go);
                }

                return _instance;
            }
        }

        private INativeService NativeService { get; set; }

        void Awake()
        {
#if UNITY_EDITOR || UNITY_EDITOR_COTEST
            NativeService = new NativeService_Editor();
#elif UNITY_ANDROID
            NativeService = new NativeService_Android();
#elif UNITY_IOS
            NativeService = new NativeService_iOS();
#else
            NativeService = new NativeService_Editor();
#endif
        }

        public void Initialize()
        {
            NativeService.Initialize();
        }

        void OnEvent(string msg)
        {
            NativeService.OnEvent(msg);
        }

        public bool IsInitialized()
        {
            return NativeService.IsInitialized();
        }

        public void LocalPush(string title, string message, int notificationId)
        {
            LocalPushRequest request = new LocalPushRequest()
            {
                title = title, message = message, notificationId = notificationId
            };
            NativeService.LocalPush(request);
        }

        public void AppReview(string identifier)
        {
            NativeService.AppReview(identifier);
        }

        public double NetworkSignalStrength()
        {
            return NativeService.NetworkSignalStrength();
        }

        public string GetCountryCode()
        {
            return NativeService.GetCountryCode();
        }

        public void GrantRuntimePermissions(List<Constants.Android.Permission> permissions, EventHandler callback)
        {
            NativeService.GrantRuntimePermissions(permissions, callback);
        }

        public List<Constants.Android.Permission> HasPermissions(List<Constants.Android.Permission> permissions)
        {
            return NativeService.HasPermissions(permissions);
        }

        public bool ShareInfo(string title, string message, string imagePath)
        {
            return NativeService.ShareInfo(title, message, imagePath);
        }

        public int CheckNetworkState()
        {
            return NativeService.CheckNetworkState();
        }
    }
}
