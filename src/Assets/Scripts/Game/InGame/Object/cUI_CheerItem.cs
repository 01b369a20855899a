/*
 * Shows one cheer image and shares it on click. Create looks up the sprite by the data's ID. A
 * click checks the parent's share flag, sets it, and starts a coroutine that passes the texture
 * and a fixed text to NatShare, waits one frame, clears the flag and sends an event.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class cUI_CheerItem : cMonoBehaviourBase
{
    [Space(5)]
    [Header("--- Property ---")]
    [SerializeField] private UI2DSprite _cheerSprite = null;
    private cUI_Cheer _parent = null;
    private cCheerImageData _cheerImageData = null;

    protected override void Awake()
    {
        base.Awake();
    }

    public void Create(cUI_Cheer inParent, cCheerImageData inCheerImageData)
    {
        _parent = inParent;
        _cheerImageData = inCheerImageData;

        Sprite cheerSprite = cSingleton<cSpriteResourceManager>.Instance.GetCheerSprite(_cheerImageData.id);
        _cheerSprite.sprite2D = cheerSprite;
    }


    public void Init()
    {
    }

    public void ShareClick()
    {
        AudioController.Play("SFX_UI_Button_Common");

        // Clicks are dropped while any item's share is running.
        if (_parent.IsShareProgress())
        {
            return;
        }
        _parent.SetShareProgress(true);
        StartCoroutine(StartShare());
    }

    private IEnumerator StartShare()
    {
        string message = "#World Cup #Soccer #Victory #Color Soccer \n https://play.google.com/store/apps/details?id=com.example.colorsoccer";
        NatShareU.NatShare.Share(_cheerSprite.sprite2D.texture, message);
        // Waits one frame after the share call before clearing the flag.
        yield return null;
        _parent.SetShareProgress(false);
        //이벤트
        cSingleton<cCustomEventManager>.Instance.Support_SelectImage();
    }

    /// <summary>
    /// Called from the parent's OnRemove. Stopping the coroutine here skips the flag reset and the
    /// event, so the parent clears the flag again in OnInit.
    /// </summary>
    public void Remove()
    {
        base.StopAllCoroutines();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        base.StopAllCoroutines();

        _cheerSprite.sprite2D = null;

        _parent = null;
        _cheerImageData = null;
    }
}
