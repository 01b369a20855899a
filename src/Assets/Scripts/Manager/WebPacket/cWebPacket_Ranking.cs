using System;
using System.Collections.Generic;




/// <summary>
/// 유저 랭킹 패킷 정의
/// </summary>
[Serializable]
public class cWebPacketRanking
{
    /// <summary> 탑 랭킹 리스트 </summary>
    public List<cWebPacketRankingIfo> topRankingList;
    /// <summary> 랭킹 리스트 </summary>
    public List<cWebPacketRankingIfo> rankingList;
}

/// <summary>
/// 랭킹 리스트 데이터 인포 패킷 정의
/// </summary>
[Serializable]
public class cWebPacketRankingIfo
{
    /// <summary> 내 랭킹 여부 </summary>
    public bool myRanking;
    /// <summary> 랭킹 </summary>
    public int rank;
    /// <summary> 점수 </summary>
    public int score;

    /// <summary> 유저 프로필 </summary>
    public cWebPacketProfile profile;
}

/// <summary>
/// 서버 랭킹(Ranking) 가져오기 요청 패킷 정의
/// </summary>
public class cPacketReqGetRanking : cWebPacketReqBase
{
    /// <summary> 유저 점수 </summary>
    public int score;


    public cPacketReqGetRanking(string inToken, string inUserID) : base(inToken, inUserID)
    {
        _url = "/getRanking";
    }
}
/// <summary>
/// 서버 랭킹(Ranking) 가져오기 응답 패킷 정의
/// </summary>
public class cPacketResGetRanking : cWebPacketResBase
{
    /// <summary> 유저 랭킹 </summary>
    public cWebPacketRanking body;
}

/// <summary>
/// 서버 랭킹(Ranking) 설정하기 요청 패킷 정의
/// </summary>
public class cPacketReqSetRanking : cWebPacketReqBase
{
    /// <summary> 유저 점수 </summary>
    public int score;


    public cPacketReqSetRanking(string inToken, string inUserID) : base(inToken, inUserID)
    {
        _url = "/setRanking";
    }
}

/// <summary>
/// 서버 랭킹(Ranking) 설정하기 응답 패킷 정의
/// </summary>
public class cPacketResSetRanking : cWebPacketResBase
{

}
