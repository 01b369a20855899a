/*
 * Shows one ranking row. Init copies the rank, nickname and score into labels, looks up a flag
 * sprite when the country ID is nonzero, and turns on a highlight frame for the player's own
 * entry.
 */
using UnityEngine;

public class cUI_RankingItem : cMonoBehaviourBase
{
    [Space(5)]
    [Header("--- Property ---")]
    [SerializeField] private UILabel _rankLabel = null;
    [SerializeField] private UILabel _nameLabel = null;
    [SerializeField] private UILabel _scoreLabel = null;
    [SerializeField] private UI2DSprite _flagSprite = null;
    [SerializeField] private GameObject _myFrameObject = null;

    protected override void Awake()
    {
        base.Awake();
    }

    public void Create(cUI_Ranking inParent)
    {
    }

    public void Init(cWebPacketRankingIfo inRankingData)
    {
        _rankLabel.text = inRankingData.rank.ToString();
        _nameLabel.text = inRankingData.profile.nickname;
        _scoreLabel.text = inRankingData.score.ToString();
        // Cleared first, so a row with no flag, or whose sprite fails to load, shows nothing
        // instead of a flag left over from an earlier call.
        _flagSprite.sprite2D = null;
        int tempFlagID = inRankingData.profile.country;
        // A country ID of 0 skips the flag lookup entirely.
        if (tempFlagID != 0)
        {
            cFlagData flagData = cExcelDataManager.GetFlagData(tempFlagID);
            Sprite loadSprite = cSingleton<cSpriteResourceManager>.Instance.GetSprite(flagData.flagResourceFile);
            if (loadSprite != null)
            {
                _flagSprite.sprite2D = loadSprite;
            }
        }

        _myFrameObject.SetActive(inRankingData.myRanking);
    }

    public void Remove()
    {
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
    }
}
