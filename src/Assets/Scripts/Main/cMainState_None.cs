/// <summary>
/// Main-manager state whose enter and exit do nothing, so switching into or out of it has no side
/// effects.
/// </summary>
public class cMainState_None : cState<cMainManager>
{
    //  -----------------------------------------------

    public cMainState_None(cMainManager inParent) : base(inParent)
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
