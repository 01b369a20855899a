/*
 * Sends JSON bodies by HTTP POST to a base address plus a path and passes the parsed reply to a
 * callback. Send starts a coroutine that waits for the request. On success it parses the text into
 * T with JsonUtility; on error it passes false and default(T). Destroy stops every pending
 * request, and their callbacks then never run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class cWebNetworkManager : cMonoSingleton<cWebNetworkManager>
{
    private string _serverAddress = string.Empty;

    public void Initialize()
    {

    }

    public void SetServerAddress(string inServerAddress)
    {
        _serverAddress = inServerAddress;
    }

    public void Send<T>(string inUri, string inHttpData, Action<bool, T> inResponseCallback)
    {
        // No separator is inserted, so the address and the path together must supply exactly one
        // slash between them.
        var url = _serverAddress + inUri;
        StartCoroutine(SendPacket(url, inHttpData, inResponseCallback));
    }

    private IEnumerator SendPacket<T>(string inUrl, string inHttpData, Action<bool, T> inResponseCallback)

    {
        Dictionary<string, string> headers = new Dictionary<string, string>();
        headers.Add("Content-Type", "application/json;charset=UTF-8");

        byte[] data = Encoding.UTF8.GetBytes(inHttpData.ToCharArray());
        WWW WWWsend = new WWW(inUrl, data, headers);

        // The 0.003 s wait is shorter than a frame, so in practice this polls once per frame, and
        // it also stops as soon as an error appears.
        while (true)
        {
            if (WWWsend.isDone)
                break;
            else if (!string.IsNullOrEmpty(WWWsend.error))
                break;
            else
            {
                yield return new WaitForSeconds(0.003f);
            }
        }

        if (string.IsNullOrEmpty(WWWsend.error))
        {
            if (inResponseCallback != null)
            {
                // JsonUtility fills only the serializable fields of T; if the callback is null, no
                // parsing happens.
                T resData = cWebNetworkManager.Instance.GetData<T>(WWWsend.text);
                inResponseCallback(true, resData);
            }
        }
        else
        {
            if (inResponseCallback != null)
                inResponseCallback(false, default(T));
        }
    }

    public T GetData<T>(string inResData)
    {
        return JsonUtility.FromJson<T>(inResData);
    }

    /// <summary>
    /// 해당 인스턴스 파괴
    /// </summary>
    public void Destroy()
    {
        StopAllCoroutines();
    }
}
