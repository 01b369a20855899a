using System;


/// <summary>
/// [Web] 패킷 핸들러(싱글톤)
/// </summary>
public class cWebPacketHandler : cSingleton<cWebPacketHandler>
{
    /// <summary>
    /// 생성자
    /// </summary>
    public cWebPacketHandler() { }


    /// <summary>
    /// 서버 로그인을 요청한다.
    /// </summary>
    /// <param name="inResponseCallback">응답 콜백</param>
    public void Req_ServerLogin(Action<bool, cPacketResLogin> inResponseCallback = null)
    {
        if (inResponseCallback == null) { inResponseCallback = Res_ServerLogin; }

        if (cSingleton<cGamebaseManager>.Instance.IsLogin() == false)
        {
            if (inResponseCallback != null) { inResponseCallback(false, null); }
            return;
        }


        // 토큰, 유저 아이디 가져오기
        string serverToken = cUserInfoData.GetToken();
        string userID = cUserInfoData.GetUserID();

        // 로그인 요청 패킷 정의
        cPacketReqLogin reqPacket = new cPacketReqLogin(serverToken, userID);

        // 서버에 요청
        cMonoSingleton<cWebNetworkManager>.Instance.Send(reqPacket.GetUrl(), reqPacket.GetHttpData(), inResponseCallback);
    }
    /// <summary>
    /// 서버 로그인 응답을 받는다.
    /// </summary>
    /// <param name="inIsReciveResult">서버 응답 성공 여부</param>
    /// <param name="inResData">응답 데이터</param>
    private void Res_ServerLogin(bool inIsReciveResult, cPacketResLogin inResData)
    {
    }




    /// <summary>
    /// 서버 프로필 설정을 요청한다.
    /// </summary>
    /// <param name="inFlagID">국가 플래그 아이디</param>
    /// <param name="inNickName">유저 닉네임</param>
    /// <param name="inResponseCallback">응답 콜백</param>
    public void Req_SetProfile(int inFlagID, string inNickName, Action<bool, cPacketResProfile> inResponseCallback = null)
    {
        if (inResponseCallback == null) { inResponseCallback = Res_SetProfile; }

        if (cSingleton<cGamebaseManager>.Instance.IsLogin() == false)
        {
            if (inResponseCallback != null) { inResponseCallback(false, null); }
            return;
        }


        // 인디케이터 UI 오픈
        cMonoSingleton<cUIManager_Game>.Instance.OpenUI(eUIKey.INDICATOR);


        // 토큰, 유저 아이디 가져오기
        string serverToken = cUserInfoData.GetToken();
        string userID = cUserInfoData.GetUserID();

        // 프로필 설정 요청 패킷 정의
        cPacketReqProfile reqPacket = new cPacketReqProfile(serverToken, userID);
        // 국가 플래그 아이디 설정
        reqPacket.profile.country = inFlagID;
        // 유저 닉네임 설정
        reqPacket.profile.nickname = inNickName;

        // 서버에 요청
        cMonoSingleton<cWebNetworkManager>.Instance.Send(reqPacket.GetUrl(), reqPacket.GetHttpData(), inResponseCallback);
    }
    /// <summary>
    /// 서버 프로필 설정 응답을 받는다.
    /// </summary>
    /// <param name="inIsReciveResult">서버 응답 성공 여부</param>
    /// <param name="inResData">응답 데이터</param>
    private void Res_SetProfile(bool inIsReciveResult, cPacketResProfile inResData)
    {
        // 인디케이터 UI 클로즈
        cMonoSingleton<cUIManager_Game>.Instance.CloseUI(eUIKey.INDICATOR);
    }




    /// <summary>
    /// 서버 랭킹 가져오기를 요청한다.
    /// </summary>
    /// <param name="inBestScore">최고 점수</param>
    /// <param name="inResponseCallback">응답 콜백</param>
    public void Req_GetRanking(int inBestScore, Action<bool, cPacketResGetRanking> inResponseCallback = null)
    {
        if (inResponseCallback == null) { inResponseCallback = Res_GetRanking; }

        if (cSingleton<cGamebaseManager>.Instance.IsLogin() == false)
        {
            if (inResponseCallback != null) { inResponseCallback(false, null); }
            return;
        }


        // 인디케이터 UI 오픈
        cMonoSingleton<cUIManager_Game>.Instance.OpenUI(eUIKey.INDICATOR);


        // 토큰, 유저 아이디 가져오기
        string serverToken = cUserInfoData.GetToken();
        string userID = cUserInfoData.GetUserID();

        // 랭킹 가져오기 요청 패킷 정의
        cPacketReqGetRanking reqPacket = new cPacketReqGetRanking(serverToken, userID);
        // 유저 최고 점수 설정
        reqPacket.score = inBestScore;

        // 서버에 요청
        cMonoSingleton<cWebNetworkManager>.Instance.Send(reqPacket.GetUrl(), reqPacket.GetHttpData(), inResponseCallback);
    }
    /// <summary>
    /// 서버 랭킹 가져오기 응답을 받는다.
    /// </summary>
    /// <param name="inIsReciveResult">서버 응답 성공 여부</param>
    /// <param name="inResData">응답 데이터</param>
    private void Res_GetRanking(bool inIsReciveResult, cPacketResGetRanking inResData)
    {
        // 인디케이터 UI 클로즈
        cMonoSingleton<cUIManager_Game>.Instance.CloseUI(eUIKey.INDICATOR);
    }




    /// <summary>
    /// 서버 랭킹 설정을 요청한다.
    /// </summary>
    /// <param name="inBestScore">최고 점수</param>
    /// <param name="inResponseCallback">응답 콜백</param>
    public void Req_SetRanking(int inBestScore, Action<bool, cPacketResSetRanking> inResponseCallback = null)
    {
        if (inResponseCallback == null) { inResponseCallback = Res_SetRanking; }

        if (cSingleton<cGamebaseManager>.Instance.IsLogin() == false)
        {
            if (inResponseCallback != null) { inResponseCallback(false, null); }
            return;
        }


        // 인디케이터 UI 오픈
        cMonoSingleton<cUIManager_Game>.Instance.OpenUI(eUIKey.INDICATOR);


        // 토큰, 유저 아이디 가져오기
        string serverToken = cUserInfoData.GetToken();
        string userID = cUserInfoData.GetUserID();

        // 랭킹 설정 요청 패킷 정의
        cPacketReqSetRanking reqPacket = new cPacketReqSetRanking(serverToken, userID);
        // 유저 최고 점수 설정
        reqPacket.score = inBestScore;

        // 서버에 요청
        cMonoSingleton<cWebNetworkManager>.Instance.Send(reqPacket.GetUrl(), reqPacket.GetHttpData(), inResponseCallback);
    }
    /// <summary>
    /// 서버 랭킹 설정 응답을 받는다.
    /// </summary>
    /// <param name="inIsReciveResult">서버 응답 성공 여부</param>
    /// <param name="inResData">응답 데이터</param>
    private void Res_SetRanking(bool inIsReciveResult, cPacketResSetRanking inResData)
    {
        // 인디케이터 UI 클로즈
        cMonoSingleton<cUIManager_Game>.Instance.CloseUI(eUIKey.INDICATOR);
    }
}
