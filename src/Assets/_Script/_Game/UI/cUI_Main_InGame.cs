/*
 * Runs the in-game HUD panel: a score label with a pop tween, a time progress bar with a normal
 * and a combo segment, a best-score marker and several one-shot effects. Create must run first,
 * because it caches the original colors of the foreground and combo sprites that the progress-bar
 * methods switch between. For each round, InitTimeProgressBar draws the combo segment and restores
 * the normal color. SetTimeProgressBar then updates the bar on each call and, the first time the
 * rate drops below the combo start, hides the segment, recolors the bar, plays an effect at the
 * boundary and may play a sound.
 */
using UnityEngine;
using System.Text;

public class cUI_Main_InGame : cMonoBehaviourBase
{
    [Space(5)]
    [Header("--- Property ---")]
    [SerializeField] private cUI_Main _parent = null;
    // 점수
    [SerializeField] private UIProgressBar _timeProgressBar = null;
    [SerializeField] private UISprite _fgProgressSprite = null;
    [SerializeField] private UISprite _comboProgressSprite = null;
    [SerializeField] private UILabel _inGameScoreLabel = null;
    [SerializeField] private UISprite _inGameBestSprite = null;
    [SerializeField] private TweenScale _scoreTweenScale = null;

    [SerializeField] private cComboTextEffect _comboTextEffect = null;

    [SerializeField] private cCommonEffect _scoreHitEffect = null;
    [SerializeField] private cCommonEffect _progressBarEffect = null;

    private StringBuilder _stringBuilder = null;

    /// <summary>
    /// Colors read from the sprites in Create: InitTimeProgressBar restores the foreground's own
    /// color, and once the combo window ends the combo sprite's color is painted onto the
    /// foreground.
    /// </summary>
    private Color _fgProgressSpriteColor = Color.black;
    private Color _comboProgressSpriteColor = Color.black;

    public void Create()
    {
        if (_stringBuilder == null)
        {
            _stringBuilder = new StringBuilder();
        }

        _fgProgressSpriteColor = _fgProgressSprite.color;
        _comboProgressSpriteColor = _comboProgressSprite.color;
    }

    public void OpenUI()
    {
        this.SetActive(true);

        // Each open hides the best marker, combo text and hit effect, so nothing from a previous
        // round stays visible.
        _inGameBestSprite.gameObject.SetActive(false);

        _comboTextEffect.SetActive(false);

        _scoreHitEffect.SetActive(false);
    }

    public void CloseUI()
    {
        this.SetActive(false);
    }

    public void SetInGameScoreText(int inScore)
    {
        if (_inGameScoreLabel == null) return;

        _inGameScoreLabel.text = inScore.ToString();

        // 점수 Tween
        if (_scoreTweenScale != null)
        {
            // Resetting before playing restarts the pop from its start, so a quick run of score
            // changes each gets a full tween instead of continuing one already running.
            _scoreTweenScale.ResetToBeginning();
            _scoreTweenScale.PlayForward();
        }
    }


    public void EnableBestSprite()
    {
        if (_inGameBestSprite == null) return;

        _inGameBestSprite.gameObject.SetActive(true);
    }

    public bool IsBestSprite()
    {
        if (_inGameBestSprite == null) return false;

        return _inGameBestSprite.gameObject.activeSelf;
    }

    public Vector3 GetBestSpritePosition()
    {
        if (_inGameBestSprite == null) return Vector3.zero;

        return _inGameBestSprite.transform.localPosition;
    }


    /// <summary>
    /// The combo sprite's draw region spans x from 0 to inComboStartRate at full height, so a rate
    /// of 0.5 draws its left half.
    /// </summary>
    public void InitTimeProgressBar(float inComboStartRate, float inComboEndRate)
    {
        // 시작 - 끝
        _comboProgressSprite.drawRegion = new Vector4(0.0f, 0.0f, inComboStartRate, 1.0f);

        // Enabling the sprite re-arms the one-time switch in SetTimeProgressBar, which fires only
        // while this sprite is enabled.
        _comboProgressSprite.enabled = true;    // 끄지않으면 5초부터 콤보 시작
        _fgProgressSprite.color = _fgProgressSpriteColor;
    }

    public void SetTimeProgressBar(float inRate, float inComboStartRate)
    {
        if (_timeProgressBar == null) return;

        // The branch below fires once per InitTimeProgressBar, because it disables the sprite that
        // its own condition checks; e.g. with a start rate of 0.5, a call at 0.49 fires it and a
        // later call at 0.3 does not.
        _timeProgressBar.value = inRate;

        // 콤보 시작 이후 스프라이트 변경
        if (_comboProgressSprite.enabled == true &&
             inRate < inComboStartRate)
        {
            _comboProgressSprite.enabled = false;   // 끄지않으면 5초부터 콤보 시작
            _fgProgressSprite.color = _comboProgressSpriteColor;

            this.PlayProgressBarEffect(inComboStartRate);

            // 웨이브가 sfx_off_wave_count 보다 낮을 때만 SFX 적용
            if (cInGameInfoData.GetGameWave() < cExcelDataManager.GameLevelData.sfxOffWaveCount)
            {
                AudioController.Play("SFX_ComboFail");
            }
        }
    }

    public void PlayComboTextEffect(int inCombo)
    {
        if (_comboTextEffect == null) return;

        _comboTextEffect.Init(inCombo);
    }

    public void FinishComboTextEffect()
    {
        if (_comboTextEffect == null) return;

        _comboTextEffect.Remove();
    }

    public void PlayScoreHitEffect()
    {
        if (_scoreHitEffect == null) return;

        _scoreHitEffect.SetActive(true);
        _scoreHitEffect.Play();
    }

    private void PlayProgressBarEffect(float inComboStartRate)
    {
        if (_progressBarEffect == null) return;

        int fullWidth = _fgProgressSprite.width;
        Vector3 progressLocalPosition = _timeProgressBar.transform.localPosition;
        // Treats the bar's transform position as its centre: left edge at x minus half the width,
        // plus width times the rate; e.g. bar at x = 0, width 400, rate 0.25 gives -200 + 100 =
        // -100.
        float posX = progressLocalPosition.x - (fullWidth * 0.5f) + (fullWidth * inComboStartRate);
        Vector3 effectLocalPosition = new Vector3(posX, progressLocalPosition.y, 0.0f);

        _progressBarEffect.SetActive(true);
        _progressBarEffect.SetLocalPosition(effectLocalPosition);
        _progressBarEffect.Play();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        _stringBuilder = null;
    }
}
