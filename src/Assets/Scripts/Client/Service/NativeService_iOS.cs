/*
 * iOS native service that forwards calls to native functions linked into the app through
 * DllImport("__Internal"). Initialize and Dispose set or clear the base flag and call native setup
 * or teardown. Local push, review, signal strength, sharing and country code map directly onto
 * native calls. Permission and network-state calls are not overridden and return the base
 * defaults.
 */
using System.Runtime.InteropServices;
using UnityEngine;

namespace BelneLor
{
    public sealed class NativeService_iOS : AbstractNativeService
    {
        #region Dll Import

        /// <summary>
        /// "__Internal" binds to symbols linked statically into the player binary rather than to a
        /// separately loaded library.
        /// </summary>
        [DllImport("__Internal")]
        static extern void _initialize();

        [DllImport("__Internal")]
        static extern void _dispose();

        [DllImport("__Internal")]
        static extern void _localPush(string title, string message, int notificationId);

        [DllImport("__Internal")]
        static extern void _appReview(string identifier);

        [DllImport("__Internal")]
        static extern double _networkSignalStrength();

        [DllImport("__Internal")]
        static extern bool _shareInfo(string json);

        [DllImport("__Internal")]
        static extern string _getCountryCode();

        #endregion

        public override void Initialize()
        {
            initialized = true;
            _initialize();
        }

        public override void Dispose()
        {
            initialized = false;
            _dispose();
        }

        public override void LocalPush(LocalPushRequest request)
        {
            _localPush(request.title, request.message, request.notificationId);
        }

        public override void AppReview(string identifier)
        {
            _appReview(identifier);
        }

        public override double NetworkSignalStrength()
        {
            return _networkSignalStrength();
        }

        public override bool ShareInfo(string title, string message, string imagePath)
        {
            // Title, message and image path cross into native code as a single JSON string built
            // from ShareData.
            string json = JsonUtility.ToJson(new ShareData(title, message, imagePath));
            return _shareInfo(json);
        }

        public override string GetCountryCode()
        {
            return _getCountryCode();
        }
    }
}
