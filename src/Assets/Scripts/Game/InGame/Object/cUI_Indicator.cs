/*
 * Registers a UI under the INDICATOR key as a MAIN popup, leaving every other lifecycle step to
 * the base class.
 */
using UnityEngine;

public class cUI_Indicator : cUIBase
{
    public override void OnCreate()
    {
        base.OnCreate();
        _uiKey = eUIKey.INDICATOR;
        _popupType = eUI_POPUP_TYPE.MAIN;
    }

    public override void OnInit()
    {
        base.OnInit();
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
