public class cCustomEventParam_1
{
    /// <summary>
    /// 서버와 최초 통신
    /// 이벤트 수, 이벤트당 1회
    /// </summary>
    public static readonly string FIRST_APP_START   = "First App Start";
    /// <summary>
    /// 로비 최초 확인
    /// 이벤트 수, 이벤트당 1회
    /// </summary>
    public static readonly string FIRST_IN_LOBBY    = "First InLobby";
    /// <summary>
    /// 게임 최초 플레이
    /// 이벤트 수, 이벤트당 1회
    /// </summary>
    public static readonly string FIRST_PLAY        = "First  Play";
    /// <summary>
    /// 재시작 최초 확인
    /// 이벤트 수, 이벤트당 1회
    /// </summary>
    public static readonly string FIRST_RESTART     = "First Restart";
    /// <summary>
    /// 무료 보상 최초 확인
    /// 이벤트 수, 이벤트당 1회
    /// </summary>
    public static readonly string FIRST_FREE_REWARD = "First Free reward";

    /// <summary>
    /// 서버와 통신 ( 매행 방문)
    /// 이벤트 수, 이벤트당 1회
    /// </summary>
    public static readonly string APP_START         = "App Start";
    /// <summary>
    /// 로비 확인
    /// 이벤트 수, 이벤트당 1회
    /// </summary>
    public static readonly string IN_LOBBY          = "InLobby";
    /// <summary>
    /// 게임 플레이
    /// 이벤트 수, 이벤트당 1회
    /// </summary>
    public static readonly string PLAY              = "Play";
    /// <summary>
    /// 재시작 수, 이벤트당 1회
    /// 이벤트 수, 이벤트당 1회
    /// </summary>
    public static readonly string RESTART           = "Restart";
    /// <summary>
    /// 무료 보상 수
    /// 이벤트 수, 이벤트당 1회
    /// </summary>
    public static readonly string FREE_REWARD       = "Free reward";
    /// <summary>
    /// 게임 플레이 수(초기 dim 값은 0으로 %d 는 플레이 수이다)
    /// Play(%d), 항목별 5회
    /// </summary>
    public static readonly string PLAY_COUNT        = "Play ({0})";
    /// <summary>
    /// 게임 플레이 점수 (%d는 점수)
    /// Play_Score_%d, 항목별 1회
    /// </summary>
    public static readonly string PLAY_SCORE        = "Play_Score_{0}";
    /// <summary>
    /// 게임 플레이 베스트 점수 (%d는 점수)
    /// Play_Best_Score_%d, 항목별 1회
    /// </summary>
    public static readonly string PLAY_BEST_SCORE   = "Play_Best_Score_{0}";
    /// <summary>
    /// 흰색 : 0 기본
    /// 녹색 : 2000 골드
    /// 파란색: 
    /// 노란색: FreeReward 으로만 획득 가능
    /// 빨간색: ?
    /// 보라색: ?
    /// </summary>
    public static readonly string BALL_SKIN_GET     = "Skin {0}";

    /// <summary>
    /// %d 는 0, 1, 2, 3 흰, 녹, 파, 노
    /// 이벤트 수, 이벤트당 1회
    /// </summary>
    public static readonly string BALL_PLAY         = "Ball {0} Play";
    /// <summary>
    /// 이벤트 수, 이벤트당 1회
    /// </summary>
    public static readonly string BALL_PURCHASE     = "Ball purchase";
    /// <summary>
    /// 이벤트 수 , 이벤트당 1회
    /// 비디오 광고 시청완료 후 수정 보상
    /// </summary>
    public static readonly string EARN_GAME_PLAY    = "Earn Gameplay";
    /// <summary>
    /// 이벤트 수, 이벤트당 1회
    /// 가스 수집 일당 5회
    /// </summary>
    public static readonly string EARN_FREE_RWARD   = "Earn FreeReward";
    /// <summary>
    /// 이벤트 수, 이벤트당 1회
    /// </summary>
    public static readonly string RATE              = "1. Rate";
    /// <summary>
    /// 이벤트 수, 이벤트당 1회
    /// </summary>
    public static readonly string FACEBOOK          = "2. Facebook";
    /// <summary>
    /// 이벤트 수, 이벤트당 1회
    /// </summary>
    public static readonly string RANKING           = "3. Ranking";
    /// <summary>
    /// 이벤트 수, 이벤트당 1회
    /// </summary>
    public static readonly string YOUTUBE           = "4. Youtube";
    /// <summary>
    /// 이벤트 수, 이벤트당 1회
    /// </summary>
    public static readonly string SHARE             = "5. Share";
    /// <summary>
    /// 이벤트 수, 이벤트당 1회
    /// </summary>
    public static readonly string SUPPORT           = "6. Support";
    /// <summary>
    /// %d 는 국가코드
    /// 이벤트 수, 이벤트당 1회
    /// </summary>
    public static readonly string SELECT_NATION     = "Select Nation ({0})";
    /// <summary>
    /// 랭킹 이미지 설정
    /// 이벤트 수, 이벤트당 1회
    /// </summary>
    public static readonly string SELECT_IMAGE      = "Select Image";
    /// <summary>
    /// 플렛폼별 설치 수 ( 앱 구매 전 다른 플랫폼에서 활성중인 게임 타이틀 코드)
    /// </summary>
    public static readonly string SELECT_PLATFORM   = "Select Platform ({0})";
}
