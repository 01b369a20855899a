using UnityEngine;
using Facebook.Unity;

/// <summary>
/// 페이스북 처리
/// </summary>
public class cFacebookManager : cSingleton<cFacebookManager>
{
    /// <summary>
    /// 초기화
    /// </summary>
    public void Initialize()
    {
        if (FB.IsInitialized == false)
        {
            // Initialize the Facebook SDK
            FB.Init(InitCallback, null);
        }
        else
        {
            // Already initialized, signal an app activation App Event
            FB.ActivateApp();
        }
    }

    private void InitCallback()
    {
        if (FB.IsInitialized)
        {
            // Signal an app activation App Event
            FB.ActivateApp();
        }
        else
        {
        }
    }

    public void Destroy()
    {

    }
}
