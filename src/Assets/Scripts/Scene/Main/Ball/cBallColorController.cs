/*
 * Loads one sprite per ball color for a chosen skin and caches them. Load clears the cache, builds
 * the prefix "Ball/Images/<keyName>_" and tries five colors, storing each sprite it finds under
 * its color. GetBallSprite reads from that cache. Two StringBuilders are reused for the prefix and
 * the full path.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class cBallColorController
{
    #region Property

    private StringBuilder _pathSb;
    private StringBuilder _ballSb;
    private Dictionary<eCOLOR_TYPE, Sprite> _ballSpriteDic;

    #endregion

    #region Unity Event

    public cBallColorController()
    {
        if(null == _pathSb)
        {
            _pathSb = new StringBuilder();
        }

        if(null == _ballSb)
        {
            _ballSb = new StringBuilder();
        }

        if(null == _ballSpriteDic)
        {
            // Uses cColorKeyComparer instead of the default comparer for the enum keys.
            _ballSpriteDic = new Dictionary<eCOLOR_TYPE, Sprite>(new cColorKeyComparer());
        }
    }

    #endregion

    #region Method

    public void Load(string inBallDataKeyName)
    {
        if(null == _ballSpriteDic)
        {
            return;
        }

        ClearBallSpriteDic();

        _pathSb.Length = 0;
        _pathSb.Append("Ball/Images/");
        _pathSb.Append(inBallDataKeyName);
        _pathSb.Append("_");

        // Example: keyName "Ball01" gives the paths "Ball/Images/Ball01_Blue" through
        // "Ball/Images/Ball01_Yellow". NONE is never loaded.
        LoadBallSprite(_pathSb.ToString(), eCOLOR_TYPE.COLOR_BLUE);
        LoadBallSprite(_pathSb.ToString(), eCOLOR_TYPE.COLOR_GREEN);
        LoadBallSprite(_pathSb.ToString(), eCOLOR_TYPE.COLOR_RED);
        LoadBallSprite(_pathSb.ToString(), eCOLOR_TYPE.COLOR_VIOLET);
        LoadBallSprite(_pathSb.ToString(), eCOLOR_TYPE.COLOR_YELLOW);
    }

    private void LoadBallSprite(string inPath, eCOLOR_TYPE inColorType)
    {
        // Path
        _ballSb.Length = 0;
        _ballSb.Append(inPath);
        _ballSb.Append(GetColorTypeToName(inColorType));

        // Load
        Sprite sprite = cResourceManager.LoadResource<Sprite>(_ballSb.ToString());

        // Add
        if(null == sprite)
        {
            // A sprite that is not found is skipped without error, so that color later yields
            // null.
            return;
        }

        // Add would throw on a duplicate key. This cannot happen because Load clears the
        // dictionary first and loads each color once.
        _ballSpriteDic.Add(inColorType, sprite);
    }

    private string GetColorTypeToName(eCOLOR_TYPE inColorType)
    {
        string name = string.Empty;

        switch(inColorType)
        {
            case eCOLOR_TYPE.COLOR_BLUE:
                {
                    name = "Blue";
                }
                break;

            case eCOLOR_TYPE.COLOR_GREEN:
                {
                    name = "Green";
                }
                break;

            case eCOLOR_TYPE.COLOR_RED:
                {
                    name = "Red";
                }
                break;

            case eCOLOR_TYPE.COLOR_VIOLET:
                {
                    name = "Violet";
                }
                break;

            case eCOLOR_TYPE.COLOR_YELLOW:
                {
                    name = "Yellow";
                }
                break;

            // Any other color, including NONE, gives an empty name, so the path would end at the
            // prefix.
            default:
                {
                }
                break;
        }

        return name;
    }

    public Sprite GetBallSprite(eCOLOR_TYPE inColorType)
    {
        Sprite sprite = null;
        // For a color that was not loaded, TryGetValue leaves sprite null instead of throwing.
        _ballSpriteDic.TryGetValue(inColorType, out sprite);

        return sprite;
    }

    #endregion

    #region Member

    private void ClearBallSpriteDic()
    {
        if(null == _ballSpriteDic)
        {
            return;
        }

        _ballSpriteDic.Clear();

        return;
    }

    /// <summary>
    /// Clears the cache and drops all references. After this, Load returns early.
    /// </summary>
    public void Destroy()
    {
        ClearBallSpriteDic();

        _ballSpriteDic = null;
        _pathSb = null;
        _ballSb = null;
    }

    #endregion
}
