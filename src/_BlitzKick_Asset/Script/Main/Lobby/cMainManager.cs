/*
 * Sets up and drives the main flow. Initialize creates the main state machine and then initializes
 * the save data, game and sprite resource singletons in that order. Update ticks the state machine
 * and then the game manager. Destroy tears them down. State calls made before Initialize are
 * ignored or return NONE or null.
 */
using System;

public class cMainManager : cSingleton<cMainManager>
{
    private cMainStateMachine _stateMachine = null;

    //  -----------------------------------------------

    public void Initialize()
    {
        if (_stateMachine == null)
        {
            // The machine is created only once, but the three managers below are initialized again
            // on every call.
            _stateMachine = new cMainStateMachine(this);
        }

        cSingleton<cSaveDataManager>.Instance.Initialize();
        cSingleton<cGameManager>.Instance.Initialize();
        cSingleton<cSpriteResourceManager>.Instance.Initialize();
    }

    public void Update()
    {
        if (_stateMachine != null)
        {
            _stateMachine.Update();
        }

        cSingleton<cGameManager>.Instance.Update();
    }

    public void Destroy()
    {
        if (_stateMachine != null)
        {
            _stateMachine.Destroy();
            _stateMachine = null;
        }

        cSingleton<cSaveDataManager>.Instance.Destroy();
        cSingleton<cGameManager>.Instance.Destroy();
        cSingleton<cSpriteResourceManager>.Instance.Destroy();
    }

    //  -----------------------------------------------

    public void ChangeState(eMAIN_STATE inStateKey, Action inEndEventCallback = null)
    {
        if (_stateMachine == null)
        {
            return;
        }

        // The enum key is passed as an int. The callback, if given, goes to the state machine
        // unchanged.
        _stateMachine.ChangeState((int)inStateKey, inEndEventCallback);        
    }

    public cState<cMainManager> GetCurState(eMAIN_STATE inStateKey)
    {
        if (_stateMachine == null)
        {
            return null;
        }

        // Returns whatever state is current, or null before Initialize.
        return _stateMachine.GetCurState();
    }

    public eMAIN_STATE GetCurStateKey()
    {
        if (_stateMachine == null)
        {
            return eMAIN_STATE.NONE;
        }

        // Casts the machine's int key back to eMAIN_STATE.
        return (eMAIN_STATE)_stateMachine.GetCurStateKey();
    }

    public eMAIN_STATE GetPrevStateKey()
    {
        if (_stateMachine == null)
        {
            return eMAIN_STATE.NONE;
        }

        // Returns the key of the state active before the current one, or NONE before Initialize.
        return (eMAIN_STATE)_stateMachine.GetPrevStateKey();
    }
}
