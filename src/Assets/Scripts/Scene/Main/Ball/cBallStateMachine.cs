/*
 * Ball state machine that sizes the state array to eBALL_STATE.MAX and fills the NONE, IDLE and
 * HIT slots with states bound to the ball.
 */
using UnityEngine;

public class cBallStateMachine : cStateMachine<cBall>
{
    public cBallStateMachine(cBall inParent) : base(inParent)
    {
        if(null == _stateArray)
        {
            _stateArray = new cState<cBall>[(int)eBALL_STATE.MAX];
        }

        _stateArray[(int)eBALL_STATE.NONE] = new cBallState_None(inParent);
        _stateArray[(int)eBALL_STATE.IDLE] = new cBallState_Idle(inParent);
        _stateArray[(int)eBALL_STATE.HIT] = new cBallState_Hit(inParent);
    }
}
