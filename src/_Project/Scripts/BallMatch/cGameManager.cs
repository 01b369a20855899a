/*
 * Runs one round of the ball-shooting game. It owns a state machine whose states create waves,
 * take input, play shots and show the result, and it exposes the timer, score, gold and ranking
 * operations that those states and the UI call. Initialize must run first, because it builds the
 * state machine and caches the main UI that most methods write to. Swipe input goes from
 * SetInputStart into InputProcess, which turns a long enough drag into a direction, switches to
 * PLAY and asks the ball manager to shoot. A shared countdown timer drains faster in higher waves,
 * decides whether a combo counts, and sends the game to RESULT when it runs out.
 */
using System;
using UnityEngine;

public class cGameManager : cSingleton<cGameManager>
{
    // private variable ----------------------------------------------------------
    private cGameStateMachine _stateMachine = null;

    /// <summary>
    /// True from a press until either its release or the shot it triggers; InputProcess ignores
    /// drags while this is false.
    /// </summary>
    private bool _isInputStart = false;

    /// <summary>
    /// Full timer length, read from level data in InitGamePlayTime; the progress bar shows
    /// _gamePlayTime divided by this value.
    /// </summary>
    private float _gamePlayMaxTime = 0f;
    private float _gamePlayTime = 0f;
    /// <summary>
    /// Combo window as fractions of the full timer: the start comes from a percentage in level
    /// data, and SetComboRate sets the end to 1.
    /// </summary>
    private float _comboStartRate = 0f;
    private float _comboEndRate = 0f;

    /// <summary>
    /// Minimum drag length, twice the level's input size; InputProcess compares it squared.
    /// </summary>
    private float _inputDist = 0f;

    /// <summary>
    /// Cached in Initialize; only DecreaseGamePlayTime and GamePlayTimeUpdate check it for null, so
    /// the other methods that write to the UI need Initialize to have run.
    /// </summary>
    private cUI_Main _mainUI = null;

    //-------------------------------------------------------------------------------

    // public function -----------------------------------------------------------
    public void Initialize()
    {
        // An existing machine is kept, so calling Initialize again only refreshes the cached main
        // UI.
        if(_stateMachine == null) {
            _stateMachine = new cGameStateMachine(this);
        }

        _mainUI = cUIManager_Game.Instance.GetUI<cUI_Main>(eUIKey.MAIN);
    }

    public void SetInputStart(bool inIsInputStart)
    {
        _isInputStart = inIsInputStart;

        // A press enters INPUT only from STANDBY, so a press during PLAY, CREATE or RESULT changes
        // only the flag. For example, inputSize 50 gives a 100-unit drag threshold.
        if(_isInputStart) {
            _inputDist = cExcelDataManager.GameLevelData.inputSize * 2; 

            if(GetCurStateKey() == eGAME_STATE.STANDBY){
                ChangeState(eGAME_STATE.INPUT);       
            }
        }
        else {
            // A release returns to STANDBY only if no shot happened, because a shot has already
            // moved the state to PLAY.
            if(GetCurStateKey() == eGAME_STATE.INPUT) {
                ChangeState(eGAME_STATE.STANDBY);       
            }
        }
    }

