/*
 * Ball NONE state. Enter and exit run no code, so it only marks the state.
 */
using UnityEngine;

public class cBallState_None : cState<cBall>
{
    public cBallState_None(cBall inParent) : base(inParent)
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
