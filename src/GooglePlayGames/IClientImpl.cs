/*
 * Declares the platform client hooks: building a platform configuration from client settings,
 * creating token clients, fetching player stats through a status callback, and setting popup
 * gravity.
 */
using GooglePlayGames.BasicApi;


using System;
using GooglePlayGames.Native.PInvoke;

namespace GooglePlayGames {
internal interface IClientImpl {

    PlatformConfiguration CreatePlatformConfiguration(PlayGamesClientConfiguration clientConfig);
    TokenClient CreateTokenClient(bool reset);
    void GetPlayerStats(IntPtr apiClientPtr,
        Action<CommonStatusCodes, PlayerStats> callback);
    void SetGravityForPopups(IntPtr apiClient, Gravity gravity);
}

}  // namespace GooglePlayGames