    public void InputProcess(Vector3 inStartInputPosition, Vector3 inCurInputPosition)
    {
        // Both the INPUT state and the press flag must hold; the flag is cleared after a shot, so
        // one press fires at most once.
        if(GetCurStateKey() != eGAME_STATE.INPUT) {
            return;
        }


        if(!_isInputStart) {
            return;
        }

        Vector3 dragVector = inCurInputPosition - inStartInputPosition;
        // Comparing squared lengths avoids a square root. With a threshold of 100, a drag of (60,
        // -80) has a squared length of 10000, which is not greater than 10000, so it does not
        // trigger yet.
        float checkDist = _inputDist * _inputDist;

        if(dragVector.sqrMagnitude > checkDist) {
            eDIRECTION_TYPE directionType = GetMoveDirectionType(dragVector);

            // In the lobby only a downward swipe starts play, and the main state switches to GAME
            // first. Any other direction returns early with the press flag still set, so the same
            // press can still trigger if the drag later turns downward.
            if(cMainManager.Instance.GetCurStateKey() == eMAIN_STATE.LOBBY) {
                if(directionType != eDIRECTION_TYPE.DOWN) {
                    return;
                }
        
                cMainManager.Instance.ChangeState(eMAIN_STATE.GAME);
            }
            
            // Setting PLAY also blocks further InputProcess calls until the game is back in INPUT.
            cGameManager.Instance.ChangeState(eGAME_STATE.PLAY);
            cBallManager.Instance.Shoot(directionType);

            _isInputStart = false;
        }
    }

    /// <summary>
    /// Maps the Atan2 angle in degrees to four sectors: DOWN strictly between -135 and -45, RIGHT
    /// from -45 to 45 inclusive, UP strictly between 45 and 135, and LEFT for the rest, including
    /// exactly 135, -135 and 180. For example, (0, -10) gives -90 and so DOWN, while (10, 10) gives
    /// 45 and so RIGHT.
    /// </summary>
    private eDIRECTION_TYPE GetMoveDirectionType(Vector3 inDragVector)
    {
        // 드래그 벡터의 각도를 계산
        float angle = Mathf.Atan2(inDragVector.y, inDragVector.x) * Mathf.Rad2Deg;

        eDIRECTION_TYPE dirType = eDIRECTION_TYPE.NONE;
        if(angle > -135f && angle < -45f){
            dirType = eDIRECTION_TYPE.DOWN;
        }else if(angle >= -45f && angle <= 45f){
            dirType = eDIRECTION_TYPE.RIGHT;
        }else if(angle > 45f && angle < 135f){
            dirType = eDIRECTION_TYPE.UP;
        }else{
            dirType = eDIRECTION_TYPE.LEFT;
        }

        return dirType;
    }

    public void SetGold(int inGold)
    {
        // Each gold method updates the in-memory balance, saves it at once under the gold key with
        // the AES_256 security type, then refreshes the gold text.
        cUserInfoData.SetGold(inGold);
        cSaveDataManager.Instance.SaveData(cSaveDataKey.GOLD, inGold, eSECURITY_TYPE.AES_256);

        _mainUI.SetGoldText(inGold);
    }

    public int SubGold(int inGold)
    {
        // cUserInfoData clamps the balance at zero, so 20 gold minus 30 saves and returns 0.
        int result = cUserInfoData.SubGold(inGold);
        cSaveDataManager.Instance.SaveData(cSaveDataKey.GOLD, result, eSECURITY_TYPE.AES_256);

        _mainUI.SetGoldText(result);

        return result;
    }

    public int AddGold(int inGold)
    {
        // The total has no upper cap; the returned value is the one that was saved and shown.
        int result = cUserInfoData.AddGold(inGold);
        cSaveDataManager.Instance.SaveData(cSaveDataKey.GOLD, result, eSECURITY_TYPE.AES_256);

        _mainUI.SetGoldText(result);

        return result;
    }
    
    public void SetGameScore(int inCurScore, int inComboCount)
    {
        cInGameInfoData.SetScore(inCurScore);

        // The test is strictly greater, so tying the best score is not a new best.
        if(inCurScore > cInGameInfoData.GetBestScore()) {
            cInGameInfoData.SetBestScore(inCurScore);
            
            // The effect plays only when IsBestSprite reports false, and the sprite is then
            // enabled on every new best.
            if(_mainUI.InGameUI.IsBestSprite() == false) {
                _mainUI.PlayBestScoreEffect(_mainUI.InGameUI.GetBestSpritePosition());
            }
            
            _mainUI.InGameUI.EnableBestSprite();
        }

        // The best score text is refreshed on every call, whether or not there is a new best.
        _mainUI.SetBestScoreText(cInGameInfoData.GetBestScore());

        _mainUI.InGameUI.SetInGameScoreText(inCurScore);

        // A zero combo shows no combo text; the count SFX plays either way.
        if(inComboCount != 0) {
            _mainUI.InGameUI.PlayComboTextEffect(inComboCount);
        }

        AudioController.Play("SFX_Count");
    }

