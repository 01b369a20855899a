/*
 * Declares what a platform's native plugin service offers the game: setup and a check that it is
 * done, event messages, local pushes, app review, network signal and state, country code, Android
 * permission requests and checks, and sharing.
 */
using System.Collections.Generic;

namespace BelneLor
{
    /// <summary>
    /// Native plugin service of one platform (Editor, Android, iOS)
    /// </summary>
    public interface INativeService
    {
        void Initialize();

        void OnEvent(string msg);

        bool IsInitialized();

        void LocalPush(LocalPushRequest request);

        void AppReview(string identifier);

        double NetworkSignalStrength();

        string GetCountryCode();

        void GrantRuntimePermissions(List<Constants.Android.Permission> permissions, EventHandler callback);

        List<Constants.Android.Permission> HasPermissions(List<Constants.Android.Permission> permissions);

        bool ShareInfo(string title, string message, string imagePath);

        int CheckNetworkState();
    }
}
