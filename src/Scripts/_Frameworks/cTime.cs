/*
 * Keeps two scaled clocks, one for the game and one for the UI, each multiplying Unity's frame and
 * fixed times by its own scale. Initialize must run first, because an uninitialized scale is 0 and
 * every value would read 0. After that, Update and FixedUpdate must be called every frame and
 * every fixed step.
 */
using UnityEngine;

public static class cTime
{
    private static sTimeInfo _gameTimeInfo;
    private static sTimeInfo _uiTimeInfo;

    /// <summary>
    /// Returned by ref, so a call such as GameTime.SetTimeScale changes the stored struct and not a
    /// copy.
    /// </summary>
    public static ref sTimeInfo GameTime { get { return ref _gameTimeInfo; } }
    public static ref sTimeInfo UITime { get { return ref _uiTimeInfo; } }

    public static void Initialize()
    {
        _gameTimeInfo.Init();
        _uiTimeInfo.Init();
    }

    public static void Update()
    {
        _gameTimeInfo.Update();
        _uiTimeInfo.Update();
    }

    public static void FixedUpdate()
    {
        _gameTimeInfo.FixedUpdate();
        _uiTimeInfo.FixedUpdate();
    }
}

public struct sTimeInfo
{
    private float _timeScale;

    public float DeltaTime;
    public float FixedTime;
    public float FixedDeltaTime;

    public void Init()
    {
        _timeScale = 1.0f;

        DeltaTime = 0.0f;
        FixedTime = 0.0f;
        FixedDeltaTime = 0.0f;
    }

    public void Update()
    {
        DeltaTime = Time.deltaTime * _timeScale;
    }

    public void FixedUpdate()
    {
        FixedTime = Time.fixedTime * _timeScale;
        FixedDeltaTime = Time.fixedDeltaTime * _timeScale;
    }

    /// <summary>
    /// 시간 스케일 셋팅 함수
    /// </summary>
    /// <param name="inTimeScale">시간 스케일</param>
    public void SetTimeScale(float inTimeScale)
    {
        _timeScale = inTimeScale;
    }
}
