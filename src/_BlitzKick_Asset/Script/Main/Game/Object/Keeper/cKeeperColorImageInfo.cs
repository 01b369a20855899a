/*
 * Caches the goal post sprite and one sprite per keeper animation image type, loading each from a
 * resource path the first time it is asked for. Lookups return null for anything not loaded.
 * Destroy drops every reference.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The sprite dictionary hashes and compares its enum keys through this class, by their integer
/// values.
/// </summary>
public class cKeeperAniImageKeyComparer : IEqualityComparer<eKEEPER_ANI_IMAGE_TYPE>
{
    bool IEqualityComparer<eKEEPER_ANI_IMAGE_TYPE>.Equals( eKEEPER_ANI_IMAGE_TYPE inA, eKEEPER_ANI_IMAGE_TYPE inB )
    {
        return inA == inB;
    }

    int IEqualityComparer<eKEEPER_ANI_IMAGE_TYPE>.GetHashCode( eKEEPER_ANI_IMAGE_TYPE inObj )
    {
        return ((int)inObj).GetHashCode();
    }
}

public class cKeeperColorImageInfo
{
    private Sprite _goalPostSprite = null;
    private Dictionary<eKEEPER_ANI_IMAGE_TYPE, Sprite> _keeperAniSpriteDic = null;

    public cKeeperColorImageInfo()
    {        
        if (_keeperAniSpriteDic == null)
        {
            _keeperAniSpriteDic = new Dictionary<eKEEPER_ANI_IMAGE_TYPE, Sprite>(new cKeeperAniImageKeyComparer());
        }
    }

    /// <summary>
    /// Only the first call loads. Later calls are ignored even when they pass a different path.
    /// </summary>
    public void LoadGoalPostImage( string inPath )
    {
        if (_goalPostSprite != null)
        {
            return;
        }

        _goalPostSprite = cResourceManager.LoadResource<Sprite>(inPath);
    }

    public void LoadAnimationImage( eKEEPER_ANI_IMAGE_TYPE inAniType, string inPath )
    {
        if (_keeperAniSpriteDic.ContainsKey(inAniType) == true)
        {
            return;
        }

        Sprite aniSprite = cResourceManager.LoadResource<Sprite>(inPath);
        // A failed load adds no entry, so a later call for the same type tries again.
        if (aniSprite == null)
        {
            return;
        }

        _keeperAniSpriteDic.Add(inAniType, aniSprite);
    }

    public Sprite GetGoalPostImage()
    {
        return _goalPostSprite;
    }

    public Sprite GetAnimationImage( eKEEPER_ANI_IMAGE_TYPE inAniType )
    {
        Sprite animationSprite = null;
        _keeperAniSpriteDic.TryGetValue(inAniType, out animationSprite);

        return animationSprite;
    }

    /// <summary>
    /// After this the dictionary is null, so LoadAnimationImage and GetAnimationImage must not be
    /// called on this instance again.
    /// </summary>
    public void Destroy()
    {
        if (_goalPostSprite != null)
        {
            _goalPostSprite = null;
        }

        if (_keeperAniSpriteDic != null)
        {
            _keeperAniSpriteDic.Clear();
            _keeperAniSpriteDic = null;
        }
    }
}
