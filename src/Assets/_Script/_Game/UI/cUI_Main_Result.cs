/*
 * Fills in the end-of-game result panel and settles its rewards when opened. OpenUI reads the
 * run's score, converts it to gold and adds it, then compares the score with the stored best. Only
 * a strictly higher score updates and saves the best, shows the best sprite with the parent's
 * effect and sends a ranking request. Analytics events follow, using the best score as it stands
 * after that check. The buttons return to the lobby or ask the parent to share a screenshot.
 */
using UnityEngine;

public class cUI_Main_Result : cMonoBehaviourBase
{
    [Space(5)]
    [Header("--- Property ---")]
    [SerializeField] private cUI_Main _parent = null;
    [SerializeField] private UISprite _resultBestSprite = null;
    [SerializeField] private UILabel _resultScoreLabel = null;
    [SerializeField] private UILabel _resultEarnedLabel = null;
    [SerializeField] private UISprite _resultEarnedSprite = null;

    public void Create()
    {
    }

    public void OpenUI()
    {
        this.SetActive(true);

        int score = cInGameInfoData.GetScore();

        this.SetResultScoreText(score);

        // score / 10 is integer division, so 257 gives 25 gold and any score below 10 gives none.
        int gold = (int)Mathf.Floor(score / 10);
        cSingleton<cGameManager>.Instance.AddGold(gold);
        this.SetEarnedText(gold);

        int bestScore = cUserInfoData.GetBestScore();

        // A score equal to the stored best does not count as a new record.
        if (score > bestScore)
        {
            bestScore = score;

            cUserInfoData.SetBestScore(bestScore);
            cSingleton<cSaveDataManager>.Instance.SaveData(cSaveDataKey.BEST_SCORE, bestScore, eSECURITY_TYPE.AES_256);

            _resultBestSprite.gameObject.SetActive(true);
            _parent.PlayBestScoreEffect(_resultBestSprite.transform.localPosition);

            // The ranking request is sent only on a new best, not after every run.
            cSingleton<cWebPacketHandler>.Instance.Req_SetRanking(bestScore, null);
        }
        else
        {
            _resultBestSprite.gameObject.SetActive(false);
        }

        // GA
        cSingleton<cCustomEventManager>.Instance.GamePlay_PlayScore(score);
        cSingleton<cCustomEventManager>.Instance.GamePlay_PlayBestScore(bestScore);
        cSingleton<cCustomEventManager>.Instance.Gold_EarnGamePlay(gold);
        cSingleton<cCustomEventManager>.Instance.Game_End();
    }

    public void CloseUI()
    {
        this.SetActive(false);
    }

    private void SetResultScoreText(int inScore)
    {
        if (_resultScoreLabel == null) return;

        _resultScoreLabel.text = inScore.ToString();
    }

    private void SetEarnedText(int inGold)
    {
        if (_resultEarnedLabel == null) return;

        _resultEarnedLabel.text = inGold.ToString();

        // Resizing first makes width reflect the new text before the positions are computed.
        _resultEarnedLabel.AssumeNaturalSize();

        // The gap is half the label width plus half the sprite width plus 4. For example, label
        // width 40 and sprite width 20 give 34, so the sprite moves to x = -34 and the label to x
        // = 17.
        float gap = _resultEarnedLabel.width * 0.5f + _resultEarnedSprite.width * 0.5f + 4.0f;
        
        _resultEarnedSprite.transform.localPosition = new Vector3(-gap, _resultEarnedSprite.transform.localPosition.y, 0.0f);

        float halfGap = gap * 0.5f;
        _resultEarnedLabel.transform.localPosition = new Vector3(halfGap, _resultEarnedLabel.transform.localPosition.y, 0.0f);
    }

    public void Click_Home()
    {
        AudioController.Play("SFX_UI_Button_Common");
        // The game state is cleared before the main state switches back to the lobby.
        cSingleton<cGameManager>.Instance.ChangeState(eGAME_STATE.NONE);
        cSingleton<cMainManager>.Instance.ChangeState(eMAIN_STATE.LOBBY);
        cSingleton<cCustomEventManager>.Instance.GamePlay_Restart();
        cSingleton<cCustomEventManager>.Instance.GameResult_Restart();
    }

    public void Click_Share()
    {
        AudioController.Play("SFX_UI_Button_Common");
        // Taps while a share is still in progress are ignored, so only one share runs at a time.
        if (_parent.IsShareProgress() == true) return;

        _parent.ShareScreenShot("Result Share !!!");
        cSingleton<cCustomEventManager>.Instance.GameResult_Share();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
    }
}
