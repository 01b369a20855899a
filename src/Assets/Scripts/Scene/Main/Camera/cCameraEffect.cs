/*
 * Full-screen colored overlay that flashes and then fades out. Awake stretches the sprite over the
 * camera's visible area and hides the object. StartCameraEffect sets the color at zero alpha,
 * shows the object and restarts FadeIn. FadeIn lowers alpha each frame and hides the object once
 * the fade time has passed.
 */
using System.Collections;
using UnityEngine;

public class cCameraEffect : cMonoBehaviourBase
{
    #region Property

    [Space(5f)]
    [Header("--- Property ---")]

    [SerializeField]
    private SpriteRenderer _sprite;
    [SerializeField]
    private Camera _mainCamera;

    private float _fadeTime;
    private Color _fadeColor = Color.black;

    #endregion

    #region Unity Event

    protected override void Awake()
    {
        base.Awake();

        // The screen corners are projected using the camera's own z, giving the world rectangle
        // the overlay must cover.
        Rect bound = GetBound3D(_mainCamera.transform.position.z);
        _sprite.transform.localScale = cUnityUtil.FullSizeSprite(_sprite.transform.localScale, _sprite, bound);

        SetActive(false);
    }

    #endregion

    #region Method

    private Vector3 SetScreenTo3D(float x, float y, float z)
    {
        return _mainCamera.ScreenToWorldPoint(new Vector3(x, y, z));
    }

    private Rect GetBound3D(float z)
    {
        Vector3 bottomLeft = SetScreenTo3D(0, 0, z);
        Vector3 topRight = SetScreenTo3D(_mainCamera.pixelWidth, _mainCamera.pixelHeight, z);

        // Width and height are the differences between the projected top-right and bottom-left
        // corners.
        return new Rect(bottomLeft.x, bottomLeft.y, topRight.x - bottomLeft.x, topRight.y - bottomLeft.y);
    }

    private Vector3 FullSizeSprite(Vector3 scale, SpriteRenderer render, Rect bound)
    {
        float x, y, z;

        x = scale.x * (bound.size.x / render.bounds.size.x);
        y = scale.y * (bound.size.y / render.bounds.size.y);
        z = 1.0f;

        return new Vector3(x, y, z);
    }

    public void StartCameraEffect(Color inColor, float inFadeTime, float inWaitTime)
    {
        if(null == _sprite)
        {
            return;
        }

        _fadeColor = inColor;
        _fadeTime = inFadeTime;

        _fadeColor.a = 0.0f;
        _sprite.color = _fadeColor;

        SetActive(true);

        // Stops any fade still running so that two coroutines never write the color at once.
        StopAllCoroutines();
        StartCoroutine(FadeIn());
    }

    private IEnumerator FadeIn()
    {
        float elapsedTime = 0.0f;
        while(elapsedTime < _fadeTime)
        {
            // deltaTime is added only after the wait, so the first change comes a frame later. A
            // _fadeTime of 0 or less skips the loop and hides the object at once.
            yield return new WaitForEndOfFrame();
            elapsedTime += Time.deltaTime;
            // Alpha jumps to about 0.7 and then falls linearly. With _fadeTime 1, elapsed 0.25
            // gives 0.45. From 0.7 onward the value is zero or below.
            _fadeColor.a = (0.7f - Mathf.Clamp01(elapsedTime / _fadeTime));
            _sprite.color = _fadeColor;
        }

        this.SetActive(false);
    }

    #endregion

    #region Member

    protected override void OnDestroy()
    {
        base.OnDestroy();
        StopAllCoroutines();
    }

    #endregion
}
