/*
 * Runs one goalkeeper and its goal post. It loads a sprite set per color from paths under
 * Keeper/Images/, and Init picks one set by color. Hit judges each ball that reaches the keeper: a
 * hit counts only when the keeper's state is not NONE and the ball's color matches the keeper's. A
 * counted hit costs one HP, adds score and play time, and moves the keeper to HIT, or to DIE at
 * zero HP; any other ball plays fail effects and sends the game to FAIL. A private state machine,
 * driven through ChangeState, holds the keeper's state, and a floating HP label lives under the UI
 * camera. Awake must run before Load, and Load before Init.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;

public class cKeeper : cMonoBehaviourBase
{
    [Space(5f)]
    [Header("--- Property ---")]
    [SerializeField] private GameObject _imagesGameObject;
    [SerializeField] private SpriteRenderer _keeperSprite;
    [SerializeField] private SpriteRenderer _goalPostSprite;
    [SerializeField] private Transform _hudTransform;
    [SerializeField] private Animator _keeperAnimator;
    [SerializeField] private Transform _effectDummy;
    
    /// <summary>
    /// Holds the keeper's current and previous state. It is created in Awake and torn down in
    /// OnDestroy; without it, state calls become no-ops and the state getters report NONE.
    /// </summary>
    private cKeeperStateMachine _stateMachine = null;
    /// <summary>
    /// Reused to build every image path in LoadKeeperImageInfo, and cleared before each path.
    /// </summary>
    private StringBuilder _stringBuilder       = null;

    private eCOLOR_TYPE _colorType             = eCOLOR_TYPE.NONE;    
    /// <summary>
    /// Sprite sets keyed by color, filled at most once per color by Load; Init picks the current
    /// one from here.
    /// </summary>
    private Dictionary<eCOLOR_TYPE, cKeeperColorImageInfo> _keeperColorImageDic = null;
    private cKeeperColorImageInfo _curKeeperColorImageInfo = null;
    private int _keeperHp = 1;
    private cUI_KeeperHp _keeperHpUI = null;
    /// <summary>
    /// Sprite rotation captured once in Awake; GetKeeperRotation returns this value, not the live
    /// rotation.
    /// </summary>
    private Quaternion _keeperRotation = Quaternion.identity;

    //  -----------------------------------------------

    protected override void Awake()
    {
        base.Awake();
                
        if (_stateMachine == null)
        {
            _stateMachine = new cKeeperStateMachine(this);
        }

        if (_stringBuilder == null)
        {
            _stringBuilder = new StringBuilder();
        }

        if (_keeperColorImageDic == null)
        {
            _keeperColorImageDic = new Dictionary<eCOLOR_TYPE, cKeeperColorImageInfo>(new cColorKeyComparer());
        }

        if (_keeperHpUI == null)
        {
            // The HP label is parented to the UI camera rather than to the keeper. It is placed at
            // the screen position of the HUD anchor and starts hidden.
            _keeperHpUI = cResourceManager.Instantiate<cUI_KeeperHp>("UI/UI_KeeperHp");
            _keeperHpUI.transform.parent = cMonoSingleton<cUIManager_Game>.Instance.GetUICamera().transform;
            _keeperHpUI.SetLocalPosition(Vector3.zero);
            _keeperHpUI.SetScale(1f);
        }

        Vector3 vec3ToScreenPosition = cMonoSingleton<cUIManager_Game>.Instance.GetWorldToScreenPosition(_hudTransform.position);
        _keeperHpUI.SetPosition(vec3ToScreenPosition);
        _keeperHpUI.SetActive(false);

        _keeperRotation = _keeperSprite.transform.rotation;
    }

    //  -----------------------------------------------

    public void Load()
    {
        if (_keeperColorImageDic == null)
        {
            return;
        }

        LoadKeeperImageInfo(eCOLOR_TYPE.COLOR_BLUE,   "Goalpost_Blue",   "Keeper_Blue_Idle_01",   "Keeper_Blue_Idle_02",   "Keeper_Blue_Damge");
        LoadKeeperImageInfo(eCOLOR_TYPE.COLOR_GREEN,  "Goalpost_Green",  "Keeper_Green_Idle_01",  "Keeper_Green_Idle_02",  "Keeper_Green_Damge");
        LoadKeeperImageInfo(eCOLOR_TYPE.COLOR_RED,    "Goalpost_Red",    "Keeper_Red_Idle_01",    "Keeper_Red_Idle_02",    "Keeper_Red_Damge");
        LoadKeeperImageInfo(eCOLOR_TYPE.COLOR_VIOLET, "Goalpost_Violet", "Keeper_Violet_Idle_01", "Keeper_Violet_Idle_02", "Keeper_Violet_Damge");
        LoadKeeperImageInfo(eCOLOR_TYPE.COLOR_YELLOW, "Goalpost_Yellow", "Keeper_Yellow_Idle_01", "Keeper_Yellow_Idle_02", "Keeper_Yellow_Damge");
    }

    private void LoadKeeperImageInfo( eCOLOR_TYPE inColorType, string inGoalPostResourceName, string inIdle1ResourceName, string inIdle2ResourceName, string inHitResourceName )
    {            
        // A color that is already loaded is skipped, so Load can run more than once without
        // reloading or throwing a duplicate-key exception.
        if (_keeperColorImageDic.ContainsKey(inColorType) == true)
        {
            return;
        }

        cKeeperColorImageInfo keeperColorImageInfo = new cKeeperColorImageInfo();
        
        // goal post
        _stringBuilder.Length = 0;
        _stringBuilder.Append("Keeper/Images/");
        _stringBuilder.Append(inGoalPostResourceName);
        keeperColorImageInfo.LoadGoalPostImage(_stringBuilder.ToString());

        // idle 1
        _stringBuilder.Length = 0;
        _stringBuilder.Append("Keeper/Images/");
        _stringBuilder.Append(inIdle1ResourceName);
        keeperColorImageInfo.LoadAnimationImage(eKEEPER_ANI_IMAGE_TYPE.IDLE_1, _stringBuilder.ToString());

        // idle 2
        _stringBuilder.Length = 0;
        _stringBuilder.Append("Keeper/Images/");
        _stringBuilder.Append(inIdle2ResourceName);
        keeperColorImageInfo.LoadAnimationImage(eKEEPER_ANI_IMAGE_TYPE.IDLE_2, _stringBuilder.ToString());

        // hit
        _stringBuilder.Length = 0;
        _stringBuilder.Append("Keeper/Images/");
        _stringBuilder.Append(inHitResourceName);
        keeperColorImageInfo.LoadAnimationImage(eKEEPER_ANI_IMAGE_TYPE.HIT, _stringBuilder.ToString());

        _keeperColorImageDic.Add(inColorType, keeperColorImageInfo);
    }

    public void Init( eCOLOR_TYPE inKeeperColorType )
    {        
        _colorType = inKeeperColorType;
        
        // The color must have been loaded first: on a miss TryGetValue leaves the info null, and
        // the next line throws.
        _keeperColorImageDic.TryGetValue(_colorType, out _curKeeperColorImageInfo);

        _keeperSprite.sprite   = _curKeeperColorImageInfo.GetAnimationImage(eKEEPER_ANI_IMAGE_TYPE.IDLE_1);
        _goalPostSprite.sprite = _curKeeperColorImageInfo.GetGoalPostImage();

        // HP is reset from the current level data, which also refreshes the HP label text.
        SetHp(cExcelDataManager.GameLevelData.keeperHp);
        SetKeeperImageEnable(true);
    }

    //  -----------------------------------------------

    public eCOLOR_TYPE GetKeeperColorType()
    {
        return _colorType;
    }

    private void SetHp( int inHp )
    {
        _keeperHp = inHp;

        if (_keeperHpUI != null)
        {
            _keeperHpUI.SetHpText(inHp);
        }
    }

    public int GetHp()
    {
        return _keeperHp;
    }

    private void SetEnableHp( bool inIsEnable )
    {
        if (_keeperHpUI == null)
        {
            return;
        }

        _keeperHpUI.SetActive(inIsEnable);
    }

    //  -----------------------------------------------

    public void Hit( cBall inBall )
    {
        if (inBall == null)
        {
            return;
        }

        // goal fail
        if ((GetCurStateKey() == eKEEPER_STATE.NONE) || (inBall.GetColorType() != GetKeeperColorType()))
        {
            // A keeper in state NONE, or one whose color differs from the ball's, counts as a goal
            // fail: fail effects play, the per-goal time is taken off and the game goes to FAIL.
            GoalFail(inBall);

            cSingleton<cGameManager>.Instance.DecreaseGamePlayTime( cExcelDataManager.GameLevelData.timerDischargePerGoal );
            cSingleton<cGameManager>.Instance.ChangeState(eGAME_STATE.FAIL);
            return;
        }
        
        inBall.ChangeState(eBALL_STATE.HIT);

        // A matching ball costs the keeper one HP, and the ball enters its HIT state.
        int nextHp = _keeperHp - 1;
        SetHp(nextHp);

        // update score
        int comboCount = 0;
        // In the combo case the combo count is raised and added to the score, e.g. score 10 with
        // combo 2 becomes combo 3 and score 13. Otherwise the combo resets to 0 and one point is
        // added, so score 10 becomes 11 and the game is given combo 0.
        if (cSingleton<cGameManager>.Instance.IsCombo())
        {
            cInGameInfoData.IncreaseComboCount();
            comboCount = cInGameInfoData.GetComboCount();
        }
        else
        {
            cInGameInfoData.SetComboCount(0);
            comboCount = 1;
        } 
        
        int nextScore = cInGameInfoData.GetScore() + comboCount;
        cSingleton<cGameManager>.Instance.SetGameScore( nextScore, cInGameInfoData.GetComboCount() );
        // Every matching hit earns the per-keeper time. The hit that brings HP to 0 or below also
        // earns the per-goal time and kills the keeper; any other hit leaves the keeper in HIT.
        cSingleton<cGameManager>.Instance.IncreaseGamePlayTime( cExcelDataManager.GameLevelData.timerChargePerKeeper );

        if (_keeperHp <= 0)
        {
            Die();
            cSingleton<cGameManager>.Instance.IncreaseGamePlayTime( cExcelDataManager.GameLevelData.timerChargePerGoal );
        }
        else
        {
            ChangeState(eKEEPER_STATE.HIT);            
        }

        // A matching hit sends the game to CLEAR whether or not the keeper died.
        cSingleton<cGameManager>.Instance.ChangeState(eGAME_STATE.CLEAR);

        // When the new score qualifies for the score effect, the combo sound and the UI effect
        // play, and the score is passed to SetEffectScoreRate.
        if (cInGameInfoData.IsScoreEffect(nextScore) == true)
        {
            AudioController.Play("SFX_Combo");

            cUI_Main ui = cMonoSingleton<cUIManager_Game>.Instance.GetUI<cUI_Main>(eUIKey.MAIN);
            ui.InGameUI.PlayScoreHitEffect();

            cInGameInfoData.SetEffectScoreRate(nextScore);
        }
    }

    private void GoalFail( cBall inBall )
    {
        // Plays the fail sound and spawns a fail effect that shows the ball's sprite at the effect
        // anchor with the keeper's rotation. It then briefly tints and shakes the camera.
        AudioController.Play("SFX_Fail");

        cGoalFailEffect goalFailEffect = cSingleton<cEffectManager>.Instance.CreateEffect<cGoalFailEffect>("GoalFailEffect");
        goalFailEffect.OnInit();
        goalFailEffect.SetBallSprite(inBall.GetBallSprite());
        goalFailEffect.SetPosition(GetEffectDummyPosition());
        goalFailEffect.SetRotation(GetRotation());

        Color failColor = cUnityUtil.ConvertColor(174f, 62f, 1f, 1f);
        cMonoSingleton<cCameraManager>.Instance.StartCameraEffect(failColor, 0.3f, 0f);
        cMonoSingleton<cCameraManager>.Instance.StartCameraShake( 0.1f, 0.12f);
    }

    private void Die()
    {
        SetKeeperImageEnable(false);
        _keeperHpUI.SetActive(false);
        ChangeState(eKEEPER_STATE.DIE);
    }

    /// <summary>
    /// Swaps the keeper sprite to the current color's image of the given type. If the renderer, the
    /// color set or the image is missing, the sprite stays as it is.
    /// </summary>
    public void SetAnimationEvent( eKEEPER_ANI_IMAGE_TYPE inAniImageType )
    {
        if (_keeperSprite == null)
        {
            return;
        }

        if (_curKeeperColorImageInfo == null)
        {            
            return;
        }

        Sprite sprite = _curKeeperColorImageInfo.GetAnimationImage(inAniImageType);
        if (sprite == null)
        {
            return;
        }

        _keeperSprite.sprite = sprite;
    }

    public void PlayAnimation( string inAnimationName )
    {        
        if (_keeperAnimator == null)
        {
            return;
        }

        // 꺼진 animator를 켜준 후 initialize 해주어야 재생된다.
        _keeperAnimator.enabled = true;
        _keeperAnimator.Rebind();
        _keeperAnimator.Play( inAnimationName );
    }

    public void StopAnimation()
    {
        if (_keeperAnimator == null)
        {
            return;
        }

        // Disabling the animator stops it updating and leaves the last sprite in place;
        // PlayAnimation turns it back on.
        _keeperAnimator.enabled = false;
    }

    public float GetAnimationLenth( string inAnimationName )
    {
        if (_keeperAnimator == null)
        {
            return 0f;
        }

        RuntimeAnimatorController runtimeAnimatorController = _keeperAnimator.runtimeAnimatorController;
        // Searches the controller's clips by name, one by one. The first match gives the length in
        // seconds; no match, or no animator, gives 0.
        for (int i = 0; i < runtimeAnimatorController.animationClips.Length; ++i)
        {
            if (runtimeAnimatorController.animationClips[i].name == inAnimationName)
            {
                return runtimeAnimatorController.animationClips[i].length;
            }
        }

        return 0f;
    }

    public Quaternion GetKeeperRotation()
    {
        return _keeperRotation;
    }

    //  -----------------------------------------------

    public void SetKeeperImageEnable( bool inIsEnable )
    {        
        if (_imagesGameObject == null)
        {
            return;
        }

        _imagesGameObject.SetActive(inIsEnable);
    }

    public bool IsKeeperImageEnable()
    {
        if (_imagesGameObject == null)
        {
            return false;
        }

        return _imagesGameObject.activeSelf;
    }

    public Vector3 GetEffectDummyPosition()
    {
        if (_effectDummy == null)
        {
            return Vector3.zero;
        }

        return _effectDummy.position;
    }

    //  -----------------------------------------------

    protected override void OnDestroy()
    {
        base.OnDestroy();

        if (_stateMachine != null)
        {
            _stateMachine.Destroy();
            _stateMachine = null;
        }

        if (_stringBuilder != null)
        {
            _stringBuilder = null;
        }               
        
        if (_curKeeperColorImageInfo != null)
        {
            _curKeeperColorImageInfo = null;
        }

        if(_keeperColorImageDic != null)
        {
            Dictionary<eCOLOR_TYPE, cKeeperColorImageInfo>.Enumerator iter = _keeperColorImageDic.GetEnumerator();
            while(iter.MoveNext() == true)
            {
                // Each color's image info is destroyed before the dictionary is cleared, including
                // the one that was current.
                iter.Current.Value.Destroy();
            }

            _keeperColorImageDic.Clear();
            _keeperColorImageDic = null;
        }

        if (_keeperHpUI != null)
        {
            // The HP label sits under the UI camera, not under this object, so it must be
            // destroyed here or it would outlive the keeper.
            UnityEngine.Object.Destroy(_keeperHpUI.GameObject);
            _keeperHpUI = null;
        }
        
        GameObject.Destroy(_gameObject);
    }

    //  -----------------------------------------------

    public void ChangeState( eKEEPER_STATE inStateKey, Action inEndEventCallback = null )
    {
        if (_stateMachine == null)
        {
            return;
        }

        // The enum is passed as its int value; the callback, if given, is handed to the state
        // machine with the change.
        _stateMachine.ChangeState((int)inStateKey, inEndEventCallback);
    }

    public cState<cKeeper> GetCurState( eKEEPER_STATE inStateKey )
    {
        if (_stateMachine == null)
        {
            return null;
        }

        return _stateMachine.GetCurState();
    }

    public eKEEPER_STATE GetCurStateKey()
    {
        // Reporting NONE here makes Hit treat any ball as a goal fail.
        if (_stateMachine == null)
        {
            return eKEEPER_STATE.NONE;
        }

        return (eKEEPER_STATE)_stateMachine.GetCurStateKey();
    }

    public eKEEPER_STATE GetPrevStateKey()
    {
        if (_stateMachine == null)
        {
            return eKEEPER_STATE.NONE;
        }

        return (eKEEPER_STATE)_stateMachine.GetPrevStateKey();
    }
}
