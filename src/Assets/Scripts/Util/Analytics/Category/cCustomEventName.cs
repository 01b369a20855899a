public class cCustomEventName
{
    /// <summary>
    /// 최초 게임 플레이(클수 순차/주기)
    /// </summary>
    public static readonly string FIRST_PLAY        = "Game Play";
    /// <summary>
    /// 플레이 수
    /// </summary>
    public static readonly string PLAY_TOTAL        = "Play Total";
    // <summary>
    /// 플레이 수
    /// </summary>
    public static readonly string NU_PLAY           = "NU_Play";
    /// <summary>
    /// 점수 (이상이 나온 경우)
    /// </summary>
    public static readonly string SCORE             = "Score";
    /// <summary>
    /// 흰색 : 0 기본
    /// 녹색 : 2000 골드
    /// 파란색: 
    /// 노란색: FreeReward 으로만 획득 가능
    /// 빨간색: ?
    /// 보라색: ?
    /// </summary>
    public static readonly string BALL_SKIN_GET     = "Ball Skin Get";
    /// <summary>
    /// 획득 플레이 수
    /// </summary>
    public static readonly string BALL_PLAY         = "Ball Play";
    /// <summary>
    /// 사용
    /// </summary>
    public static readonly string USE               = "Use";
    /// <summary>
    /// 획득
    /// </summary>
    public static readonly string GET               = "Get";
    /// <summary>
    /// 무료 골드
    /// </summary>
    public static readonly string FREEREWARD        = "Freereward";
    /// <summary>
    /// 광고 시청
    /// </summary>
    public static readonly string VIRAL             = "Viral";
    /// <summary>
    /// 국가
    /// </summary>
    public static readonly string NATION            = "Nation";
    /// <summary>
    /// 후원
    /// </summary>
    public static readonly string SUPPORT           = "Support";
    /// <summary>
    /// Cross App
    /// </summary>
    public static readonly string PLATFORM          = "Platform";
}
