/// <summary>
/// 메인 상태 관리 머신
/// </summary>
public class cMainStateMachine : cStateMachine<cMainManager>
{
    /// <summary>
    /// Builds one state object per eMAIN_STATE slot, each bound to the same parent manager.
    /// </summary>
    public cMainStateMachine(cMainManager inParent) : base(inParent)
    {
        if (_stateArray == null)
        {
            // Sized by MAX so the four assignments below can index NONE, START_LOADING, LOBBY and
            // GAME directly.
            _stateArray = new cState<cMainManager>[(int)eMAIN_STATE.MAX];
        }

        _stateArray[(int)eMAIN_STATE.NONE] = new cMainState_None(inParent);                 // 없음
        _stateArray[(int)eMAIN_STATE.START_LOADING] = new cMainState_StartLoading(inParent);// 시작 로딩
        _stateArray[(int)eMAIN_STATE.LOBBY] = new cMainState_Lobby(inParent);               // 로비
        _stateArray[(int)eMAIN_STATE.GAME] = new cMainState_Game(inParent);                 // 게임
    }
}
