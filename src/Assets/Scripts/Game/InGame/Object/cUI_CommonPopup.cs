/*
 * Shows a reusable message popup with either a single OK button or a Yes/No pair. InitPopup sets
 * the button layout, text and callbacks, and each click plays a sound, runs its callback and
 * closes the popup. OnRemove drops the callbacks, so InitPopup has to be called again each time
 * the popup is shown.
 */
using UnityEngine;

public class cUI_CommonPopup : cUIBase
{
    [Space(5)]
    [Header("--- Property ---")]
    [SerializeField] private UILabel _descriptionLabel = null;
    [SerializeField] private GameObject _okBtnObject = null;
    [SerializeField] private GameObject _yesBtnObject = null;
    [SerializeField] private GameObject _noBtnObject = null;
    private System.Action _btn_1_Callback = null;
    private System.Action _btn_2_Callback = null;

    public override void OnCreate()
    {
        base.OnCreate();
        _uiKey = eUIKey.COMMON_POPUP;
        _popupType = eUI_POPUP_TYPE.SUB;
    }

    public override void OnInit()
    {
        base.OnInit();
    }

    /// <summary>
    /// ONE shows only OK, and any other type shows Yes and No. The first callback is bound to OK
    /// and Yes, the second to No. A null callback makes that button only close the popup.
    /// </summary>
    public void InitPopup(eCOMMON_POPUP_BTN_TYPE inBtnType, string inDescription, System.Action inBtn_1_Callback = null, System.Action inBtn_2_Callback = null)
    {
        if (inBtnType == eCOMMON_POPUP_BTN_TYPE.ONE)
        {
            _okBtnObject.SetActive(true);
            _yesBtnObject.SetActive(false);
            _noBtnObject.SetActive(false);
        }
        else
        {
            _okBtnObject.SetActive(false);
            _yesBtnObject.SetActive(true);
            _noBtnObject.SetActive(true);
        }

        _descriptionLabel.text = inDescription;

        _btn_1_Callback = inBtn_1_Callback;
        _btn_2_Callback = inBtn_2_Callback;
    }

    public void OkClick()
    {
        AudioController.Play("SFX_UI_Button_Common");

        // The callback runs before CloseUI, so it still sees the popup open.
        if (_btn_1_Callback != null)
        {
            _btn_1_Callback();
        }

        cMonoSingleton<cUIManager_Game>.Instance.CloseUI(eUIKey.COMMON_POPUP);
    }

    public void YesClick()
    {
        AudioController.Play("SFX_UI_Button_Common");

        if (_btn_1_Callback != null)
        {
            _btn_1_Callback();
        }

        cMonoSingleton<cUIManager_Game>.Instance.CloseUI(eUIKey.COMMON_POPUP);
    }

    public void NoClick()
    {
        AudioController.Play("SFX_UI_Button_Common");

        if (_btn_2_Callback != null)
        {
            _btn_2_Callback();
        }

        cMonoSingleton<cUIManager_Game>.Instance.CloseUI(eUIKey.COMMON_POPUP);
    }

    /// <summary>
    /// Callbacks are cleared on close so a later open cannot run the previous caller's actions.
    /// </summary>
    public override void OnRemove()
    {
        base.OnRemove();
        _btn_1_Callback = null;
        _btn_2_Callback = null;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        _btn_1_Callback = null;
        _btn_2_Callback = null;
    }
}