    public void InitGamePlayTime()
    {
        // A round starts with a full timer and a zero combo count, then the progress bar's combo
        // band is sized.
        _gamePlayMaxTime = cExcelDataManager.GameLevelData.timerDefault;
        _gamePlayTime = _gamePlayMaxTime;

        cInGameInfoData.SetComboCount(0);

        // combo time
        SetComboRate();
        _mainUI.InGameUI.InitTimeProgressBar(_comboStartRate, _comboEndRate);
    }

    private void SetComboRate()
    {
        // Level data holds a percentage: comboStartRate 70 gives 0.7, so the combo window is the
        // top 30 percent of the timer.
        _comboStartRate = cExcelDataManager.GameLevelData.comboStartRate * 0.01f;
        _comboEndRate = 1f;
    }

    public void IncreaseGamePlayTime(float inTime)
    {
        _gamePlayTime += inTime;

        // Check Combo Limit
        if(_gamePlayTime > _gamePlayMaxTime) {
            _gamePlayTime = _gamePlayMaxTime;
            
            SetComboRate();
            _mainUI.InGameUI.InitTimeProgressBar(_comboStartRate, _comboEndRate);   
        }

        // The bar value is the fraction of time left, from 0 to 1 after clamping.
        _mainUI.InGameUI.SetTimeProgressBar(_gamePlayTime / _gamePlayMaxTime, _comboStartRate);
    }

    public void DecreaseGamePlayTime(float inTime)
    {
        _gamePlayTime -= inTime;

        // The time is clamped at zero here; the switch to RESULT happens in the next
        // GamePlayTimeUpdate.
        if(_gamePlayTime < 0f) {
            _gamePlayTime = 0f;
        }

        if(_mainUI != null) {
            _mainUI.InGameUI.SetTimeProgressBar(_gamePlayTime / _gamePlayMaxTime, _comboStartRate);
        }
    }

    public void GamePlayTimeUpdate()
    {
        // The timer is frozen during RESULT and CLEAR.
        if(GetCurStateKey() == eGAME_STATE.RESULT || GetCurStateKey() == eGAME_STATE.CLEAR) {
            return;
        }

        // This is where the timer sends the game to RESULT; the time is zeroed first because the
        // drain below can overshoot past zero.
        if(_gamePlayTime <= 0f) {
            _gamePlayTime = 0f;

            ChangeState(eGAME_STATE.RESULT);
            return;
        }

        int tWave = cInGameInfoData.GetGameWave();
        // The drain multiplier grows with the square of the wave and is capped by timerApplyLimit.
        // With timerApplyRate 0.01 at wave 3 it is 1 + 9 × 0.01 = 1.09; at wave 20 it would be 5
        // unless the limit is lower.
        float tWaveValue = Mathf.Pow(tWave, 2);
        float tWaveDecNumber = 1 + (tWaveValue * cExcelDataManager.GameLevelData.timerApplyRate);

        if(tWaveDecNumber > cExcelDataManager.GameLevelData.timerApplyLimit) {
            tWaveDecNumber = cExcelDataManager.GameLevelData.timerApplyLimit;
        }

        // The drain scales with the game clock's delta time, so this must be called every frame
        // for the timer to run at the intended speed.
        _gamePlayTime -= tWaveDecNumber * cTime.GameTime.DeltaTime;

        if(_mainUI != null) {
            _mainUI.InGameUI.SetTimeProgressBar(_gamePlayTime / _gamePlayMaxTime, _comboStartRate);
        }
    }

