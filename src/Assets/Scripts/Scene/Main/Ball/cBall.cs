/*
 * Main-scene ball that holds its skin sprites, current color and state, and hands itself to a
 * keeper when shot. Awake creates the state machine and color controller. LoadBallSkin must load a
 * skin before SetBallColorSprite can show anything, because the sprite comes from the controller's
 * cache. Shoot stores the direction, spawns a rotated shoot effect, hides the ball and calls Hit
 * on the keeper that cKeeperManager returns for that direction.
 */
using UnityEngine;

public class cBall : cMonoBehaviourBase
{
    #region Property

    [Space(5f)]
    [Header("--- Property ---")]

    [SerializeField]
    private Animator _ballAnimator;
    [SerializeField]
    private SpriteRenderer _ballSpriteRenderer;

    private cBallStateMachine _stateMachine;
    private cBallColorController _ballColorController;

    private int _ballID;
    private float _speed;

    /// <summary>
    /// Stays NONE until Shoot sets a direction.
    /// </summary>
    private eDIRECTION_TYPE _shootDirectionType = eDIRECTION_TYPE.NONE;
    /// <summary>
    /// Stays NONE until SetBallColorSprite receives a real color.
    /// </summary>
    private eCOLOR_TYPE _colorType = eCOLOR_TYPE.NONE;

    #endregion

    #region Unity Event

    protected override void Awake()
    {
        base.Awake();

        if(null == _stateMachine)
        {
            _stateMachine = new cBallStateMachine(this);
        }

        if(null == _ballColorController)
        {
            _ballColorController = new cBallColorController();
        }
    }

    #endregion

    #region Method

    public void Init()
    {
        // The speed is read again from the level table on each reset, so a changed level value
        // takes effect on the next reset.
        _speed = cExcelDataManager.GameLevelData.ballSpeed;
    }

    public void LoadBallSkin(int inBallID)
    {
        if(null == _ballColorController)
        {
            return;
        }

        // ID 0 is ignored, which leaves the previous skin and _ballID in place.
        if(0 == inBallID)
        {
            return;
        }

        _ballID = inBallID;

        // The ball data's keyName becomes the sprite path prefix. Load clears the sprites of the
        // old skin first.
        _ballColorController.Load(cExcelDataManager.GetBallData(_ballID).keyName);
    }

    public void SetBallColorSprite(eCOLOR_TYPE inColorType = eCOLOR_TYPE.NONE)
    {
        if(null == _ballColorController)
        {
            return;
        }

        if(null == _ballSpriteRenderer)
        {
            return;
        }

        // NONE keeps the current color. Calling with no argument therefore re-applies _colorType
        // using the newly loaded skin, as cBallManager.ChangeBallSkin does.
        if(inColorType != eCOLOR_TYPE.NONE)
        {
            _colorType = inColorType;
        }

        // If no sprite was loaded for this color, the controller returns null and the renderer
        // shows nothing.
        _ballSpriteRenderer.sprite = _ballColorController.GetBallSprite(_colorType);
    }

    public int GetBallID()
    {
        return _ballID;
    }

    public Sprite GetBallSprite()
    {
        if(null == _ballSpriteRenderer)
        {
            return null;
        }

        return _ballSpriteRenderer.sprite;
    }

    public void Shoot(eDIRECTION_TYPE inDirectionType)
    {
        _shootDirectionType = inDirectionType;

        // 발사 이펙트 셋팅
        SetShootEffect(inDirectionType);

        // 발사 방향에 맞는 골키퍼 선택 후 Hit() 호출
        this.SetActive(false);

        cKeeper target_keeper = cMonoSingleton<cKeeperManager>.Instance.GetKeeper(inDirectionType);
        target_keeper.Hit(this);
    }

    private void SetShootEffect(eDIRECTION_TYPE inDirectionType)
    {
        // 파워 셋팅 할때 이펙트 - Shoot_Effect 생성 ( EffectManager)
        cShootEffect shoot_effect = cSingleton<cEffectManager>.Instance.CreateEffect<cShootEffect>("ShootEffect");
        shoot_effect.OnInit();

        // Vector3 - 위치, Quaternion - 회전 셋팅
        var angle = 0f;

        // Rotation is about Z. LEFT is 90, RIGHT is -90 and DOWN is 180. Any other direction keeps
        // 0, the unrotated orientation.
        if(inDirectionType == eDIRECTION_TYPE.LEFT)
        {
            angle = 90.0f;
        }
        else if(inDirectionType == eDIRECTION_TYPE.RIGHT)
        {
            angle = -90.0f;
        }
        else if(inDirectionType == eDIRECTION_TYPE.DOWN)
        {
            angle = 180.0f;
        }
        else
        {
            angle = 0f;
        }

        // The effect is placed at the origin with z -1, wherever the ball happens to be.
        var pos = new Vector3(0, 0, -1);
        var rot = Quaternion.Euler(new Vector3(0, 0, angle));

        shoot_effect.SetPosition(pos);
        shoot_effect.SetRotation(rot);
    }

    public eCOLOR_TYPE GetColorType()
    {
        return _colorType;
    }

    public void PlayAnimation(string inAnimationName)
    {
        if(null == _ballAnimator)
        {
            return;
        }

        // The animator is enabled before Play so that a clip still plays if the animator was
        // switched off elsewhere.
        _ballAnimator.enabled = true;
        _ballAnimator.Play(inAnimationName);
    }

    #endregion

    #region Member

    /// <summary>
    /// Releases the state machine and color controller. After that, calls reach the null guards and
    /// return early.
    /// </summary>
    protected override void OnDestroy()
    {
        base.OnDestroy();

        if(null != _stateMachine)
        {
            _stateMachine.Destroy();
            _stateMachine = null;
        }

        if(null != _ballColorController)
        {
            _ballColorController.Destroy();
            _ballColorController = null;
        }
    }

    /// <summary>
    /// The enum is passed as an int index into the state array. The optional end callback is handed
    /// over unchanged.
    /// </summary>
    public void ChangeState(eBALL_STATE inStateKey, System.Action inEndEventCallback = null)
    {
        if(null == _stateMachine)
        {
            return;
        }

        _stateMachine.ChangeState((int)inStateKey, inEndEventCallback);
    }

    public cState<cBall> GetCurState(eBALL_STATE inStateKey)
    {
        if(null == _stateMachine)
        {
            return null;
        }

        return (_stateMachine.GetCurState());
    }

    public eBALL_STATE GetCurStateKey()
    {
        if(null == _stateMachine)
        {
            return eBALL_STATE.NONE;
        }

        // The int key from the state machine is cast back to eBALL_STATE.
        return ((eBALL_STATE)_stateMachine.GetCurStateKey());
    }

    public eBALL_STATE GetPrevStateKey()
    {
        if(null == _stateMachine)
        {
            return eBALL_STATE.NONE;
        }

        return ((eBALL_STATE)_stateMachine.GetPrevStateKey());
    }

    #endregion
}
