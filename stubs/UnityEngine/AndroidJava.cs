// Stand-in for Unity's Android Java bridge (AndroidJavaObject, AndroidJavaClass) as the device: it answers
// for the Java classes the game names, UnityPlayer and the BelneLor plugin's MainFacade, from settings:
// COLORSOCCER_DEVICE_SIGNAL [1.0], COLORSOCCER_DEVICE_COUNTRY [KR], COLORSOCCER_DEVICE_PERMISSION
// [granted; "denied" refuses], COLORSOCCER_DEVICE_NETWORK [1 = WIFI]. Any other class or member throws.
using System;
using System.Globalization;

namespace UnityEngine
{
    /// <summary> What the Java side throws back (class, method or field not found). </summary>
    public class AndroidJavaException : Exception
    {
        public AndroidJavaException(string message) : base(message) { }
    }

    public class AndroidJavaObject : IDisposable
    {
        private protected const string UNITY_PLAYER = "com.unity3d.player.UnityPlayer";
        private const string UNITY_ACTIVITY = "com.unity3d.player.UnityPlayerActivity";
        private protected const string FACADE = "com.belnelor.library.MainFacade";
        /// <summary> The object the plugin sends its answers to (the game's Constants.UNITY_OBJECT). </summary>
        private const string PLUGIN_OBJECT = "BelneLorPlugin";

        private readonly string _className;

        /// <summary> A new instance of the Java class (only the plugin's facade can be made). </summary>
        public AndroidJavaObject(string className, params object[] args) : this(className, className == FACADE) { }

        private protected AndroidJavaObject(string inClassName, bool inKnown)
        {
            if (!inKnown)
                throw new AndroidJavaException("java.lang.ClassNotFoundException: " + inClassName);
            _className = inClassName;
        }

        /// <summary>
        /// In Unity the arguments go to the Java method; here only shareInfo and grantPermissions
        /// read them, and the other methods ignore them.
        /// </summary>
        public void Call(string methodName, params object[] args) => Invoke(methodName, args);

        public T Call<T>(string methodName, params object[] args) => (T)Invoke(methodName, args);

        /// <summary> A static field: UnityPlayer's currentActivity. </summary>
        public T GetStatic<T>(string fieldName)
        {
            if (_className == UNITY_PLAYER && fieldName == "currentActivity")
                return (T)(object)new AndroidJavaObject(UNITY_ACTIVITY, true);
            throw new AndroidJavaException("java.lang.NoSuchFieldError: no static field with name='" + fieldName + "' in class " + _className);
        }

        /// <summary> Lets go of the Java reference. </summary>
        public void Dispose() { }

        private object Invoke(string inMethod, object[] inArgs)
        {
            switch (_className == FACADE ? inMethod : null)
            {
                case "initialize":
                case "dispose":
                    return null;
                case "networkSignalStrength":
                    return double.Parse(Setting("COLORSOCCER_DEVICE_SIGNAL", "1.0"), CultureInfo.InvariantCulture);
                case "getCountryCode":
                    return Setting("COLORSOCCER_DEVICE_COUNTRY", "KR");
                case "hasPermission":
                    return Setting("COLORSOCCER_DEVICE_PERMISSION", "granted") != "denied";
                case "checkNetworkState":
                    return int.Parse(Setting("COLORSOCCER_DEVICE_NETWORK", "1"), CultureInfo.InvariantCulture);
                case "shareInfo":
                    Console.WriteLine("[Android] share " + inArgs[0]);
                    return true;
                case "grantPermissions":
                    GrantPermissions((string)inArgs[0], (string)inArgs[1]);
                    return null;
                default:
                    throw new AndroidJavaException("java.lang.NoSuchMethodError: no method with name='" + inMethod + "' in class " + _className);
            }
        }

        /// <summary> The user's answer to the permission request, sent back to the plugin object as "method:key:length:body". </summary>
        private static void GrantPermissions(string inKey, string inPermissions)
        {
            bool granted = Setting("COLORSOCCER_DEVICE_PERMISSION", "granted") != "denied";
            Console.WriteLine("[Android] permissions " + inPermissions + (granted ? " granted" : " denied"));
            string method = granted ? "onGrantPermissions" : "onGrantPermissionsFail";
            string body = "{\"responseCode\":" + (granted ? 0 : 1) + "}";
            GameObject.Find(PLUGIN_OBJECT)?.SendMessage("OnEvent", method + ":" + inKey + ":" + body.Length + ":" + body);
        }

        private static string Setting(string inName, string inDefault) =>
            Environment.GetEnvironmentVariable(inName) is string value && value.Length > 0 ? value : inDefault;
    }

    /// <summary> A Java class, for its static members. </summary>
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className, className == UNITY_PLAYER || className == FACADE) { }
    }
}
