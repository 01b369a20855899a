/*
 * Runs the country (flag) selection popup. One item is created per flag row, with ID 1 skipped,
 * and the items are re-initialised on later opens. On each open the stored flag ID is reset to 0
 * and the first item is selected. The selected flag ID lives in cInGameInfoData, where Click_OK
 * reads it. OK closes this popup and opens the team-name popup only when a flag is selected.
 */
using System.Collections.Generic;
using UnityEngine;

public class cUI_Country : cUIBase
{
    [Space(5)]
    [Header("--- Property ---")]
    [SerializeField] private UIGrid _scrollViewGrid = null;
    [SerializeField] private GameObject _countryItem = null;
    private List<cUI_CountryItem> _countryItemList = null;
    /// <summary>
    /// The single highlighted item; SetSelectFlag keeps it as the only item with its select object
    /// on.
    /// </summary>
    private cUI_CountryItem _selectCountryItem = null;

    public override void OnCreate()
    {
        base.OnCreate();
        _uiKey = eUIKey.COUNTRY;
        _popupType = eUI_POPUP_TYPE.SUB;

        if (_countryItemList == null)
        {
            _countryItemList = new List<cUI_CountryItem>();
        }
    }

    private void CreateCountryItemList()
    {
        for (int i = 0; i < cExcelDataManager.FlagDataList.Count; i++)
        {
            // A row with ID 1 gets no item, so it can never be selected.
            if (cExcelDataManager.FlagDataList[i].id == 1)      //Ⅹ 선택은 스킵
            {
                continue;
            }
            CreateCountryItem(cExcelDataManager.FlagDataList[i]);
        }

        _scrollViewGrid.Reposition();
    }

    private void CreateCountryItem(cFlagData inFlagExcelData)
    {
        if (_countryItem == null)
        {
            return;
        }

        if (inFlagExcelData == null)
        {
            return;
        }

        GameObject objCountryItem = GameObject.Instantiate(_countryItem);
        if (objCountryItem == null)
        {
            return;
        }

        cUI_CountryItem countryItem = objCountryItem.GetComponent<cUI_CountryItem>();

        if (countryItem == null)
        {
            GameObject.Destroy(objCountryItem);
            objCountryItem = null;
            return;
        }

        countryItem.Transform.parent = _scrollViewGrid.transform;
        countryItem.Transform.localScale = Vector3.one;

        countryItem.Create(this, inFlagExcelData);
        countryItem.Init();

        _countryItemList.Add(countryItem);
    }

    public override void OnInit()
    {
        base.OnInit();

        // Cleared before the items are built, so an earlier pick does not carry over;
        // SetSelectFlag below then sets the first item's ID.
        cInGameInfoData.SetSelectFlagID(0);

        if (_countryItemList.Count == 0)
        {
            CreateCountryItemList();
        }
        else
        {
            // Init turns every highlight off, so only the selection made below is shown.
            InitCountryItemList();
        }

        // Index 0 is the first flag row after the skipped ID.
        SetSelectFlag(_countryItemList[0]);
    }

    private void InitCountryItemList()
    {
        if (_countryItemList == null)
        {
            return;
        }

        for (int i = 0; i < _countryItemList.Count; i++)
        {
            _countryItemList[i].Init();
        }
    }

    /// <summary>
    /// Turns off the previous highlight, highlights the new item and writes its flag ID to the
    /// shared data. A null input changes nothing.
    /// </summary>
    public void SetSelectFlag(cUI_CountryItem inCountryItem)
    {
        if (inCountryItem == null)
        {
            return;
        }

        if (_selectCountryItem != null)
        {
            _selectCountryItem.SetSelect(false);
        }

        _selectCountryItem = inCountryItem;
        _selectCountryItem.SetSelect(true);

        cInGameInfoData.SetSelectFlagID(_selectCountryItem.GetFlagID());
    }

    public void Click_Back()
    {
        AudioController.Play("SFX_UI_Button_Common");
        cMonoSingleton<cUIManager_Game>.Instance.CloseUI(eUIKey.COUNTRY);
    }

    public void Click_OK()
    {
        AudioController.Play("SFX_UI_Button_Common");
        if (_selectCountryItem == null)
        {
            return;
        }

        // A flag ID of 0 means nothing has been chosen.
        if (cInGameInfoData.GetSelectFlagID() == 0)
        {
            return;
        }

        // This popup is closed before the team-name popup is opened.
        cMonoSingleton<cUIManager_Game>.Instance.CloseUI(eUIKey.COUNTRY);
        cMonoSingleton<cUIManager_Game>.Instance.OpenUI(eUIKey.TEAM_NAME);
    }

    public override void OnRemove()
    {
        base.OnRemove();

        // Items are only notified here; they stay in the list for the next open.
        for (int i = 0; i < _countryItemList.Count; i++)
        {
            _countryItemList[i].Remove();
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        _selectCountryItem = null;

        if (_countryItemList != null)
        {
            for (int i = 0; i < _countryItemList.Count; i++)
            {
                GameObject.Destroy(_countryItemList[i].GameObject);
                _countryItemList[i] = null;
            }

            _countryItemList.Clear();
            _countryItemList = null;
        }
    }
}
