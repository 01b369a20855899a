/*
 * Wraps the Toast Gamebase SDK for startup. Initialize resets the flags and calls the SDK; on
 * success it caches the launching info and server address before reporting through the callback.
 * Login signs in with the google provider, stores the access token and user ID in cUserInfoData,
 * and retries a failed attempt by calling itself. The getters read back the flags and the server
 * address, and NetworkType asks the SDK afresh on every access.
 */
using System;
using UnityEngine;

/// <summary>
/// 겜베이스 관리
/// </summary>
public class cGamebaseManager : cSingleton<cGamebaseManager>
{
    private bool                                              _isInit               = false;
    private bool                                              _isLogin              = false;

    /// <summary>
    /// Stays empty until initialization succeeds.
    /// </summary>
    private string                                            _serverAddress        = string.Empty;

    /// <summary>
    /// Retry budget shared by all Login calls and reset only by Initialize, so failures counted in
    /// one Login reduce the retries left for the next.
    /// </summary>
    private int                                               _retryCount           = 0;

    private Toast.Gamebase.GamebaseResponse.Launching.LaunchingInfo _launchingInfo  = null;

    /// <summary>
    /// 네트워크 상태 파악
    /// </summary>
    public Toast.Gamebase.GamebaseNetworkType NetworkType
    {
        get { return Toast.Gamebase.Gamebase.Network.GetNetworkType(); }
    }

    public void Initialize(Action<bool, Toast.Gamebase.GamebaseResponse.Launching.LaunchingInfo> inInitCallback)
    {
        _isInit     = false;
        _isLogin    = false;
        _retryCount = 0;

        Toast.Gamebase.Gamebase.Initialize((Toast.Gamebase.GamebaseResponse.Launching.LaunchingInfo inLaunchingInfo, Toast.Gamebase.GamebaseError inError) =>
        {
            if (Toast.Gamebase.Gamebase.IsSuccess(inError))
            {
                _isInit            = true;
                
                _launchingInfo     = inLaunchingInfo;
                _serverAddress     = inLaunchingInfo.launching.app.accessInfo.serverAddress;

                if (inInitCallback != null)
                {
                    inInitCallback(true, inLaunchingInfo);
                }
            }
            else
            {
                _isInit = false;
                if (inInitCallback != null)
                {
                    inInitCallback(false, null);
                }
            }
        });
    }

    public void Login(Action<bool> inCallback)
    {
        // After an earlier success, this returns at once: the callback runs synchronously with
        // true and no SDK call is made.
        if (_isLogin == true)
        {
            if (inCallback != null)
            {
                inCallback(true);
            }
            return;
        }

        string providerType = "google";

        Toast.Gamebase.Gamebase.Login(providerType, (Toast.Gamebase.GamebaseResponse.Auth.AuthToken inAuthToken, Toast.Gamebase.GamebaseError inError) =>
        {
            if (Toast.Gamebase.Gamebase.IsSuccess(inError))
            {
                _isLogin    = true;
                cUserInfoData.SetToken(Toast.Gamebase.Gamebase.GetAccessToken());
                cUserInfoData.SetUserID(Toast.Gamebase.Gamebase.GetUserID());

                if (inCallback != null)
                {
                    inCallback(true);
                }
            }
            else
            {
                _isLogin = false;
                // The count is checked before it grows. Starting from 0, a failing login is tried
                // five times: retries happen at counts 0 through 3, and the fifth failure, seen at
                // count 4, reports false.
                if (_retryCount > 3)
                {
                    if (inCallback != null)
                    {
                        inCallback(false);
                    }
                    return;
                }
                _retryCount += 1;

                // Each retry starts immediately, with no delay between attempts.
                Login(inCallback);
            }
        });
    }

    public bool IsInit()
    {
        return _isInit;
    }

    public bool IsLogin()
    {
        return _isLogin;
    }

    public string GetServerAddress()
    {
        return _serverAddress;
    }

    /// <summary>
    /// 풀 삭제
    /// </summary>
    public void Destroy()
    {
    }
}
