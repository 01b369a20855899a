/*
 * Fills the ranking popup from a ranking response: top entries go into a fixed array of top slots,
 * the rest into a reused list of row items under a scroll grid. Rows persist across calls, and new
 * ones are instantiated from the prefab only when a response holds more entries than rows exist.
 * The grid is laid out again after each fill. OnCreate must run before InitRankingInfoData because
 * it creates the row list, and OnDestroy destroys every created row.
 */
using UnityEngine;
using System.Collections.Generic;

public class cUI_Ranking : cUIBase
{
    [Space(5)]
    [Header("--- Property ---")]
    [SerializeField] private UIGrid _scrollViewGrid = null;
    [SerializeField] private GameObject _rankingItem = null;
    [SerializeField] private cUI_RankTop[] _rankTopUIArray = null;

    /// <summary>
    /// Rows made by CreateRankingItem; the list only grows while the popup lives.
    /// </summary>
    private List<cUI_RankingItem> _rankingItemList = null;

    public override void OnCreate()
    {
        base.OnCreate();
        
        _uiKey = eUIKey.RANKING;

        _popupType = eUI_POPUP_TYPE.SUB;

        if (_rankingItemList == null)
        {
            _rankingItemList = new List<cUI_RankingItem>();
        }
    }

    private void CreateRankingItem(cWebPacketRankingIfo inRankingData)
    {
        if (_rankingItem == null) return;
        if (inRankingData == null) return;

        // Each row is a copy of the prefab; if the copy lacks cUI_RankingItem it is destroyed and
        // nothing is added to the list.
        GameObject rankItemObj = Instantiate(_rankingItem);
        if (rankItemObj == null) return;

        cUI_RankingItem scriptRankingItem = rankItemObj.GetComponent<cUI_RankingItem>();
        if (scriptRankingItem == null)
        {
            Destroy(rankItemObj);
            rankItemObj = null;
            return;
        }

        // Setting Transform.parent keeps the world transform, so local scale is reset to one to
        // match the grid.
        scriptRankingItem.Transform.parent = _scrollViewGrid.transform;

        scriptRankingItem.Transform.localScale = Vector3.one;

        // 초기화
        scriptRankingItem.Create(this);
        // Create links the row to this popup before Init loads its data.
        scriptRankingItem.Init(inRankingData);

        _rankingItemList.Add(scriptRankingItem);
    }

    public override void OnInit()
    {
        base.OnInit();
    }

    public void InitRankingInfoData(cPacketResGetRanking inRankingPacketData)
    {
        // TOP IN
        int tempTopListCount = inRankingPacketData.body.topRankingList.Count;
        // Top entries fill _rankTopUIArray by index, so entry 0 goes to slot 0.
        for (int index = 0; index < tempTopListCount; index++)
        {
            _rankTopUIArray[index].Init(inRankingPacketData.body.topRankingList[index]);
        }

        // 랭킹조회
        int tempRankingListCount = inRankingPacketData.body.rankingList.Count;
        for (int index = 0; index < tempRankingListCount; index++)
        {
            // E.g. with 3 rows left from an earlier fill and 5 entries now, rows 0 to 2 are
            // re-initialised and rows for entries 3 and 4 are instantiated.
            if (index >= _rankingItemList.Count)
            {
                this.CreateRankingItem(inRankingPacketData.body.rankingList[index]);
            }
            else
            {
                _rankingItemList[index].Init(inRankingPacketData.body.rankingList[index]);
            }
        }

        // Lays the grid out again so added or changed rows get their positions.
        _scrollViewGrid.Reposition();
    }

    private void InitRankTop()
    {
    }

    public void BackClick()
    {
        AudioController.Play("SFX_UI_Button_Common");
        cMonoSingleton<cUIManager_Game>.Instance.CloseUI(eUIKey.RANKING);
    }

    public override void OnRemove()
    {
        base.OnRemove();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        if (_rankingItemList != null)
        {
            int tempItemCount = _rankingItemList.Count;
            for (int index = 0; index < tempItemCount; index++)
            {
                // Each row's GameObject is destroyed and its slot nulled before the list is
                // cleared and dropped.
                Destroy(_rankingItemList[index].GameObject);
                _rankingItemList[index] = null;
            }
            _rankingItemList.Clear();
            _rankingItemList = null;
        }
    }
}
