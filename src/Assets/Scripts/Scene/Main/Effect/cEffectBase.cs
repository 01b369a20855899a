using UnityEngine;


/// <summary>
/// Effect base: plays the particle systems under it and, once played, ends the effect
/// (a pooled effect is pushed back to the pool)
/// </summary>
public class cEffectBase : cMonoBehaviourBase
{
    [Space(5f)]
    [Header("--- Effect ---")]
    // [variable]: play time (seconds at speed 1)
    [SerializeField] protected float _playTime = 1.0f;


    // [variable]: particle systems under the effect
    private ParticleSystem[] _particleSystemArray;
    // [variable]: prefab's rotation
    private Quaternion _originRotation = Quaternion.identity;
    // [variable]: time played
    private float _playedTime;
    // [variable]: is playing
    private bool _isPlaying;
    // [variable]: play speed
    protected float _speed = 1.0f;


    /// <summary>
    /// Awake
    /// </summary>
    protected override void Awake()
    {
        base.Awake();

        _particleSystemArray = GetComponentsInChildren<ParticleSystem>();
        _originRotation = _transform.localRotation;
    }


    /// <summary>
    /// Initialize a popped effect: back to the prefab's rotation, then play
    /// </summary>
    public void OnInit()
    {
        _transform.localRotation = _originRotation;

        PlayEffect();
    }


    /// <summary>
    /// Plays the particles from the start
    /// </summary>
    protected void PlayEffect()
    {
        cUnityUtil.ClearParticleSystem(_particleSystemArray);

        for (int i = 0; i < _particleSystemArray.Length; i++)
        {
            _particleSystemArray[i].Play();
        }

        _playedTime = 0.0f;
        _isPlaying = true;
    }


    private void Update()
    {
        if (_isPlaying == false) { return; }


        _playedTime += Time.deltaTime * _speed;

        if (_playedTime < _playTime) { return; }


        _isPlaying = false;
        OnPlayed();
    }


    /// <summary>
    /// The effect has played: push it back to the pool
    /// </summary>
    protected virtual void OnPlayed()
    {
        cSingleton<cEffectManager>.Instance.RemoveEffect(this);
    }
}
