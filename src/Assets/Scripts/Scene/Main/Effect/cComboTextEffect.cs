using UnityEngine;


/// <summary>
/// Combo text effect: shows the combo count and plays its tween
/// (the scene wires the tween's onFinished to cUI_Main_InGame.FinishComboTextEffect, which calls Remove)
/// </summary>
public class cComboTextEffect : cMonoBehaviourBase
{
    [Space(5f)]
    [Header("--- Property ---")]
    // [variable]: combo count label
    [SerializeField] private UILabel _comboLabel = null;
    // [variable]: combo tween
    [SerializeField] private TweenScale _comboTweenScale = null;


    /// <summary>
    /// Shows the combo count and plays the tween from its start
    /// </summary>
    /// <param name="inCombo">combo count</param>
    public void Init(int inCombo)
    {
        gameObject.SetActive(true);

        if (_comboLabel != null)
        {
            _comboLabel.text = string.Format("{0} COMBO", inCombo);
        }

        if (_comboTweenScale != null)
        {
            _comboTweenScale.ResetToBeginning();
            _comboTweenScale.PlayForward();
        }
    }


    /// <summary>
    /// Hides the effect
    /// </summary>
    public void Remove()
    {
        SetActive(false);
    }
}
