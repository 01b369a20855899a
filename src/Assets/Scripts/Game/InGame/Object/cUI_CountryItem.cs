/*
 * Shows one flag in the country list. Create stores the parent and data and sets the sprite from
 * the data's resource name. Init clears the highlight, and a click hands this item to the parent's
 * SetSelectFlag, which handles the single selection.
 */
using UnityEngine;

public class cUI_CountryItem : cMonoBehaviourBase
{
    [Space(5)]
    [Header("--- Property ---")]
    [SerializeField] private UI2DSprite _flagSprite = null;
    [SerializeField] private GameObject _selectObject = null;
    private cUI_Country _parent = null;
    private cFlagData _flagExcelData = null;

    protected override void Awake()
    {
        base.Awake();
    }

    public void Create(cUI_Country inParent, cFlagData inFlagExcelData)
    {
        _parent = inParent;
        _flagExcelData = inFlagExcelData;
        CreateFlagSprite(inFlagExcelData.flagResourceFile);
    }

    private void CreateFlagSprite(string inFlagResourceName)
    {
        // An empty name or a missing sprite leaves the prefab's sprite in place.
        if (string.IsNullOrEmpty(inFlagResourceName))
        {
            return;
        }

        Sprite resource = cSingleton<cSpriteResourceManager>.Instance.GetSprite(inFlagResourceName);
        if (resource == null)
        {
            return;
        }

        _flagSprite.sprite2D = resource;
    }

    public void Init()
    {
        // Each open starts with this item unhighlighted; the parent highlights the one it selects
        // afterwards.
        SetSelect(false);
    }

    public void SetSelect(bool inIsSelect)
    {
        if (_selectObject == null)
        {
            return;
        }

        _selectObject.SetActive(inIsSelect);
    }

    public int GetFlagID()
    {
        // Requires Create first, since the data is read without a null check.
        return _flagExcelData.id;
    }

    public void Click_SelectFlag()
    {
        AudioController.Play("SFX_UI_Button_Common");
        _parent.SetSelectFlag(this);
    }

    /// <summary>
    /// Called from the parent's OnRemove on close; it currently has no body.
    /// </summary>
    public void Remove()
    {
        
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        _parent = null;
        _flagExcelData = null;
        _flagSprite.sprite2D = null;
    }
}
