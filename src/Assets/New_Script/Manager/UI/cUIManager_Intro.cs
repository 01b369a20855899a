/// <summary>
/// Intro scene UI manager, adding no behaviour beyond its base manager.
/// </summary>
public class cUIManager_Intro : cUIManagerBase<cUIManager_Intro>
{
    protected override void Awake()
    {
        base.Awake();
    }
}
