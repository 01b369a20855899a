/*
 * Spawns a goal effect tinted with the keeper's color at the keeper's effect dummy position and
 * rotation. It then drops the keeper straight to NONE, which frees its slot for
 * cKeeperManager.CreateKeeper.
 */
using UnityEngine;

public class cKeeperState_Die : cState<cKeeper>
{
    //  -----------------------------------------------

    public cKeeperState_Die(cKeeper inParent) : base(inParent)
    {
    }

    //  -----------------------------------------------

    public override void OnEnter()
    {
        cGoalEffect goalEffect = cSingleton<cEffectManager>.Instance.CreateEffect<cGoalEffect>("GoalEffect");
        goalEffect.OnInit();
        goalEffect.SetGoalPostColor(_parent.GetKeeperColorType());
        goalEffect.SetPosition(_parent.GetEffectDummyPosition(), _parent.GetRotation());
        
        _parent.ChangeState(eKEEPER_STATE.NONE);        
    }

    public override void OnExit()
    {        
    }    
}
