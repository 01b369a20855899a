/*
 * Ball HIT state. Enter and exit run no code, so it only marks the state.
 */
using UnityEngine;

public class cBallState_Hit : cState<cBall>
{
    public cBallState_Hit(cBall inParent) : base(inParent)
    {
    }

    #region Interface

    public override void OnEnter()
    {
    }

    public override void OnExit()
    {
    }

    #endregion
}
