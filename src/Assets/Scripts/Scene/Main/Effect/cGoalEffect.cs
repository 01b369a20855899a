using UnityEngine;


/// <summary>
/// Goal effect: played at the goal of a keeper that dies (prefab "Effect/GoalEffect")
/// </summary>
public class cGoalEffect : cEffectBase
{
    [Space(5f)]
    [Header("--- Property ---")]
    // [variable]: goal post sprite, tinted with the keeper's colour
    [SerializeField] private SpriteRenderer _goalPostSprite = null;


    /// <summary>
    /// Tints the goal post with the keeper's colour
    /// </summary>
    /// <param name="inColorType">keeper's colour type</param>
    public void SetGoalPostColor(eCOLOR_TYPE inColorType)
    {
        if (_goalPostSprite == null) { return; }


        _goalPostSprite.color = cMonoSingleton<cKeeperManager>.Instance.GetKeeperColorTypeToColor(inColorType);
    }
}
