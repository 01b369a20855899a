/*
 * Drives the lobby panel's free-reward box and a delayed hint object. OpenUI works out the
 * remaining cooldown from the stored last-claim timestamp. Update then counts down both that
 * cooldown and a two-second hint delay each frame. When the cooldown runs out, the box switches to
 * its ready state. Click_Reward then stamps and saves the current time, grants gold, restarts the
 * countdown and plays a tween that FinishRewardEffect hides again. Click_Country opens the ranking
 * only while the main state is LOBBY.
 */
using UnityEngine;
using System;

public class cUI_Main_Lobby : cMonoBehaviourBase
{
    [Space(5)]
    [Header("--- Property ---")]
    [SerializeField] private cUI_Main _parent = null;
    [SerializeField] private GameObject _rewardFinishGameObject = null;
    [SerializeField] private GameObject _rewardWaitGameObject = null;
    [SerializeField] private UILabel _lbRewardTime = null;
    [SerializeField] private UILabel _lbRewardEffect = null;

    [SerializeField] private GameObject _dragItGameObject = null;
    [SerializeField] private TweenPosition _rewardTweenPosition = null;

    /// <summary>
    /// Seconds left until the reward can be claimed. Exactly 0 marks it claimable and stops the
    /// countdown in UpdateRewardTime.
    /// </summary>
    private float _remainRewardTime = 0.0f;
    /// <summary>
    /// Seconds until the hint object appears. 0 means no delay is running.
    /// </summary>
    private float _dragItEnableTime = 0.0f;

    public void Create()
    {
    }

    public void OpenUI()
    {
        this.SetActive(true);

        // The hint starts hidden on each open and reappears once the delay set below has elapsed.
        _dragItGameObject.SetActive(false);

        this.SetRewardTime();

        _dragItEnableTime = 2.0f;
    }

    public void CloseUI()
    {
        this.SetActive(false);
    }

    private void SetRewardTime()
    {
        long binaryTime = cUserInfoData.GetRewardTimeBinary();

        DateTime lastRewardTime = DateTime.FromBinary(binaryTime);

        DateTime curTime = System.DateTime.Now;

        TimeSpan spanTime = curTime - lastRewardTime;

        // The time since the last claim is taken off the configured cooldown. For example, a
        // 600-second cooldown claimed 100 seconds ago leaves 500. A claim older than the cooldown
        // gives a negative value, which the next Update clamps to 0 and shows as ready.
        _remainRewardTime = cExcelDataManager.GameLevelData.rewardBoxCooldownSec - (float)spanTime.TotalSeconds;

        _rewardFinishGameObject.SetActive(false);
        _rewardWaitGameObject.SetActive(true);
    }

    private void SetRewardTimeText(double inRemainTime)
    {
        if (_lbRewardTime == null) return;

        string remainTimeString = string.Empty;
        // The cast truncates, so 59.7 seconds is shown as 59.
        cGameUtil.GetTimeToString_hms((int)inRemainTime, ref remainTimeString);
        _lbRewardTime.text = remainTimeString;
    }

    private void StartRewardEffect(int inGold)
    {
        if (_rewardTweenPosition == null) return;

        _lbRewardEffect.text = inGold.ToString();

        _rewardTweenPosition.gameObject.SetActive(true);
        _rewardTweenPosition.ResetToBeginning();
        _rewardTweenPosition.PlayForward();
    }

    public void FinishRewardEffect()
    {
        _rewardTweenPosition.gameObject.SetActive(false);
    }

    private void UpdateRewardTime()
    {
        // Skipped once the reward is ready, so the value stays at exactly 0 until the next claim.
        if (_remainRewardTime == 0.0f) return;

        _remainRewardTime -= Time.deltaTime;

        // Crossing below zero clamps the value and switches to the ready visuals. The label ends
        // up showing the touch prompt rather than a time.
        if (_remainRewardTime < 0)
        {
            _remainRewardTime = 0.0f;
            this.SetRewardTimeText(_remainRewardTime);
            _lbRewardTime.text = "TOUCH !";
            _rewardFinishGameObject.SetActive(true);
            _rewardWaitGameObject.SetActive(false);
        }
        else
        {
            this.SetRewardTimeText(_remainRewardTime);
        }
    }

    private void UpdateDragItEnableTime()
    {
        // Counts down only after OpenUI has started it. Zeroing it on expiry makes the hint switch
        // on just once per open.
        if (_dragItEnableTime == 0.0f) return;

        _dragItEnableTime -= Time.deltaTime;
        if (_dragItEnableTime < 0.0f)
        {
            _dragItGameObject.SetActive(true);
            _dragItEnableTime = 0.0f;
        }
    }

    private void Update()
    {
        this.UpdateRewardTime();
        this.UpdateDragItEnableTime();
    }

    public void Click_Reward()
    {
        AudioController.Play("SFX_UI_Button_Common");

        // Taps while the countdown is running do nothing. The reward is granted only once the
        // value has been clamped to exactly 0.
        if (_remainRewardTime != 0.0f) return;

        long curTime = System.DateTime.Now.ToBinary();

        // The new timestamp has to be stored before SetRewardTime reads it back, so the countdown
        // restarts at about the full cooldown.
        cUserInfoData.SetRewardTimeBinary(curTime);
        cSingleton<cSaveDataManager>.Instance.SaveData(cSaveDataKey.REWARD_TIME, curTime.ToString(), eSECURITY_TYPE.NONE);

        int rewardValue = cExcelDataManager.GameLevelData.rewardBoxValue;

        cSingleton<cGameManager>.Instance.AddGold(rewardValue);

        this.SetRewardTime();

        this.StartRewardEffect(rewardValue);

        AudioController.Play("SFX_UI_Coin_Give");
        cSingleton<cCustomEventManager>.Instance.GamePlay_FreeReward();
        cSingleton<cCustomEventManager>.Instance.Gold_EarnFreeReward(rewardValue);
    }

    public void Click_Country()
    {
        AudioController.Play("SFX_UI_Button_Common");

        if (cSingleton<cMainManager>.Instance.GetCurStateKey() != eMAIN_STATE.LOBBY) return;

        cSingleton<cGameManager>.Instance.OpenRanking(false);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
    }
}
