/*
 * Builds and runs the ball-skin shop popup. On the first open it creates one item per ball data
 * row under a grid. On later opens it re-initialises the items it already has. Items call back
 * into ChageBallSkin and PlayBallBuyEffect, and this class tracks the single equipped item so only
 * one item shows EQUIP at a time. The ball ID in use at open is remembered, and on close a custom
 * event is sent only if the current ball has changed.
 */
using System.Collections.Generic;
using UnityEngine;

public class cUI_BallSkinShop : cUIBase
{
    [Space(5)]
    [Header("--- Property ---")]
    [SerializeField] private UIGrid _scrollViewGrid = null;
    [SerializeField] private GameObject _ballSkinShopItem = null;
    [SerializeField] private cCommonEffect _ballSkinBuyEffect = null;
    /// <summary>
    /// Items in data-list order; filled once by CreateBallSkinShopItemList and reused on every
    /// later open.
    /// </summary>
    private List<cUI_BallSkinShopItem> _ballSkinShopItemList = null;
    /// <summary>
    /// The one item shown as EQUIP; ChageBallSkin does nothing while this is null, so OnInit must
    /// set it by matching the current ball ID.
    /// </summary>
    private cUI_BallSkinShopItem _equipBallSkinShopItem = null;
    /// <summary>
    /// Captured at the end of OnInit and compared in OnRemove to tell whether the skin changed
    /// while the popup was open.
    /// </summary>
    private int _initBallID = 0;

    public override void OnCreate()
    {
        base.OnCreate();
        _uiKey = eUIKey.BALL_SKIN_SHOP;
        _popupType = eUI_POPUP_TYPE.SUB;

        // Guarded so a repeated OnCreate keeps the existing list and its items.
        if (_ballSkinShopItemList == null)
        {
            _ballSkinShopItemList = new List<cUI_BallSkinShopItem>();
        }
    }

    public override void OnInit()
    {
        base.OnInit();

        // An empty list means the first open, so the items are built; otherwise they are reset to
        // their lock or normal state and the equipped one is marked again.
        if (_ballSkinShopItemList.Count == 0)
        {
            CreateBallSkinShopItemList();
        }
        else
        {
            InitBallSkinShopItemList();
        }

        // The shared purchase effect starts hidden each open; PlayBallBuyEffect activates it
        // again.
        _ballSkinBuyEffect.SetEffectScale(0.5f);
        _ballSkinBuyEffect.SetActive(false);
        // Read after the item setup, so it holds the ball in use when the popup opened, before any
        // click in this session.
        _initBallID = cMonoSingleton<cBallManager>.Instance.GetCurBall().GetBallID();
    }

    private void CreateBallSkinShopItemList()
    {
        for (int i = 0; i < cExcelDataManager.BallDataList.Count; i++)
        {
            CreateBallSkinShopItem(cExcelDataManager.BallDataList[i]);
        }

        // Called once after all children are added, so the grid lays them out in one pass.
        _scrollViewGrid.Reposition();
    }

    private void CreateBallSkinShopItem(cBallData inBallExcelData)
    {
        if (inBallExcelData == null)
        {
            return;
        }

        if (_ballSkinShopItem == null)
        {
            return;
        }

        GameObject objBallSkinShopItem = GameObject.Instantiate(_ballSkinShopItem);
        if (objBallSkinShopItem == null)
        {
            return;
        }

        cUI_BallSkinShopItem ballSkinShopItem = objBallSkinShopItem.GetComponent<cUI_BallSkinShopItem>();

        // If the prefab lacks the item component, the fresh clone is destroyed so no stray object
        // is left in the scene.
        if (ballSkinShopItem == null)
        {
            GameObject.Destroy(objBallSkinShopItem);
            objBallSkinShopItem = null;
            return;
        }

        // Parented to the grid so Reposition lays it out; the local scale is reset to one after
        // reparenting.
        ballSkinShopItem.Transform.parent = _scrollViewGrid.transform;
        ballSkinShopItem.Transform.localScale = Vector3.one;

        // Create must come before Init, because Init reads the price and ID that Create stores.
        ballSkinShopItem.Create(this, inBallExcelData);
        ballSkinShopItem.Init();

        _ballSkinShopItemList.Add(ballSkinShopItem);

        // Init has already set LOCK or NORMAL; this overrides the state to EQUIP for the ball
        // currently in use.
        if (cMonoSingleton<cBallManager>.Instance.GetCurBall().GetBallID() == inBallExcelData.id)
        {
            _equipBallSkinShopItem = ballSkinShopItem;
            ballSkinShopItem.SetState(eBALL_SKIN_SHOP_ITEM_STATE.EQUIP);
        }
    }