    public bool IsCombo()
    {
        // A combo counts while the remaining time lies in the inclusive window; with a maximum of
        // 10 and a start rate of 0.7, times from 7 to 10 count.
        float tMaxTimeForRate = _gamePlayMaxTime * _comboStartRate;
        float tMaxTimeForEndRate = _gamePlayMaxTime * _comboEndRate;

        if(_gamePlayTime >= tMaxTimeForRate && _gamePlayTime <= tMaxTimeForEndRate) {
            return true;
        }

        return false;
    }

    public void OpenRanking(bool inIsFirst = false)
    {
        // Unless the call is marked as the first open, a flag ID of 0 sends the player to country
        // selection instead of requesting rankings.
        if(inIsFirst == false) {
            if(cUserInfoData.GetFlagID() == 0) {
                cUIManager_Game.Instance.OpenUI(eUIKey.COUNTRY);
            }
            else {
                cWebPacketHandler.Instance.Req_GetRanking(cUserInfoData.GetBestScore(), ResGetRanking);
            }
        }
        else {
            cWebPacketHandler.Instance.Req_GetRanking(cUserInfoData.GetBestScore(), ResGetRanking);
        }
    }

    private void ResGetRanking(bool inIsReciveResult, cPacketResGetRanking inResData)
    {
        // The indicator is closed first, whatever the outcome.
        cUIManager_Game.Instance.CloseUI(eUIKey.INDICATOR);
    
        if(inIsReciveResult) {
            // resultCode 1 is the only success; any other code, or a failed receive, shows the
            // same retry popup.
            if(inResData.header.resultCode == 1) {
                cUI_Ranking tRankingUI = cUIManager_Game.Instance.OpenUI<cUI_Ranking>(eUIKey.RANKING);
                tRankingUI.InitRankingInfoData(inResData);
            }
            else {
                cUI_CommonPopup tOkPopup = cUIManager_Game.Instance.OpenUI<cUI_CommonPopup>(eUIKey.COMMON_POPUP);
                tOkPopup.InitPopup(eCOMMON_POPUP_BTN_TYPE.ONE, "Cannot connect to server.\n Please try again later.", null, null);
            }
        }
        else {
            cUI_CommonPopup tOkPopup = cUIManager_Game.Instance.OpenUI<cUI_CommonPopup>(eUIKey.COMMON_POPUP);
            tOkPopup.InitPopup(eCOMMON_POPUP_BTN_TYPE.ONE, "Cannot connect to server.\n Please try again later.", null, null);
        }
    }

    public void Update()
    {
        // Passes the tick to the state machine; this does nothing before Initialize or after
        // Destroy.
        if(_stateMachine != null) {
            _stateMachine.Update();
        }
    }

    public void Destroy()
    {
        // After Destroy, ChangeState is ignored and state keys read NONE until Initialize builds a
        // new machine.
        if(_stateMachine != null) {
            _stateMachine.Destroy();
            _stateMachine = null;
        }

        _mainUI = null;
    }

    public void ChangeState(eGAME_STATE inStateKey, Action inEndEventCallback = null)
    {
        if(_stateMachine == null) {
            return;
        }
        
        // The enum value serves as the index into the machine's state array, and the callback is
        // passed through unchanged.
        _stateMachine.ChangeState((int)inStateKey, inEndEventCallback);
    }

    public cState<cGameManager> GetCurState(eGAME_STATE inStateKey)
    {
        if(_stateMachine == null) {
            return null;
        }
        
        return _stateMachine.GetCurState();
    }

    public eGAME_STATE GetCurStateKey()
    {
        if(_stateMachine == null) {
            return eGAME_STATE.NONE;
        }
        
        return (eGAME_STATE)_stateMachine.GetCurStateKey();
    }

    public eGAME_STATE GetPrevStateKey()
    {
        if(_stateMachine == null) {
            return eGAME_STATE.NONE;
        }
        
        return (eGAME_STATE)_stateMachine.GetPrevStateKey();
    }
    //-------------------------------------------------------------------------------
}

