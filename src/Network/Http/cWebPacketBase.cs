/*
 * Base shapes for JSON web packets: a request nests a token and user id in a user-info object and
 * serializes itself with JsonUtility, and a response begins with a header holding an integer
 * result code.
 */
using System;
using UnityEngine;

#region 유저 정보

[Serializable]
public class cWebPacketUserInfo
{
    public string token = string.Empty;
    public string userId = string.Empty;
}

#endregion

#region 응답 헤더
[Serializable]
public class cWebPacketHeader
{
    public int resultCode;
}

#endregion

#region 요청 기본 정보

[Serializable]
public class cWebPacketReqBase
{
    [SerializeField]
    protected cWebPacketUserInfo userInfo;
    /// <summary>
    /// Left out of the request body, because JsonUtility writes only public or SerializeField
    /// fields; stays empty unless a subclass sets it.
    /// </summary>
    protected string _url = string.Empty;

    public cWebPacketReqBase(string inToken, string inUserID)
    {
        if (userInfo == null)
            userInfo = new cWebPacketUserInfo();

        userInfo.token = inToken;
        userInfo.userId = inUserID;
    }

    public string GetUrl()
    {
        return _url;
    }

    public string GetHttpData()
    {
        return JsonUtility.ToJson(this);
    }
}

#endregion

#region 응답 기본 정보

[Serializable]
public class cWebPacketResBase
{
    public cWebPacketHeader header;
}
#endregion
