/// <summary>
/// Shoot effect: played at the ball, turned towards the shot (prefab "Effect/ShootEffect")
/// </summary>
public class cShootEffect : cEffectBase
{
}