    private void InitBallSkinShopItemList()
    {
        if (_ballSkinShopItemList == null)
        {
            return;
        }

        for (int i = 0; i < _ballSkinShopItemList.Count; i++)
        {
            // Init resets each item to LOCK or NORMAL from saved lock data, which clears the old
            // EQUIP mark before the match below sets it again.
            _ballSkinShopItemList[i].Init();

            if (cMonoSingleton<cBallManager>.Instance.GetCurBall().GetBallID() == _ballSkinShopItemList[i].GetBallID())
            {
                _equipBallSkinShopItem = _ballSkinShopItemList[i];
                _ballSkinShopItemList[i].SetState(eBALL_SKIN_SHOP_ITEM_STATE.EQUIP);
            }
        }
    }

    /// <summary>
    /// Moves the EQUIP mark: the old item goes back to NORMAL, the selected item becomes EQUIP, and
    /// the ball manager gets the new ID. It returns early on null input, when no item is equipped
    /// yet, or when the same ball is reselected, so the sound plays only on a real change.
    /// </summary>
    public void ChageBallSkin(cUI_BallSkinShopItem inSelectShopItem)
    {
        if (inSelectShopItem == null)
        {
            return;
        }

        if (_equipBallSkinShopItem == null)
        {
            return;
        }

        if (_equipBallSkinShopItem.GetBallID() == inSelectShopItem.GetBallID())
        {
            return;
        }

        // The old item is demoted before the field is reassigned, because after the swap it could
        // no longer be reached.
        _equipBallSkinShopItem.SetState(eBALL_SKIN_SHOP_ITEM_STATE.NORMAL);

        _equipBallSkinShopItem = inSelectShopItem;
        inSelectShopItem.SetState(eBALL_SKIN_SHOP_ITEM_STATE.EQUIP);

        cMonoSingleton<cBallManager>.Instance.ChangeBallSkin(_equipBallSkinShopItem.GetBallID());

        AudioController.Play("SFX_UI_Change");
    }

    /// <summary>
    /// One effect object is reused for every purchase. It is activated, moved to the bought item's
    /// world position, and played.
    /// </summary>
    public void PlayBallBuyEffect(Vector3 inPosition)
    {
        if (_ballSkinBuyEffect == null)
        {
            return;
        }

        _ballSkinBuyEffect.SetActive(true);
        _ballSkinBuyEffect.transform.position = inPosition;
        _ballSkinBuyEffect.Play(0.5f);
    }

    public void BackClick()
    {
        AudioController.Play("SFX_UI_Button_Common");
        cMonoSingleton<cUIManager_Game>.Instance.CloseUI(eUIKey.BALL_SKIN_SHOP);
    }

    /// <summary>
    /// Example: the popup opened with ball 3 and the player equipped ball 5, so 5 ≠ 3 and the event
    /// is sent with 5. Switching to 5 and back to 3 sends nothing.
    /// </summary>
    public override void OnRemove()
    {
        base.OnRemove();

        if (_initBallID != cMonoSingleton<cBallManager>.Instance.GetCurBall().GetBallID())
        {
            cSingleton<cCustomEventManager>.Instance.BallSkin_Play(cMonoSingleton<cBallManager>.Instance.GetCurBall().GetBallID());
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        _equipBallSkinShopItem = null;

        if (_ballSkinShopItemList != null)
        {
            // The items were instantiated by this popup, so their GameObjects are destroyed along
            // with it.
            for (int i = 0; i < _ballSkinShopItemList.Count; i++)
            {
                GameObject.Destroy(_ballSkinShopItemList[i].GameObject);
                _ballSkinShopItemList[i] = null;
            }

            _ballSkinShopItemList.Clear();
            _ballSkinShopItemList = null;
        }
    }
}
