using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

namespace BelneLor
{
    public sealed class NativeService_Android : AbstractNativeService
    {
        private static string MAIN_CLASS = "com.unity3d.player.UnityPlayer";
        private static string FACADE_CLASS = "com.belnelor.library.MainFacade";
        private static string PERMISSION_PREFIX = "android.permission.";

        private static AndroidJavaObject facade;

        private string responseMethod = string.Empty;
        private string responseKey = string.Empty;
        private int responseMessageLength = 0;

        private StringBuilder responseMessage = new StringBuilder(2048);

        public override void OnEvent(string msg)
        {
            if (responseMessage.Length == 0)
            {
                int msgLength = 0;
                string body = string.Empty;

                try
                {
                    int p0 = msg.IndexOf(':');
                    int p1 = msg.IndexOf(':', p0 + 1);
                    int p2 = msg.IndexOf(':', p1 + 1);

                    responseMethod = msg.Substring(0, p0);
                    responseKey = msg.Substring(p0 + 1, p1 - p0 - 1);
                    msgLength = int.Parse(msg.Substring(p1 + 1, p2 - p1 - 1));
                    body = msg.Substring(p2 + 1);
                }
                catch (Exception)
                {
                    return;
                }

                responseMessage.Append(body);
                responseMessageLength = msgLength;

                if (body.Length != msgLength)
                {
                    return;
                }
            }
            else
            {
                responseMessage.Append(msg);

                if (responseMessage.Length != responseMessageLength)
                {
                    return;
                }
            }

            Constants.Callbacks method = (Constants.Callbacks)Enum.Parse(typeof(Constants.Callbacks), responseMethod);
            string jsonString = responseMessage.ToString();

            EventHandler eventHandler;
            if (handlerMap.TryGetValue(responseKey, out eventHandler))
            {
                switch (method)
                {
                    case Constants.Callbacks.onGrantPermissions:
                    case Constants.Callbacks.onGrantPermissionsFail:
                        InvokeCallback<ResponseBase>(jsonString, eventHandler);
                        break;
                }

                handlerMap.Remove(responseKey);
            }
            else
            {
#if DEBUG
                Debug.LogErrorFormat("{0} callback broken (MSG: {1})", method, jsonString);
#endif
            }

            responseMethod = responseKey = string.Empty;
            responseMessageLength = 0;
            responseMessage.Length = 0;
        }

        public override void Initialize()
        {
            initialized = true;

            if (facade == null)
            {
                AndroidJavaClass unityPlayer = new AndroidJavaClass(MAIN_CLASS);
                facade = new AndroidJavaObject(FACADE_CLASS);
                facade.Call("initialize", unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"));
            }
        }

        public override void Dispose()
        {
            initialized = false;

            if (facade != null)
            {
                facade.Call("dispose");
                facade.Dispose();
                facade = null;
            }
        }

        public override void AppReview(string identifier)
        {
            string url = "market://details?id=" + identifier;
            Application.OpenURL(url);
        }

        public override double NetworkSignalStrength()
        {
            return facade.Call<double>("networkSignalStrength");
        }

        public override string GetCountryCode()
        {
            return facade.Call<string>("getCountryCode");
        }

        public override void GrantRuntimePermissions(List<Constants.Android.Permission> permissions, EventHandler callback)
        {
            string[] names = permissions.Select(permission => PERMISSION_PREFIX + permission.ToString()).ToArray();
            facade.Call("grantPermissions", RegisterCallback(callback), string.Join(":", names));
        }

        public override List<Constants.Android.Permission> HasPermissions(List<Constants.Android.Permission> permissions)
        {
            List<Constants.Android.Permission> permissionsToRequest = new List<Constants.Android.Permission>();
            foreach (var permission in permissions)
            {
                if (HasPermission(permission) == false)
                {
                    permissionsToRequest.Add(permission);
                }
            }

            return permissionsToRequest;
        }

        private bool HasPermission(Constants.Android.Permission permission)
        {
            return facade.Call<bool>("hasPermission", PERMISSION_PREFIX + permission);
        }

        public override bool ShareInfo(string title, string message, string imagePath)
        {
            string json = JsonUtility.ToJson(new ShareData(title, message, imagePath));
            return facade.Call<bool>("shareInfo", json);
        }

        public override int CheckNetworkState()
        {
            return facade.Call<int>("checkNetworkState");
        }
    }
}
