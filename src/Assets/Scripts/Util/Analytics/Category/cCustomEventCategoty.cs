public class cCustomEventCategoty
{
    /// <summary>
    /// 게임플레이
    /// </summary>
    public static readonly string GAME_PLAY     = "Game Play";
    /// <summary>
    /// 캐릭터
    /// </summary>
    public static readonly string BALL_SKIN     = "Ball Skin";
    /// <summary>
    /// 골드
    /// </summary>
    public static readonly string GOLD          = "Gold";
    /// <summary>
    /// 옵션
    /// </summary>
    public static readonly string OPTION        = "Option";
    /// <summary>
    /// 랭킹
    /// </summary>
    public static readonly string RANKING       = "Ranking";
    /// <summary>
    /// 후원
    /// </summary>
    public static readonly string SUPPORT       = "Support";
}
