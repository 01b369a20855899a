using UnityEngine;


/// <summary>
/// Goal fail effect: the ball bouncing off a wrong or empty goal (prefab "Effect/GoalFailEffect")
/// </summary>
public class cGoalFailEffect : cEffectBase
{
    [Space(5f)]
    [Header("--- Property ---")]
    // [variable]: ball sprite
    [SerializeField] private SpriteRenderer _ballSprite = null;


    /// <summary>
    /// Shows the ball that was shot
    /// </summary>
    /// <param name="inSprite">ball sprite</param>
    public void SetBallSprite(Sprite inSprite)
    {
        if (_ballSprite == null) { return; }


        _ballSprite.sprite = inSprite;
    }
}
