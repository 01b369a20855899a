/// <summary>
/// Does nothing on entry or exit. A keeper in this state counts as a free, inactive slot.
/// </summary>
public class cKeeperState_None : cState<cKeeper>
{
    //  -----------------------------------------------

    public cKeeperState_None(cKeeper inParent) : base(inParent)
    {
    }

    //  -----------------------------------------------

    public override void OnEnter()
    {
    }

    public override void OnExit()
    {        
    }    
}
