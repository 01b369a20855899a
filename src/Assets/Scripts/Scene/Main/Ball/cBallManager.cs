/*
 * Scene singleton that owns the ball and drives its skin, reset and shot. Load applies the skin ID
 * stored in cUserInfoData. ChangeBallSkin loads a new skin, shows it in the current color, records
 * the ID in user info and saves it AES-256 encrypted. ResetBall prepares a new throw: it reloads
 * speed, picks a color through cKeeperManager, shows the ball, enters IDLE and plays Ball_Create.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class cBallManager : cMonoSingleton<cBallManager>
{
    #region Property

    [Space(5f)]
    [Header("--- Property ---")]

    [SerializeField]
    private cBall _ball;

    private StringBuilder _stringBuilder;
    private const float _ballPosInterval = 0.1f;

    private Dictionary<string, Sprite> _ballResourceDic;

    #endregion

    #region Unity Event

    protected override void Awake()
    {
        base.Awake();

        if(null == _stringBuilder)
        {
            _stringBuilder = new StringBuilder();
        }

        if(null == _ballResourceDic)
        {
            _ballResourceDic = new Dictionary<string, Sprite>();
        }
    }

    #endregion

    #region Method

    public void Load()
    {
        if(null == _ball)
        {
            return;
        }

        int ball_id = cUserInfoData.GetBallID();
        _ball.LoadBallSkin(ball_id);
    }

    public void ChangeBallSkin(int inBallID)
    {
        if(null == _ball)
        {
            return;
        }

        _ball.LoadBallSkin(inBallID);
        // No argument keeps the current color, so the new skin appears at once in the same color.
        _ball.SetBallColorSprite();
        // The ID is recorded and saved even when LoadBallSkin ignored it, as it does for 0.
        cUserInfoData.SetBallID(inBallID);

        // Save
        cSingleton<cSaveDataManager>.Instance
                                    .SaveData(cSaveDataKey.BALL_ID, inBallID, eSECURITY_TYPE.AES_256);
    }

    public cBall GetCurBall()
    {
        return _ball;
    }

    public void ResetBall(eDIRECTION_TYPE inTargetDirectionType = eDIRECTION_TYPE.NONE)
    {
        // Init, 위치 셋팅
        _ball.Init();

        // 색 셋팅
        eCOLOR_TYPE color = eCOLOR_TYPE.NONE;
        // With no target direction, the color comes from any keeper. Otherwise the
        // direction-specific overload chooses it.
        if(inTargetDirectionType == eDIRECTION_TYPE.NONE)
        {
            color = cMonoSingleton<cKeeperManager>.Instance.GetRandomKeeperColor();
        }
        else
        {
            color = cMonoSingleton<cKeeperManager>.Instance.GetRandomKeeperColor(inTargetDirectionType);
        }

        _ball.SetBallColorSprite(color);

        // 활성화
        _ball.SetActive(true);

        // Idle로 전환
        _ball.ChangeState(eBALL_STATE.IDLE);

        // Ball_Create 애니메이션 재생
        _ball.PlayAnimation("Ball_Create");
    }

    public void Shoot(eDIRECTION_TYPE inDirectionType)
    {
        if(null == _ball)
        {
            return;
        }

        _ball.Shoot(inDirectionType);
    }

    #endregion

    #region Member

    protected override void OnDestroy()
    {
        base.OnDestroy();

        if(null != _ball)
        {
            // Destroys the ball's GameObject together with the manager and clears the reference.
            Destroy(_ball.GameObject);
            _ball = null;
        }
    }

    #endregion
}