/// <summary>
/// Pause after a clear: removes the keeper on entry, then moves to CREATE after more than half a
/// second of game time.
/// </summary>
public class cGameState_Clear : cState<cGameManager>
{
    // private variable ----------------------------------------------------------
    private float _time = 0f;

    //-------------------------------------------------------------------------------
    
    /// <summary>
    /// state construct
    /// </summary>
    /// <param name="inParent"></param>
    public cGameState_Clear(cGameManager inParent) : base(inParent)
    {
    }

    /// <summary>
    /// state enter life event
    /// </summary>
    public override void OnEnter()
    {
        cKeeperManager.Instance.ExitKeeper();
        // Reset on every entry, because the same state object is reused for every wave.
        _time = 0f; 
    }

    /// <summary>
    /// state update life event
    /// </summary>
    public override void OnUpdate()
    {
        _time += cTime.GameTime.DeltaTime;

        if(_time > 0.5f) {
            _parent.ChangeState(eGAME_STATE.CREATE);
        }
    }

    /// <summary>
    /// state exit life event
    /// </summary>
    public override void OnExit()
    {
    }
}

/// <summary>
/// Builds the next wave, then switches to STANDBY from inside OnEnter.
/// </summary>
public class cGameState_Create : cState<cGameManager>
{
    /// <summary>
    /// state construct
    /// </summary>
    /// <param name="inParent"></param>
    public cGameState_Create(cGameManager inParent) : base(inParent)
    {
    }

    /// <summary>
    /// state enter life event
    /// </summary>
    public override void OnEnter()
    {
        int tWave = cInGameInfoData.IncreaseGameWave();

        // The keeper count rises when the wave passes a threshold that starts at extendPhaseFirst
        // and grows by extendPhaseNext for each extra keeper. With first 5 and next 3, a count of
        // 1 needs a wave above 5 and a count of 2 needs a wave above 8; the count stops at 4.
        int tCondition = (cInGameInfoData.GetKeeperCreateCount() - 1) * cExcelDataManager.GameLevelData.extendPhaseNext + cExcelDataManager.GameLevelData.extendPhaseFirst;
        
        if(tWave > tCondition) {
            cInGameInfoData.IncreaseKeeperCreateCount();
        }

        cKeeperManager.Instance.IncreaseColorCount();
        cKeeperManager.Instance.CreateKeeper();
        
        cBallManager.Instance.ResetBall(eDIRECTION_TYPE.NONE);

        _parent.ChangeState(eGAME_STATE.STANDBY);
    }

    /// <summary>
    /// state exit life event
    /// </summary>
    public override void OnExit()
    {
    }
}

/// <summary>
/// After a failed shot, resets the ball and returns to STANDBY without touching the timer, wave or
/// score.
/// </summary>
public class cGameState_Fail : cState<cGameManager>
{
    /// <summary>
    /// state construct
    /// </summary>
    /// <param name="inParent"></param>
    public cGameState_Fail(cGameManager inParent) : base(inParent)
    {
    }

    /// <summary>
    /// state enter life event
    /// </summary>
    public override void OnEnter()
    {
        cBallManager.Instance.ResetBall(eDIRECTION_TYPE.NONE);

        _parent.ChangeState(eGAME_STATE.STANDBY);
    }

    /// <summary>
    /// state exit life event
    /// </summary>
    public override void OnExit()
    {
    }
}

/// <summary>
/// Has no logic of its own; its key gates InputProcess and the release check in SetInputStart.
/// </summary>
public class cGameState_Input : cState<cGameManager>
{
    /// <summary>
    /// state construct
    /// </summary>
    /// <param name="inParent"></param>
    public cGameState_Input(cGameManager inParent) : base(inParent)
    {
    }

    /// <summary>
    /// state enter life event
    /// </summary>
    public override void OnEnter()
    {
    }

    /// <summary>
    /// state exit life event
    /// </summary>
    public override void OnExit()
    {
    }
}

