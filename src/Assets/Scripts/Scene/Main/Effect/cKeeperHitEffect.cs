/// <summary>
/// Keeper hit effect: played at a keeper that is hit and lives (prefab "Effect/KeeperHitEffect"),
/// its goal post tinted with the keeper's colour as cGoalEffect's is
/// </summary>
public class cKeeperHitEffect : cGoalEffect
{
}
