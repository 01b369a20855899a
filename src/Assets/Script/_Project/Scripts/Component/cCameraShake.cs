/*
 * Shakes a camera by moving its local position to a random offset around the position recorded in
 * Awake, every LateUpdate until the shake time runs out, then puts it back. StartCameraShake only
 * stores the amount and time and raises the flag; LateUpdate does the moving.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// 카메라 흔들기
/// </summary>
public class cCameraShake : cMonoBehaviourBase
{
    [Space(5)]
    [Header("--- Property ---")]
    [SerializeField]
    private Camera                  _camera     = null;
    private float                   _shakeTime  = 0f;

    private bool m_IsStartShake;
    private Vector3 m_OriginalPos = Vector3.zero;
    private float _shakeAmount = 1f;
    private float _decreaseFactor = 1f;

    protected override void Awake()
    {
        base.Awake();

        // The rest position is read once here, so every shake ends by snapping back to this spot.
        m_OriginalPos = _camera.transform.localPosition;
    }

    public void StartCameraShake(float inShakeAmount, float inShakeTime = 0.2f)
    {
        if (_camera == null)
        {
            return;
        }
        _shakeAmount = inShakeAmount;
        _shakeTime = inShakeTime;
        m_IsStartShake = true;
    }

    private float GetDeltaTime()
    {
        return Time.deltaTime;
    }

    private void UpdateShakePosition()
    {
        // insideUnitSphere gives a point of length at most 1, so with an amount of 0.5 the camera
        // strays at most 0.5 units from its rest position.
        Vector3 shakePos = m_OriginalPos + (Random.insideUnitSphere * _shakeAmount);
        _camera.transform.localPosition = shakePos;
    }

    private void LateUpdate()
    {
        if (!m_IsStartShake)
        {
            return;
        }

        if (_camera == null)
        {
            return;
        }

        if (_shakeTime > 0)
        {
            UpdateShakePosition();
            // With the factor at 1 this counts real seconds, e.g. 0.2 s at 60 fps gives about 12
            // shaken frames.
            _shakeTime -= GetDeltaTime() * _decreaseFactor;
        }
        else
        {
            _shakeTime = 0f;
            m_IsStartShake = false;
            _camera.transform.localPosition = m_OriginalPos;
        }
    }
}
