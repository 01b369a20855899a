/*
 * Gives the scene one access point to the main camera and forwards shake and colour-effect
 * requests to components assigned in the inspector. Awake turns the effect component off at
 * startup. Each Start request returns silently when its component is unassigned.
 */
using UnityEngine;

public class cCameraManager : cMonoSingleton<cCameraManager>
{
    #region Property

    [Space(5f)]
    [Header("--- Property ---")]

    [SerializeField]
    private Camera _mainCamera;
    [SerializeField]
    private cCameraShake _mainCameraShake;
    [SerializeField]
    private cCameraEffect _cameraEffect;

    #endregion

    #region Unity Event

    protected override void Awake()
    {
        base.Awake();
        _cameraEffect.SetActive(false);
    }

    #endregion

    #region Method

    public void StartCameraShake(float inShakeAmount, float inShakeTime)
    {
        // An unassigned shake component makes the call do nothing rather than throw.
        if(null == _mainCameraShake)
        {
            return;
        }

        _mainCameraShake.StartCameraShake(inShakeAmount, inShakeTime);
    }

    public void StartCameraEffect(Color inColor, float inFadeTime, float inWaitTime)
    {
        if(null == _cameraEffect)
        {
            return;
        }

        _cameraEffect.StartCameraEffect(inColor, inFadeTime, inWaitTime);
    }

    public Camera GetMainCamera()
    {
        return _mainCamera;
    }

    #endregion

    #region Member

    protected override void OnDestroy()
    {
        base.OnDestroy();
    }

    #endregion
}
