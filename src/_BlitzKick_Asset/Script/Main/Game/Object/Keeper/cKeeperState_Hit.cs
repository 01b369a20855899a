/// <summary>
/// Plays the hit animation and spawns a hit effect in the keeper's color at the keeper's position
/// and keeper rotation. It then moves the keeper to NONE at once, so the slot becomes free.
/// </summary>
public class cKeeperState_Hit : cState<cKeeper>
{
    //  -----------------------------------------------

    public cKeeperState_Hit(cKeeper inParent) : base(inParent)
    {
    }
   
    //  -----------------------------------------------

    public override void OnEnter()
    {
        string aniName = "Keeper_Hit";
        _parent.PlayAnimation(aniName);

        cKeeperHitEffect keeperHitEffect = cSingleton<cEffectManager>.Instance.CreateEffect<cKeeperHitEffect>("KeeperHitEffect");
        keeperHitEffect.OnInit();
        keeperHitEffect.SetGoalPostColor(_parent.GetKeeperColorType());
        keeperHitEffect.SetPosition(_parent.GetPosition(), _parent.GetKeeperRotation());

        _parent.ChangeState(eKEEPER_STATE.NONE);
    }

    public override void OnExit()
    {        
    }
}
