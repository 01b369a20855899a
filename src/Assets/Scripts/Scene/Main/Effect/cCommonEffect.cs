/// <summary>
/// Common effect: a particle effect placed in the scene (not pooled), hidden once played
/// </summary>
public class cCommonEffect : cEffectBase
{
    // [variable]: effect scale
    private float _scale = 1.0f;


    /// <summary>
    /// Plays the effect at its speed
    /// </summary>
    public void Play()
    {
        PlayEffect();
    }
    /// <summary>
    /// Plays the effect at a speed
    /// </summary>
    /// <param name="inSpeed">play speed (1 = normal)</param>
    public void Play(float inSpeed)
    {
        cUnityUtil.SetParticleSpeed(_gameObject, _speed, inSpeed, (inChangeSpeed) => { _speed = inChangeSpeed; });

        PlayEffect();
    }


    /// <summary>
    /// Scales the effect
    /// </summary>
    /// <param name="inScale">scale (1 = prefab's)</param>
    public void SetEffectScale(float inScale)
    {
        cUnityUtil.SetParticleScale(_gameObject, _scale, inScale, (inChangeScale) => { _scale = inChangeScale; });
    }


    /// <summary>
    /// The effect has played: hide it
    /// </summary>
    protected override void OnPlayed()
    {
        SetActive(false);
    }
}
