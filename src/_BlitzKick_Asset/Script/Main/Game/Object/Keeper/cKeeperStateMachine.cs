/// <summary>
/// Builds the keeper's state table as an array indexed by eKEEPER_STATE, sized to MAX. It holds one
/// state object each for NONE, CREATE, IDLE, HIT, DIE and EXIT, all bound to the same keeper. Slots
/// for any other values below MAX stay null.
/// </summary>
public class cKeeperStateMachine : cStateMachine<cKeeper>
{
    //  -----------------------------------------------

    public cKeeperStateMachine(cKeeper inParent) : base(inParent)
    {
        if (_stateArray == null)
        {
            _stateArray = new cState<cKeeper>[(int)eKEEPER_STATE.MAX];
        }

        _stateArray[(int)eKEEPER_STATE.NONE]    = new cKeeperState_None(inParent);
        _stateArray[(int)eKEEPER_STATE.CREATE]  = new cKeeperState_Create(inParent);
        _stateArray[(int)eKEEPER_STATE.IDLE]    = new cKeeperState_Idle(inParent);
        _stateArray[(int)eKEEPER_STATE.HIT]     = new cKeeperState_Hit(inParent);
        _stateArray[(int)eKEEPER_STATE.DIE]     = new cKeeperState_Die(inParent);
        _stateArray[(int)eKEEPER_STATE.EXIT]    = new cKeeperState_Exit(inParent);
    }
}
