/*
 * Fades the logo panel in from alpha 0 to 1 in 0.01 steps, holds it for 2 seconds, fades it back
 * out, and then runs the completion callback once. The fade starts from OnInit, so the callback
 * must be set before the fade-out ends or it will not run.
 */
using UnityEngine;
using System.Collections;

public class cUI_Logo : cUIBase
{
    [Space(5)]
    [Header("--- UI Property ---")]
    [SerializeField] private UIPanel _uiPanel = null;
    private System.Action _completeCallback = null;
    private WaitForSeconds _waitForSeconds = null;
    /// <summary>
    /// Used both as the alpha step per tick and as the wait between ticks.
    /// </summary>
    private const float _fadeValue = 0.01f;             //ⅹ0.01초에 한번씩 초기화

    public override void OnCreate()
    {
        base.OnCreate();
        _uiKey = eUIKey.LOGO;

        if (_waitForSeconds == null)
        {
            // One WaitForSeconds is cached and reused for every fade step, so no new one is
            // allocated per tick.
            _waitForSeconds = new WaitForSeconds(_fadeValue);
        }
    }

    public override void OnInit()
    {
        base.OnInit();

        StartCoroutine(LogoStart());
    }

    private IEnumerator LogoStart()
    {
        // About 100 steps, each waiting at least 0.01 s, so the fade-in lasts at least about one
        // second and longer at low frame rates.
        for (float i = 0f; i < 1f; i += _fadeValue)
        {
            yield return _waitForSeconds;
            _uiPanel.alpha = i;
        }

        // The fade-out runs as its own coroutine, started only after the fade-in loop ends.
        StartCoroutine(LogoEnd());
    }

    private IEnumerator LogoEnd()
    {
        yield return new WaitForSeconds(2f);

        for (float i = 1f; i >= 0f; i -= _fadeValue)
        {
            yield return _waitForSeconds;
            _uiPanel.alpha = i;
        }

        if (_completeCallback != null)
        {
            _completeCallback();
            // Cleared after the call so the callback runs only once.
            _completeCallback = null;
        }
    }

    public void SetCompleteCallback(System.Action inCompleteCallback)
    {
        _completeCallback = inCompleteCallback;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        _completeCallback = null;
    }
}
