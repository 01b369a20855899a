/*
 * Drives one ball-skin entry in the shop. Create stores the parent and data and loads the image.
 * Init sets the price text and a LOCK or NORMAL state from saved lock data. SetState chooses which
 * of three overlay objects is visible and tints the sprite. A click either asks the parent to
 * equip the skin (NORMAL) or, when the skin is locked and there is enough gold, buys it: gold is
 * subtracted, the skin is unlocked and saved, it is equipped through the parent, and events are
 * sent.
 */
using UnityEngine;
using System.Text;

public class cUI_BallSkinShopItem : cMonoBehaviourBase
{
    [Space(5)]
    [Header("--- Property ---")]
    [SerializeField] private UI2DSprite _ballSkinSprite = null;
    [SerializeField] private UILabel _priceLabel = null;
    [SerializeField] private UISprite _goldSprite = null;
    [SerializeField] private GameObject _normalObject = null;
    [SerializeField] private GameObject _equipObject = null;
    [SerializeField] private GameObject _lockObject = null;
    private cBallData _ballExcelData = null;
    private cUI_BallSkinShop _parent = null;
    /// <summary>
    /// The state BallClick branches on; it starts as LOCK and is updated by every SetState call.
    /// </summary>
    private eBALL_SKIN_SHOP_ITEM_STATE _curState = eBALL_SKIN_SHOP_ITEM_STATE.LOCK;

    protected override void Awake()
    {
        base.Awake();
    }

    public void Create(cUI_BallSkinShop inParent, cBallData inBallExcelData)
    {
        _parent = inParent;
        _ballExcelData = inBallExcelData;

        LoadBallSkinSprite();
    }


    public void LoadBallSkinSprite()
    {
        if (_ballSkinSprite == null)
        {
            return;
        }

        if (_ballExcelData == null)
        {
            return;
        }

        // The resource path is "Ball/Images/" followed by the data's shop resource name.
        StringBuilder sb = new StringBuilder();
        sb.Length = 0;
        sb.Append("Ball/Images/");
        sb.Append(_ballExcelData.shopResourceName);

        Sprite loadBallSkinSprite = cResourceManager.LoadResource<Sprite>(sb.ToString());
        // If the load fails, the sprite from the prefab is left in place.
        if (loadBallSkinSprite == null)
        {
            return;
        }

        _ballSkinSprite.sprite2D = loadBallSkinSprite;
    }

    /// <summary>
    /// Requires Create first, because _ballExcelData is read here without a null check.
    /// </summary>
    public void Init()
    {
        SetPriceText(_ballExcelData.price);

        if (cUserInfoData.GetBallSkinLockData(_ballExcelData.id))
        {
            SetState(eBALL_SKIN_SHOP_ITEM_STATE.LOCK);
        }
        else
        {
            SetState(eBALL_SKIN_SHOP_ITEM_STATE.NORMAL);
        }
    }

    /// <summary>
    /// All three overlays are hidden first, so a known state leaves exactly one visible. Any other
    /// value leaves all three hidden and the tint unchanged, but that value is still recorded in
    /// _curState.
    /// </summary>
    public void SetState(eBALL_SKIN_SHOP_ITEM_STATE inState)
    {
        _normalObject.SetActive(false);
        _equipObject.SetActive(false);
        _lockObject.SetActive(false);

        switch(inState)
        {
            case eBALL_SKIN_SHOP_ITEM_STATE.NORMAL:
                _ballSkinSprite.color = Color.white;
                _normalObject.SetActive(true);
                break;
            case eBALL_SKIN_SHOP_ITEM_STATE.EQUIP:
                _ballSkinSprite.color = Color.white;
                _equipObject.SetActive(true);
                break;
            case eBALL_SKIN_SHOP_ITEM_STATE.LOCK:
                // The black tint draws a locked skin as a silhouette.
                _ballSkinSprite.color = Color.black;
                _lockObject.SetActive(true);
                break;
        }

        _curState = inState;
    }

    public int GetBallID()
    {
        return _ballExcelData.id;
    }

    /// <summary>
    /// Centres the gold icon and the price as a pair. Example: a label width of 40 and an icon
    /// width of 20 give a gap of 20 + 10 + 2 = 32, so the icon goes to x = -32 and the label to x =
    /// 16.
    /// </summary>
    private void SetPriceText(int inPrice)
    {
        if (_priceLabel == null)
        {
            return;
        }

        _priceLabel.text = inPrice.ToString();
        // Resizes the label to fit its text, so the width used below is the width of the text.
        _priceLabel.AssumeNaturalSize();

        float gap = _priceLabel.width * 0.5f + _goldSprite.width * 0.5f + 2f;

        _goldSprite.transform.localPosition = new Vector3(-gap, _goldSprite.transform.localPosition.y, 0f);

        float halfGap = gap * 0.5f;
        _priceLabel.transform.localPosition = new Vector3(halfGap, _priceLabel.transform.localPosition.y, 0f);
    }

    public void BallClick()
    {
        AudioController.Play("SFX_UI_Button_Common");

        // An EQUIP item does nothing beyond the click sound.
        if (_curState == eBALL_SKIN_SHOP_ITEM_STATE.NORMAL)
        {
            _parent.ChageBallSkin(this);
        }
        else if (_curState == eBALL_SKIN_SHOP_ITEM_STATE.LOCK)
        {
            //구매 갯씽
            int userGold = cUserInfoData.GetGold();
            // With too little gold, the purchase is refused silently and the item stays LOCK.
            if (userGold < _ballExcelData.price)
            {
                return;
            }
            AudioController.Play("SFX_UI_Purchase");
            _parent.PlayBallBuyEffect(_ballSkinSprite.transform.position);
            //골드 차감
            cSingleton<cGameManager>.Instance.SubGold(_ballExcelData.price);
            //구매 완료한 공 상태로 변경
            SetState(eBALL_SKIN_SHOP_ITEM_STATE.EQUIP);
            // The parent demotes its previously equipped item and tells the ball manager about
            // this ball; if the parent has no equipped item, it returns without doing either.
            _parent.ChageBallSkin(this);
            //잠금 해제
            cUserInfoData.SetBallSkinLockData(_ballExcelData.id, false);
            // The lock flag is cleared in memory first, so the save that follows includes this
            // purchase.
            cSingleton<cSaveDataManager>.Instance.SaveBallSkinLockData();
            //이벤트
            cSingleton<cCustomEventManager>.Instance.BallSkin_Skin(_ballExcelData.id);
            cSingleton<cCustomEventManager>.Instance.Gold_BallPurchase(_ballExcelData.price);
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        _parent = null;
        _ballExcelData = null;
    }
}
