/// <summary>
/// Starts the exit animation and moves the keeper to NONE in the same call. The slot is free for
/// reuse at once; nothing waits for the animation to end.
/// </summary>
public class cKeeperState_Exit : cState<cKeeper>
{
    //  -----------------------------------------------

    public cKeeperState_Exit(cKeeper inParent) : base(inParent)
    {
    }

    //  -----------------------------------------------

    public override void OnEnter()
    {
        string aniName = "Keeper_Exit";
        _parent.PlayAnimation(aniName);
        _parent.ChangeState(eKEEPER_STATE.NONE);
    }

    public override void OnExit()
    {        
    }    
}
