/*
 * Popup for entering a team name. OK checks the text and rejects names that match a slang pattern.
 * It then sends the name to the server along with the selected flag ID. On a successful reply it
 * stores both values locally and hands over to the ranking flow. Back returns to the country
 * screen instead. The reply handler reads the input field again, so the stored name is whatever
 * the field holds when the response arrives.
 */
using UnityEngine;

/// <summary>
/// 팀 이름
/// </summary>
public class cUI_TeamName : cUIBase
{
    /// <summary>
    /// Text input wired in the inspector; if it is null, OK does nothing.
    /// </summary>
    [Space(5)]
    [Header("--- Property ---")]
    [SerializeField]
    private UIInput _inputUI = null;

    public override void OnCreate()
    {
        base.OnCreate();

        // The UI manager opens and closes this popup by these keys; Click_Back and ResSetProfile
        // both close it through TEAM_NAME.
        _uiKey = eUIKey.TEAM_NAME;
        _popupType = eUI_POPUP_TYPE.SUB;
    }

    public override void OnInit()
    {
        base.OnInit();
    }

    public void Click_Back()
    {
        AudioController.Play("SFX_UI_Button_Common");

        // Back moves one step: this popup is closed and the country screen is opened.
        cMonoSingleton<cUIManager_Game>.Instance.CloseUI(eUIKey.TEAM_NAME);
        cMonoSingleton<cUIManager_Game>.Instance.OpenUI(eUIKey.COUNTRY);
    }

    public void Click_OK()
    {
        AudioController.Play("SFX_UI_Button_Common");

        if (_inputUI == null)
        {
            return;
        }

        // Empty text is ignored silently; whitespace-only text is not caught here and goes on to
        // the slang check.
        if (string.IsNullOrEmpty(_inputUI.value))
        {
            return;
        }

        // A slang pattern found anywhere in the name blocks it and shows a one-button notice; no
        // request is sent.
        if (cExcelDataManager.IsSlangString(_inputUI.value) == true)
        {
            cUI_CommonPopup popup = cMonoSingleton<cUIManager_Game>.Instance.OpenUI<cUI_CommonPopup>(eUIKey.COMMON_POPUP);
            popup.InitPopup(eCOMMON_POPUP_BTN_TYPE.ONE, "This name isn't available");
            return;
        }

        int selectFlagID = cInGameInfoData.GetSelectFlagID();
        // Zero is treated as no flag selected, so nothing is sent.
        if (selectFlagID == 0)
        {
            return;
        }

        // The result comes back asynchronously through ResSetProfile.
        cSingleton<cWebPacketHandler>.Instance.Req_SetProfile(selectFlagID, _inputUI.value, ResSetProfile);
    }

    private void ResSetProfile(bool inIsReciveResult, cPacketResProfile inResData)
    {
        // The INDICATOR popup is closed on every reply, success or failure.
        cMonoSingleton<cUIManager_Game>.Instance.CloseUI(eUIKey.INDICATOR);

        if (inIsReciveResult == true)
        {
            // Only resultCode 1 counts as success; any other code shows the same notice as a
            // network failure and leaves this popup open.
            if (inResData.header.resultCode == 1)
            {
                int selectFlagID = cInGameInfoData.GetSelectFlagID();
                cUserInfoData.SetFlagID(selectFlagID);
                // The flag is saved under its own key with AES_256, while the team name below is
                // saved with NONE.
                cSingleton<cSaveDataManager>.Instance.SaveData(cSaveDataKey.FLAG, selectFlagID, eSECURITY_TYPE.AES_256);

                cUserInfoData.SetTeamName(_inputUI.value);
                cSingleton<cSaveDataManager>.Instance.SaveData(cSaveDataKey.TEAM_NAME, _inputUI.value, eSECURITY_TYPE.NONE);


                cUI_Main mainUI = cMonoSingleton<cUIManager_Game>.Instance.GetUI<cUI_Main>(eUIKey.MAIN);
                mainUI.SetCountrySprite(selectFlagID);


                // Ranking is opened and the nation-selection event raised only after the local
                // data above has been updated; this popup closes last.
                cSingleton<cGameManager>.Instance.OpenRanking(false);
                cSingleton<cCustomEventManager>.Instance.Ranking_SelectNation();

                cMonoSingleton<cUIManager_Game>.Instance.CloseUI(eUIKey.TEAM_NAME);
            }
            else
            {
                cUI_CommonPopup popup = cMonoSingleton<cUIManager_Game>.Instance.OpenUI<cUI_CommonPopup>(eUIKey.COMMON_POPUP);
                popup.InitPopup(eCOMMON_POPUP_BTN_TYPE.ONE, "Cannot connect to server.\n Please try again later.");
            }
        }
        else
        {
            cUI_CommonPopup popup = cMonoSingleton<cUIManager_Game>.Instance.OpenUI<cUI_CommonPopup>(eUIKey.COMMON_POPUP);
            popup.InitPopup(eCOMMON_POPUP_BTN_TYPE.ONE, "Cannot connect to server.\n Please try again later.");
        }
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
