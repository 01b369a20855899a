/*
 * Drives the main screen that wraps the lobby, in-game and result panels. Each Open call switches
 * which panels show, records the phase for GetMainUIType, moves the menu buttons tween and places
 * or hides the country flag. OnCreate must run first, since it builds the shared StringBuilder,
 * creates the lobby and in-game panels and saves the flag's resting position that the open calls
 * work from. OnInit refreshes the gold and best-score labels from user data. A screenshot share
 * runs as a coroutine, and _isShareProgress lets callers refuse a second share until the first has
 * been handed off.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Text;

public class cUI_Main : cUIBase
{
    [Space(5)]
    [Header("--- Property ---")]
    [SerializeField] private TweenPosition _menuButtonsTween = null;

    [SerializeField] private cUI_Main_Lobby _lobbyUI = null;
    [SerializeField] private cUI_Main_InGame _inGameUI = null;
    [SerializeField] private cUI_Main_Result _resultUI = null;

    [Space(10)]
    [SerializeField] private UILabel _goldLabel = null;
    [SerializeField] private UILabel _bestScoreLabel = null;
    [SerializeField] private cCommonEffect _bestScoreEffect = null;

    [SerializeField] private Transform _countryTransform = null;
    [SerializeField] private UI2DSprite _countryStrite = null;


    /// <summary>
    /// Reused for the best-score label so each update clears and refills one buffer; it is created
    /// in OnCreate, so SetBestScoreText must not run before that.
    /// </summary>
    private StringBuilder _stringBuilder = null;
    private eMAIN_UI_TYPE _curMainUIType = eMAIN_UI_TYPE.NONE;

    /// <summary>
    /// Flag position saved in OnCreate; OpenMainUI restores it and OpenInGameUI offsets from it, so
    /// repeated opens never stack the offset.
    /// </summary>
    Vector3 _countryOriginPosition = Vector3.zero;

    /// <summary>
    /// Raised by ShareScreenShot and cleared once the coroutine has passed the texture to its
    /// callback; cUI_Option.ShareClick reads it through IsShareProgress.
    /// </summary>
    private bool _isShareProgress = false; // 잦은 터치 방지

    /// <summary>
    /// Last flag ID that SetCountrySprite actually applied; it stays unchanged when the ID is 0 or
    /// no sprite is found.
    /// </summary>
    private int _flagID = 0;


    public cUI_Main_Lobby LobbyUI { get { return _lobbyUI; } }
    public cUI_Main_InGame InGameUI { get { return _inGameUI; } }
    public cUI_Main_Result ResultUI { get { return _resultUI; } }


    public override void OnCreate()
    {
        base.OnCreate();

        _uiKey = eUIKey.MAIN;

        if (_stringBuilder == null)
        {
            _stringBuilder = new StringBuilder();
        }

        _lobbyUI.Create();
        _inGameUI.Create();

        _countryOriginPosition = _countryTransform.localPosition;

        _flagID = 0;
    }

    public override void OnInit()
    {
        base.OnInit();

        // Playing the button tween in reverse puts the menu buttons in the same state OpenResultUI
        // uses, the opposite of OpenInGameUI's forward play.
        _menuButtonsTween.PlayReverse();

        this.SetGoldText(cUserInfoData.GetGold());

        this.SetBestScoreText(cUserInfoData.GetBestScore());

        // Kept hidden until PlayBestScoreEffect turns it on.
        _bestScoreEffect.SetActive(false);

        _isShareProgress = false;
    }



    public void OpenMainUI()
    {
        _curMainUIType = eMAIN_UI_TYPE.MAIN;

        _lobbyUI.OpenUI();
        _inGameUI.CloseUI();
        _resultUI.CloseUI();

        // OpenResultUI deactivates the flag, so it is re-enabled here before being put back at its
        // resting position.
        _countryTransform.gameObject.SetActive(true);
        _countryTransform.localPosition = _countryOriginPosition;
        this.SetCountrySprite(cUserInfoData.GetFlagID());
    }

    public void OpenInGameUI()
    {
        _curMainUIType = eMAIN_UI_TYPE.INGAME;

        // The result panel is not touched here; OpenMainUI is the call that closes it.
        _lobbyUI.CloseUI();
        _inGameUI.OpenUI();

        _menuButtonsTween.PlayForward();

        // Moves the flag 100 units above its resting point, e.g. a rest position of (0, 200, 0)
        // becomes (0, 300, 0); since the base is the saved origin, repeated calls land on the same
        // spot.
        _countryTransform.localPosition = _countryOriginPosition + Vector3.up * 100.0f;
    }

    public void OpenResultUI()
    {
        _curMainUIType = eMAIN_UI_TYPE.RESULT;

        _resultUI.OpenUI();
        _inGameUI.CloseUI();

        _menuButtonsTween.PlayReverse();

        // The flag is deactivated rather than moved; OpenMainUI turns it back on.
        _countryTransform.gameObject.SetActive(false);
    }

    public eMAIN_UI_TYPE GetMainUIType()
    {
        return _curMainUIType;
    }



    public void SetGoldText(int inGold)
    {
        if (_goldLabel == null) return;

        _goldLabel.text = inGold.ToString();
    }

    public void SetBestScoreText(int inBestScore)
    {
        if (_bestScoreLabel == null) return;

        // Setting Length to 0 empties the buffer but keeps its capacity; a score of 1520 then
        // produces "BEST : 1520".
        _stringBuilder.Length = 0;
        _stringBuilder.Append("BEST : ");
        _stringBuilder.Append(inBestScore);

        _bestScoreLabel.text = _stringBuilder.ToString();
    }

    public void PlayBestScoreEffect(Vector3 inPosition)
    {
        if (_bestScoreEffect == null) return;

        // The effect is activated before being positioned and played, since OnInit leaves it
        // inactive; inPosition is applied as a local position.
        _bestScoreEffect.SetActive(true);
        _bestScoreEffect.SetLocalPosition(inPosition);
        _bestScoreEffect.Play();
    }
    /// <summary>
    /// 국기 변경
    /// </summary>
    /// <param name="inFlagID"></param>
    public void SetCountrySprite(int inFlagID)
    {
        if (_countryStrite == null) return;

        // An ID of 0 returns early, leaving the current sprite and _flagID untouched.
        if (inFlagID == 0) return;

        cFlagData flagData = cExcelDataManager.GetFlagData(inFlagID);
        Sprite loadSprite = cSingleton<cSpriteResourceManager>.Instance.GetSprite(flagData.flagResourceFile);
        // When the lookup yields no sprite, the old sprite stays and _flagID is not updated.
        if (loadSprite == null) return;

        _countryStrite.sprite2D = loadSprite;
        _flagID = inFlagID;
    }

    public void Click_Shop()
    {
        // Each click handler plays the common button sound, performs its action, then fires one or
        // more custom events.
        AudioController.Play("SFX_UI_Button_Common");
        cMonoSingleton<cUIManager_Game>.Instance.OpenUI(eUIKey.BALL_SKIN_SHOP);
        cSingleton<cCustomEventManager>.Instance.GameResult_Ball();
    }

    public void Click_Ranking()
    {
        AudioController.Play("SFX_UI_Button_Common");
        cSingleton<cGameManager>.Instance.OpenRanking(false);
        cSingleton<cCustomEventManager>.Instance.Option_Ranking();
        cSingleton<cCustomEventManager>.Instance.GameResult_Rank();
    }

    public void Click_Appstore()
    {
        AudioController.Play("SFX_UI_Button_Common");
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.colorsoccer");
        cSingleton<cCustomEventManager>.Instance.Option_Rate();
        cSingleton<cCustomEventManager>.Instance.GameResult_Rating();
    }
    public void Click_Facebook()
    {
        AudioController.Play("SFX_UI_Button_Common");
        Application.OpenURL(cUrlDefine.FACEBOOK);
        cSingleton<cCustomEventManager>.Instance.Option_Facebook();
        cSingleton<cCustomEventManager>.Instance.GameResult_Facebook();
    }

    public void Click_Cheer()
    {
        AudioController.Play("SFX_UI_Button_Common");
        cMonoSingleton<cUIManager_Game>.Instance.OpenUI(eUIKey.CHEER);
        cSingleton<cCustomEventManager>.Instance.Option_Support();
        cSingleton<cCustomEventManager>.Instance.GameResult_Support();
    }

    public void Click_Setting()
    {
        AudioController.Play("SFX_UI_Button_Common");
        cMonoSingleton<cUIManager_Game>.Instance.OpenUI(eUIKey.OPTION);
        cSingleton<cCustomEventManager>.Instance.GameResult_Setting();
    }

    public void ShareScreenShot(string inShareMessage)
    {
        // The flag is raised before the coroutine starts, so a second tap during capture is
        // rejected by callers that check IsShareProgress.
        _isShareProgress = true;

        StartCoroutine(this.MakeScreenShotTexture(SendShare, inShareMessage));
    }

    private IEnumerator MakeScreenShotTexture(Action<Texture2D, string> inCompleteCallback, string inMessage)
    {
        // Waiting for the end of the frame lets rendering finish, so the capture reads the
        // completed frame.
        yield return new WaitForEndOfFrame();

        // The texture matches the screen size at capture time, in ARGB32 without mipmaps.
        Texture2D screenTexture = new Texture2D(Screen.width, Screen.height, TextureFormat.ARGB32, false);
        cUnityUtil.GetScreenShotToTexture(ref screenTexture);

        // 강제 넘기기
        yield return null;

        if (inCompleteCallback != null)
        {
            inCompleteCallback(screenTexture, inMessage);
        }

        // Cleared only after the callback returns; the texture is destroyed right after, so the
        // callback must not keep it for later use.
        _isShareProgress = false;

        UnityEngine.Object.DestroyObject(screenTexture);
    }

    private void SendShare(Texture2D inTexture, string inShareMessage)
    {
        NatShareU.NatShare.Share(inTexture, inShareMessage);
    }

    public bool IsShareProgress()
    {
        return _isShareProgress;
    }

    public override void OnRemove()
    {
        base.OnRemove();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        _stringBuilder = null;

        if (_countryStrite != null)
        {
            // UI 아틀라스 해제
            _countryStrite.sprite2D = null;
        }
    }
}
