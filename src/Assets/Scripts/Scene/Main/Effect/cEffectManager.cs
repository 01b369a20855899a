using System.Text;
using UnityEngine;


/// <summary>
/// Effect manager (singleton): pops the effects' prefabs from the game object pool and pushes them back
/// </summary>
public class cEffectManager : cSingleton<cEffectManager>
{
    // [variable]: string builder of the prefab paths
    private StringBuilder _stringBuilder;


    // [const]: Resources folder of the effects' prefabs
    private const string EFFECT_PATH = "Effect/";


    /// <summary>
    /// Constructor
    /// </summary>
    public cEffectManager() { }


    /// <summary>
    /// Initialize
    /// </summary>
    public void Initialize()
    {
        // CreateEffect needs this builder; it is null before Initialize and after Destroy.
        if (_stringBuilder == null) { _stringBuilder = new StringBuilder(); }
    }


    /// <summary>
    /// Creates an effect: pops the prefab "Effect/(name)" from the pool
    /// </summary>
    /// <param name="inEffectName">effect name (prefab file name)</param>
    public T CreateEffect<T>(string inEffectName) where T : cEffectBase
    {
        _stringBuilder.Length = 0;
        _stringBuilder.Append(EFFECT_PATH);
        _stringBuilder.Append(inEffectName);

        // The pool key is the full Resources path, so "ShootEffect" becomes "Effect/ShootEffect".
        // The string is built before Pop, so reusing the builder does not alter it.
        return cSingleton<cGameObjectPoolManager>.Instance.Pop<T>(_stringBuilder.ToString());
    }


    /// <summary>
    /// Removes an effect that has played: pushes it back to the pool
    /// </summary>
    /// <param name="inEffect">effect</param>
    public void RemoveEffect(cEffectBase inEffect)
    {
        cSingleton<cGameObjectPoolManager>.Instance.Push(inEffect);
    }


    /// <summary>
    /// Destroy
    /// </summary>
    public void Destroy()
    {
        cSingleton<cGameObjectPoolManager>.Instance.Clear();

        _stringBuilder = null;
    }
}
