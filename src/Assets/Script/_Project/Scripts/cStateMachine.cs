/*
 * Small state machine keyed by integers. A subclass fills _stateArray with cState objects indexed
 * by key, ChangeState moves between them, and Update and FixedUpdate forward to whichever state is
 * current. Each state keeps a reference to the shared parent and an optional one-shot end
 * callback, which runs before the state is exited or destroyed.
 */
using System;

public abstract class cState<T>
{
    protected readonly T                        _parent;

    /// <summary>
    /// Cleared after it fires, so each callback set here runs at most once.
    /// </summary>
    protected System.Action                     _endEventCallback;

    public abstract void OnEnter();
    public abstract void OnExit();

    public cState(T inParent)
    {
        _parent = inParent;
        _endEventCallback = null;
    }

    public virtual void OnUpdate()
    {
    }
    public virtual void OnFixedUpdate()
    {
    }
    public virtual void OnDestroy()
    {

    }
    public void SetEndEventCallback(Action inEndEventCallback)
    {
        _endEventCallback = inEndEventCallback;
    }
    public void ExcuteEndEvent()
    {
        if (_endEventCallback == null)
        {
            return;
        }
        // The callback runs before the field is cleared, so if it sets a new end callback on this
        // same state, the next line wipes it.
        _endEventCallback();
        _endEventCallback = null;
    }
}


public class cStateMachine<T> where T : class
{
    protected readonly T            _parent;

    private cState<T>               _curState;
    private int                     _curKey;
    private int                     _prevKey;
    
    /// <summary>
    /// Indexed directly by state key, so every key passed to ChangeState must be a valid index into
    /// this array.
    /// </summary>
    protected cState<T>[]           _stateArray;

    /// <summary>
    /// Lets the first ChangeState enter a state even when its key equals _curKey's default of 0.
    /// </summary>
    private bool                    _isInit;
    #region Main

    public cStateMachine(T inParent)
    {
        _parent = inParent;
        _isInit = false;
    }

    public void Destroy()
    {
        // Destroy ends the current state with OnDestroy, not OnExit; _stateArray must still be set
        // here because Array.Clear is called on it.
        if (_curState != null)
        {
            _curState.ExcuteEndEvent();
            _curState.OnDestroy();
        }
        _curState = null;

        Array.Clear(_stateArray, 0, _stateArray.Length);
        _stateArray = null;
    }

    public void ChangeState(int inKey, Action inEndEventCallback = null)
    {
        int nextStateKey = inKey;
        int curStateKey = _curKey;

        // On the first call nothing is exited and the previous key is recorded as 0; for example,
        // ChangeState(0) enters state 0 with a previous key of 0.
        if (_isInit == false)
        {
            _isInit = true;

            _prevKey = curStateKey;
            _curState = _stateArray[nextStateKey];
            _curKey = inKey;

            _curState.SetEndEventCallback(inEndEventCallback);
            _curState.OnEnter();
        }
        else
        {
            // A request for the current state is ignored, and the end callback passed in is
            // dropped, leaving the old one in place.
            if (nextStateKey == curStateKey)
            {
                return;
            }

            if (_curState != null)
            {
                // The old state's end callback runs before its OnExit, and both run before the new
                // state's OnEnter.
                _curState.ExcuteEndEvent();
                _curState.OnExit();
            }

            _prevKey = curStateKey;
            _curState = _stateArray[nextStateKey];
            _curKey = inKey;

            _curState.SetEndEventCallback(inEndEventCallback);
            _curState.OnEnter();
        }
    }

    public void Update()
    {
        // There is no current state before the first ChangeState or after Destroy, so updates are
        // skipped.
        if (_curState == null)
        {
            return;
        }

        _curState.OnUpdate();
    }

    public void FixedUpdate()
    {
        if (_curState == null)
        {
            return;
        }

        _curState.OnFixedUpdate();
    }
    #endregion

    #region Get
    /// <summary>
    /// 현재 상태
    /// </summary>
    /// <returns></returns>
    public cState<T> GetCurState()
    {
        return _curState;
    }
    /// <summary>
    /// 현재 상태키
    /// </summary>
    /// <returns></returns>
    public int GetCurStateKey()
    {
        return _curKey;
    }
    /// <summary>
    /// 이전 상태키
    /// </summary>
    /// <returns></returns>
    public int GetPrevStateKey()
    {
        return _prevKey;
    }
    #endregion
}
