using System;

/// <summary>
/// 유저 프로필 패킷 정의
/// </summary>
[Serializable]
public class cWebPacketProfile
{
    /// <summary> 국가 </summary>
    public int     country = 0;
    /// <summary> 닉네임 </summary>
    public string  nickname = string.Empty;
}

/// <summary>
/// 서버 로그인(Login) 요청 패킷 정의
/// </summary>
public class cPacketReqLogin : cWebPacketReqBase
{
    public cPacketReqLogin(string inToken, string inUserID) : base(inToken, inUserID)
    {
        _url = "/login";
    }
}

/// <summary>
/// 서버 로그인(Login) 응답 패킷 정의
/// </summary>
public class cPacketResLogin : cWebPacketResBase
{
    /// <summary> 결과값 (1:성공, 0:실패) </summary>
    public int resultCode = 0;
    /// <summary> 유저 프로필 </summary>
    public cWebPacketProfile profile;
}
