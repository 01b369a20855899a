/*
 * Plays the keeper's create animation and, once it has run for the clip's length, moves the keeper
 * to IDLE through a coroutine on the keeper. Leaving the state early stops that coroutine.
 */
using UnityEngine;
using System.Collections;

public class cKeeperState_Create : cState<cKeeper>
{
    private WaitForSeconds _createPlay = null;
    private Coroutine _createCoroutine = null;

    //  -----------------------------------------------

    public cKeeperState_Create(cKeeper inParent) : base(inParent)
    {
    }

    //  -----------------------------------------------

    public override void OnEnter()
    {
        string aniName = "Keeper_Create";
        // The wait is built on the first entry from the clip length and reused on every later
        // entry.
        if (_createPlay == null)
        {            
            _createPlay = new WaitForSeconds(_parent.GetAnimationLenth(aniName));
        }
        _parent.PlayAnimation(aniName);
        _createCoroutine = _parent.StartCoroutine(PlayCreate());
    }

    private IEnumerator PlayCreate()
    {
        yield return _createPlay;
        _parent.ChangeState(eKEEPER_STATE.IDLE);
    }

    public override void OnExit()
    {
        // Stopping the coroutine keeps a keeper that left CREATE early, for example through
        // ExitKeeper, from being forced back to IDLE later.
        if (_createCoroutine != null)
        {
            _parent.StopCoroutine(_createCoroutine);
            _createCoroutine = null;
        }
    }
}
