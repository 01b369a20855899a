/*
 * Runs the cheer-image popup. It creates one item per cheer image row on the first open and
 * re-initialises those items on later opens. It also holds one share-in-progress flag that all
 * items read and set, so only one share runs at a time. Opening resets the flag, and closing stops
 * every item's share coroutine while keeping the items.
 */
using System.Collections.Generic;
using UnityEngine;

public class cUI_Cheer : cUIBase
{
    [Space(5)]
    [Header("--- Property ---")]
    [SerializeField] private UIGrid _scrollViewGrid = null;
    [SerializeField] private GameObject _cheerItem = null;
    private List<cUI_CheerItem> _cheerItemList = null;
    /// <summary>
    /// Shared by all items; set by an item when its share starts and cleared when the share
    /// finishes.
    /// </summary>
    private bool _isShareProgress = false;

    public override void OnCreate()
    {
        base.OnCreate();
        _uiKey = eUIKey.CHEER;
        _popupType = eUI_POPUP_TYPE.SUB;

        if (_cheerItemList == null)
        {
            _cheerItemList = new List<cUI_CheerItem>();
        }
    }

    private void CreateCheerItemList()
    {
        for (int i = 0; i < cExcelDataManager.CheerImageDataList.Count; i++)
        {
            CreateCheerItem(cExcelDataManager.CheerImageDataList[i]);
        }

        // Called once after every item is added, so the grid lays them out together.
        _scrollViewGrid.Reposition();
    }

    private void CreateCheerItem(cCheerImageData inCheerImageData)
    {
        if (_cheerItem == null)
        {
            return;
        }

        if (inCheerImageData == null)
        {
            return;
        }

        GameObject objCheerItem = GameObject.Instantiate(_cheerItem);
        if (objCheerItem == null)
        {
            return;
        }

        cUI_CheerItem cheerItem = objCheerItem.GetComponent<cUI_CheerItem>();

        // A clone without the item component is destroyed rather than left in the grid.
        if (cheerItem == null)
        {
            GameObject.Destroy(objCheerItem);
            objCheerItem = null;
            return;
        }

        cheerItem.Transform.parent = _scrollViewGrid.transform;
        cheerItem.Transform.localScale = Vector3.one;

        // Create sets the sprite from the data before Init and before the item is added to the
        // list.
        cheerItem.Create(this, inCheerImageData);
        cheerItem.Init();

        _cheerItemList.Add(cheerItem);
    }

    public override void OnInit()
    {
        base.OnInit();

        // An empty list means the first open; later opens reuse the items already built.
        if (_cheerItemList.Count == 0)
        {
            CreateCheerItemList();
        }
        else
        {
            InitCheerItemList();
        }

        // Reset on every open: OnRemove stops item coroutines before they can clear the flag, so a
        // share cut off by closing would otherwise block every later share.
        _isShareProgress = false;
    }

    private void InitCheerItemList()
    {
        if (_cheerItemList == null)
        {
            return;
        }

        for (int i = 0; i < _cheerItemList.Count; i++)
        {
            _cheerItemList[i].Init();
        }
    }

    public void SetShareProgress(bool inShareProgress)
    {
        _isShareProgress = inShareProgress;
    }

    public bool IsShareProgress()
    {
        return _isShareProgress;
    }

    public void BackClick()
    {
        AudioController.Play("SFX_UI_Button_Common");
        cMonoSingleton<cUIManager_Game>.Instance.CloseUI(eUIKey.CHEER);
    }

    public override void OnRemove()
    {
        base.OnRemove();

        // Only coroutines are stopped here; the items stay in the list for reuse on the next open.
        for (int i = 0; i < _cheerItemList.Count; i++)
        {
            _cheerItemList[i].Remove();
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        if (_cheerItemList != null)
        {
            // The items were instantiated by this popup, so their GameObjects are destroyed with
            // it.
            for (int i = 0; i < _cheerItemList.Count; i++)
            {
                GameObject.Destroy(_cheerItemList[i].GameObject);
                _cheerItemList[i] = null;
            }

            _cheerItemList.Clear();
            _cheerItemList = null;
        }
    }
}
