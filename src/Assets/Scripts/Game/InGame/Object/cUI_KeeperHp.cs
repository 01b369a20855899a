/*
 * Shows a keeper's HP as a whole number in a label and does nothing when no label is assigned.
 */
using UnityEngine;

public class cUI_KeeperHp : cMonoBehaviourBase
{
    [Space(5)]
    [Header("--- Property ---")]
    [SerializeField] private UILabel _lbHp = null;

    public void SetHpText(int inHp)
    {
        if (_lbHp == null)
        {
            return;
        }

        _lbHp.text = inHp.ToString();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        _lbHp = null;
    }
}
