/*
 * Fills one ranking row with the nickname, score and a country flag looked up through the flag
 * table and the sprite manager, and drops the sprite reference when the row is destroyed.
 */
using UnityEngine;

public class cUI_RankTop : cMonoBehaviourBase
{
    [Space(5)]
    [Header("--- Property ---")]
    [SerializeField]
    private UILabel    _nameLabel  = null;
    [SerializeField]
    private UILabel    _scoreLabel = null;
    [SerializeField]
    private UI2DSprite _flagSprite = null;

    protected override void Awake()
    {
        base.Awake();
    }

    public void Init(cWebPacketRankingIfo inRankingData)
    {
        _nameLabel.text    = inRankingData.profile.nickname;
        _scoreLabel.text   = inRankingData.score.ToString();

        // Cleared first so a row given an entry with country 0, or whose sprite is not found,
        // shows no flag instead of the one it showed before.
        _flagSprite.sprite2D = null;
        int         flagID = inRankingData.profile.country;
        if (flagID != 0)
        {
            cFlagData   flagData   = cExcelDataManager.GetFlagData(flagID);
            Sprite      flagSprite = cSingleton<cSpriteResourceManager>.Instance.GetSprite(flagData.flagResourceFile);
            if (flagSprite != null)
            {
                _flagSprite.sprite2D = flagSprite;
            }
        }
    }

    public void Remove()
    {

    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        if (_flagSprite != null)
        {
            _flagSprite.sprite2D = null;
        }
    }
}
