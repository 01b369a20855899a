/// <summary>
/// Plays the idle animation and stays until something else changes state. cKeeperManager counts
/// keepers in this state as on the field.
/// </summary>
public class cKeeperState_Idle : cState<cKeeper>
{
    //  -----------------------------------------------

    public cKeeperState_Idle(cKeeper inParent) : base(inParent)
    {
    }

    //  -----------------------------------------------

    public override void OnEnter()
    {
        string aniName = "Keeper_Idle";
        _parent.PlayAnimation(aniName);
    }

    public override void OnExit()
    {        
    }    
}
