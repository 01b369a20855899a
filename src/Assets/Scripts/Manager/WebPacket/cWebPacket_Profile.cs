/// <summary>
/// 서버 프로필(Profile) 설정 요청 패킷 정의
/// </summary>
public class cPacketReqProfile : cWebPacketReqBase
{
    /// <summary> 유저 프로필 </summary>
    public cWebPacketProfile profile;


    public cPacketReqProfile(string inToken, string inUserID) : base(inToken, inUserID)
    {
        _url = "/setProfile";

        if (profile == null) { profile = new cWebPacketProfile(); }
    }
}

/// <summary>
/// 서버 프로필(Profile) 설정 응답 패킷 정의
/// </summary>
public class cPacketResProfile : cWebPacketResBase
{

}
