/*
 * Runs the options popup: BGM and sound toggles, external links, a screenshot share and a back
 * button. Each toggle reads the stored volume, flips it between 0 and 1, passes the new value to
 * the sound manager and then redraws the on/off icons and label from that same value instead of
 * reading storage again. OnInit draws both toggles from stored user data each time the popup
 * opens. Share closes this popup and hands off to the main UI's screenshot coroutine, and refuses
 * while a capture is already running.
 */
using UnityEngine;

public class cUI_Option : cUIBase
{
    [Space(5)]
    [Header("--- Property ---")]
    [SerializeField] private UILabel _lbTitle = null;
    [SerializeField] private UILabel _lbBGM = null;
    [SerializeField] private UILabel _lbSound = null;

    [SerializeField] public GameObject _soundOnGameObject = null;
    [SerializeField] public GameObject _soundOffGameObject = null;
    [SerializeField] public GameObject _bgmOnGameObject = null;
    [SerializeField] public GameObject _bgmOffGameObject = null;

    public override void OnCreate()
    {
        base.OnCreate();

        _uiKey = eUIKey.OPTION;

        _popupType = eUI_POPUP_TYPE.SUB;
    }

    public override void OnInit()
    {
        base.OnInit();

        this.SetBGMText(cUserInfoData.GetSoundBGM());
        this.SetSoundText(cUserInfoData.GetSoundSFX());
    }

    private void SetToggleBGM()
    {
        float soundBGM = cUserInfoData.GetSoundBGM();
        // Only exactly 0 flips to 1; any other value, e.g. 0.4, counts as on and flips to 0, so a
        // partial volume is not kept across a toggle.
        if (soundBGM == 0.0f)
        {
            soundBGM = 1.0f;
        }
        else
        {
            soundBGM = 0.0f;
        }

        cSingleton<cSoundManager>.Instance.SetVolumeBGM(soundBGM);

        // The label is drawn from the local value, so the display shows what was just sent to the
        // sound manager.
        this.SetBGMText(soundBGM);
    }

    private void SetBGMText(float inSoundBGM)
    {
        if (_lbBGM == null) return;

        // Zero shows the off icon and label; any other value shows on.
        if (inSoundBGM == 0)
        {
            _bgmOnGameObject.SetActive(false);
            _bgmOffGameObject.SetActive(true);
            _lbBGM.text = "BGM OFF";
        }
        else
        {
            _bgmOnGameObject.SetActive(true);
            _bgmOffGameObject.SetActive(false);
            _lbBGM.text = "BGM ON";
        }
    }

    private void SetToggleSound()
    {
        float soundSFX = cUserInfoData.GetSoundSFX();
        // Same flip rule as SetToggleBGM: exactly 0 becomes 1, anything else becomes 0.
        if (soundSFX == 0.0f)
        {
            soundSFX = 1.0f;
        }
        else
        {
            soundSFX = 0.0f;
        }

        cSingleton<cSoundManager>.Instance.SetVolumeSFX(soundSFX);

        this.SetSoundText(soundSFX);
    }

    private void SetSoundText(float inSoundSFX)
    {
        if (_lbSound == null) return;

        if (inSoundSFX == 0.0f)
        {
            _soundOnGameObject.SetActive(false);
            _soundOffGameObject.SetActive(true);
            _lbSound.text = "SOUND OFF";
        }
        else
        {
            _soundOnGameObject.SetActive(true);
            _soundOffGameObject.SetActive(false);
            _lbSound.text = "SOUND ON";
        }
    }

    public void BGMClick()
    {
        AudioController.Play("SFX_UI_Button_Common");
        SetToggleBGM();
    }

    public void SoundClick()
    {
        AudioController.Play("SFX_UI_Button_Common");
        SetToggleSound();
    }

    public void FacebookClick()
    {
        AudioController.Play("SFX_UI_Button_Common");
        Application.OpenURL(cUrlDefine.FACEBOOK);
        cSingleton<cCustomEventManager>.Instance.Option_Facebook();
        cSingleton<cCustomEventManager>.Instance.Facebook_Button();
    }

    public void YoutubeClick()
    {
        AudioController.Play("SFX_UI_Button_Common");
        Application.OpenURL(cUrlDefine.YOUTUBE);
        cSingleton<cCustomEventManager>.Instance.Option_Youtube();
        cSingleton<cCustomEventManager>.Instance.Youtube_Button();
    }

    public void RateUsClick()
    {
        AudioController.Play("SFX_UI_Button_Common");
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.colorsoccer");
        cSingleton<cCustomEventManager>.Instance.Option_Rate();
    }

    public void ShareClick()
    {
        AudioController.Play("SFX_UI_Button_Common");
        cUI_Main ui = cMonoSingleton<cUIManager_Game>.Instance.GetUI<cUI_Main>(eUIKey.MAIN);
        // Returns before the popup closes while a capture is running, so a repeated tap leaves the
        // options open and starts no second coroutine.
        if (ui.IsShareProgress() == true) return;

        // The popup is closed first, and the capture then waits until the end of the frame before
        // reading the screen.
        cMonoSingleton<cUIManager_Game>.Instance.CloseUI(eUIKey.OPTION);

        ui.ShareScreenShot("Option Share !!!");
        cSingleton<cCustomEventManager>.Instance.Option_Share();
    }

    public void PrivacyPolicyClick()
    {
        AudioController.Play("SFX_UI_Button_Common");
        Application.OpenURL(cUrlDefine.PRIVACY_POLICY);
    }

    public void BackClick()
    {
        AudioController.Play("SFX_UI_Button_Common");
        cMonoSingleton<cUIManager_Game>.Instance.CloseUI(eUIKey.OPTION);
    }

    public override void OnRemove()
    {
        base.OnRemove();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
    }
}
