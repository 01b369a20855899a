/*
 * Intro scene: on Start it initializes the native plugin, Facebook and custom-event services, and
 * records the app start. It then opens the logo UI. Pause changes are forwarded to the
 * custom-event service.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class cIntroScene : cSceneBase
{
    protected override void Awake()
    {
        base.Awake();

        _sceneID = eSceneID.IntroScene;
    }

    void Start()
    {
        BelneLor.NativePluginProxy.Instance.Initialize();
        cSingleton<cFacebookManager>.Instance.Initialize();
        cSingleton<cCustomEventManager>.Instance.Initialize();
        cSingleton<cCustomEventManager>.Instance.GamePlay_AppStart();

        cUI_Logo logo = cMonoSingleton<cUIManager_Intro>.Instance.OpenUI<cUI_Logo>(eUIKey.LOGO);
        // Once the logo finishes, GameScene loads in Single mode, replacing the intro scene.
        logo.SetCompleteCallback(() => cMonoSingleton<cSceneManager>.Instance.ChangeScene(eSceneID.GameScene, LoadSceneMode.Single));
    }

    private void OnApplicationPause(bool inIsPause)
    {
        cSingleton<cCustomEventManager>.Instance.Pause(inIsPause);
    }
}