/// <summary>
/// Does nothing on enter or exit; NONE is also the key the manager reports when no machine exists.
/// </summary>
public class cGameState_None : cState<cGameManager>
{

    /// <summary>
    /// state construct
    /// </summary>
    /// <param name="inParent"></param>
    public cGameState_None(cGameManager inParent) : base(inParent)
    {
    }

    /// <summary>
    /// state enter life event
    /// </summary>
    public override void OnEnter()
    {
    }

    /// <summary>
    /// state exit life event
    /// </summary>
    public override void OnExit()
    {
    }
}

/// <summary>
/// Has no logic of its own; InputProcess enters it when a shot fires, and while it is active swipes
/// are ignored.
/// </summary>
public class cGameState_Play : cState<cGameManager>
{
    /// <summary>
    /// state construct
    /// </summary>
    /// <param name="inParent"></param>
    public cGameState_Play(cGameManager inParent) : base(inParent)
    {
    }

    /// <summary>
    /// state enter life event
    /// </summary>
    public override void OnEnter()
    {
    }

    /// <summary>
    /// state exit life event
    /// </summary>
    public override void OnExit()
    {
    }
}

/// <summary>
/// Reached when the timer runs out: opens the result screen and plays the dead SFX, and the timer
/// stays frozen while this state is active.
/// </summary>
public class cGameState_Result : cState<cGameManager>
{
    /// <summary>
    /// state construct
    /// </summary>
    /// <param name="inParent"></param>
    public cGameState_Result(cGameManager inParent) : base(inParent)
    {
    }

    /// <summary>
    /// state enter life event
    /// </summary>
    public override void OnEnter()
    {
        cUI_Main UI = cUIManager_Game.Instance.GetUI<cUI_Main>(eUIKey.MAIN);
        UI.OpenResultUI();

        AudioController.Play("SFX_Dead");
    }

    /// <summary>
    /// state exit life event
    /// </summary>
    public override void OnExit()
    {
    }
}

/// <summary>
/// Idle state between shots: a press moves from here to INPUT, and Create and Fail both return
/// here.
/// </summary>
public class cGameState_Standby : cState<cGameManager>
{
    /// <summary>
    /// state construct
    /// </summary>
    /// <param name="inParent"></param>
    public cGameState_Standby(cGameManager inParent) : base(inParent)
    {
    }

    /// <summary>
    /// state enter life event
    /// </summary>
    public override void OnEnter()
    {
    }

    /// <summary>
    /// state exit life event
    /// </summary>
    public override void OnExit()
    {
    }
}

/// <summary>
/// Fills one state object per key, indexed by the enum value, in an array sized by MAX; every key
/// the manager switches to needs an entry here.
/// </summary>
public class cGameStateMachine : cStateMachine<cGameManager>
{
    /// <summary>
    /// state machine construct
    /// </summary>
    /// <param name="inParent"></param>
    public cGameStateMachine(cGameManager inParent) : base(inParent)
    {
        // The array is created here only if the base class has not already created one.
        if(_stateArray == null) {
            _stateArray = new cState<cGameManager>[(int)eGAME_STATE.MAX];
        }

        _stateArray[(int)eGAME_STATE.NONE] = new cGameState_None(inParent);
        _stateArray[(int)eGAME_STATE.STANDBY] = new cGameState_Standby(inParent);
        _stateArray[(int)eGAME_STATE.INPUT] = new cGameState_Input(inParent);
        _stateArray[(int)eGAME_STATE.PLAY] = new cGameState_Play(inParent);
        _stateArray[(int)eGAME_STATE.CREATE] = new cGameState_Create(inParent);
        _stateArray[(int)eGAME_STATE.CLEAR] = new cGameState_Clear(inParent);
        _stateArray[(int)eGAME_STATE.RESULT] = new cGameState_Result(inParent);
        _stateArray[(int)eGAME_STATE.FAIL] = new cGameState_Fail(inParent);
    }
}
