using UnityEngine;

/// <summary>
/// 시작 로딩 처리 담당
/// </summary>
public class cMainState_StartLoading : cState<cMainManager>
{
    public cMainState_StartLoading(cMainManager inParent) : base(inParent) { }


    #region 상태


    public override void OnEnter()
    {
        // 엑셀 데이터 로드
        cExcelDataManager.Load();

        // 저장 데이터 로드
        cSingleton<cSaveDataManager>.Instance.Load();


        // 스프라이트 리소스 로드
        cSingleton<cSpriteResourceManager>.Instance.Load(SpriteResourceLoadComplete);
    }
    

    /// <summary>
    /// 스프라이트 리소스 로드 완료
    /// </summary>
    private void SpriteResourceLoadComplete()
    {
        // 키퍼 매니저 초기화
        cMonoSingleton<cKeeperManager>.Instance.Load();

        // 볼 매니저 초기화
        cMonoSingleton<cBallManager>.Instance.Load();


        // 사운드 세팅
        cSingleton<cSoundManager>.Instance.SetSoundSetting();


        // 첫 랭킹 오픈 여부 처리
        if (PlayerPrefs.GetInt(cSaveDataKey.FIRST_RANK_OPEN, 0) == 0)
        {
            cInGameInfoData.SetFirstRankOpen(true);
        }
        else
        {
            cInGameInfoData.SetFirstRankOpen(false);
        }


        // 게임베이스 초기화
        cSingleton<cGamebaseManager>.Instance.Initialize(InitGamebaseCallback);


        // 로비 상태로 전환
        cSingleton<cMainManager>.Instance.ChangeState(eMAIN_STATE.LOBBY, null);
    }
    /// <summary>
    /// 게임 베이스 초기화 콜백
    /// </summary>
    /// <param name="inResult">성공 여부</param>
    /// <param name="inLaunchingInfo">부트스트랩 정보</param>
    private void InitGamebaseCallback(bool inResult, Toast.Gamebase.GamebaseResponse.Launching.LaunchingInfo inLaunchingInfo)
    {
        if (inResult)
        {
            // 서버 주소 세팅
            cMonoSingleton<cWebNetworkManager>.Instance.SetServerAddress(inLaunchingInfo.launching.app.accessInfo.serverAddress);

            // 로그인
            cSingleton<cGamebaseManager>.Instance.Login(LoginCallback);
        }
    }
    /// <summary>
    /// 로그인 콜백
    /// </summary>
    /// <param name="inIsResult"></param>
    private void LoginCallback(bool inIsResult)
    {
        if (inIsResult)
        {
            // 서버 로그인
            cSingleton<cWebPacketHandler>.Instance.Req_ServerLogin(null);
        }
    }


    public override void OnExit()
    {

    }


    #endregion
}
