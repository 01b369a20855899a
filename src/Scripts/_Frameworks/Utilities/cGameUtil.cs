using System.Text;
using UnityEngine;

public static class cGameUtil
{
    /// <summary>
    /// 대상 포지션기준에 반경을 더한 랜덤한 포지션을 가져오는 함수
    /// </summary>
    /// <param name="targetPosition">대상 포지션</param>
    /// <param name="radius">반경</param>
    /// <returns>랜덤한 포지션</returns>
    public static Vector3 GetRandomPosition(Vector3 targetPosition, float radius)
    {
        Vector3 randomPosition = targetPosition;

        randomPosition.x += Random.Range(-radius, radius);
        randomPosition.y += Random.Range(-radius, radius);
        randomPosition.z += Random.Range(-radius, radius);

        return randomPosition;
    }

    /// <summary>
    /// Offsets only x and z, keeping the target's height. Each axis has its own half-width.
    /// </summary>
    public static Vector3 GetRandomPositionXZ(Vector3 targetPosition, float radiusX, float radiusZ)
    {
        Vector3 randomPosition = targetPosition;

        randomPosition.x += Random.Range(-radiusX, radiusX);
        randomPosition.y = targetPosition.y;
        randomPosition.z += Random.Range(-radiusZ, radiusZ);

        return randomPosition;
    }

    public static Vector3 GetRandomPositionXZ(Vector3 targetPosition, float radius)
    {
        return GetRandomPositionXZ(targetPosition, radius, radius);
    }

    /// <summary>
    /// Offsets only x and y, keeping the target's z.
    /// </summary>
    public static Vector3 GetRandomPositionXY(Vector3 targetPosition, float radiusX, float radiusY)
    {
        Vector3 randomPosition = targetPosition;

        randomPosition.x += Random.Range(-radiusX, radiusX);
        randomPosition.y += Random.Range(-radiusY, radiusY);
        randomPosition.z = targetPosition.z;

        return randomPosition;
    }

    public static Vector3 GetRandomPositionXY(Vector3 targetPosition, float radius)
    {
        return GetRandomPositionXY(targetPosition, radius, radius);
    }

    /// <summary>
    /// Shared by every formatter here, including the GetTimeToString helper, which resets it.
    /// </summary>
    public static StringBuilder _stringBuilder = new StringBuilder();

    /// <summary>
    /// 초로 들어온 시간을 00:00 형태로 바꿔주어 구해주는 함수(단위 시간이 최대 1시간 미만일 때)
    /// </summary>
    /// <param name="timeSecond">초 단위</param>
    /// <param name="minuteEndStr">분단위 글자 이후 문자열</param>
    /// <param name="secondEndStr">초단위 글자 이후 문자열</param>
    /// <param name="outTimeStr">나온 문자열</param>
    public static void GetTimeToString_ms(int timeSecond, string minuteEndStr, string secondEndStr, ref string outTimeStr)
    {
        int minuteTime = timeSecond / 60;
        string minuteTimeStr = string.Empty;
        // Every part is formatted before the builder is reset below, because GetTimeToString
        // reuses and overwrites the same builder.
        GetTimeToString(minuteTime, ref minuteTimeStr);

        int secondTime = Mathf.RoundToInt(timeSecond % 60);
        string secondTimeStr = string.Empty;
        GetTimeToString(secondTime, ref secondTimeStr);

        _stringBuilder.Length = 0;
        _stringBuilder.Append(minuteTimeStr);
        _stringBuilder.Append(minuteEndStr);
        _stringBuilder.Append(secondTimeStr);
        _stringBuilder.Append(secondEndStr);

        outTimeStr = _stringBuilder.ToString();
    }

    public static void GetTimeToString_ms(int timeSecond, ref string outTimeStr)
    {
        GetTimeToString_ms(timeSecond, ":", string.Empty, ref outTimeStr);
    }

    /// <summary>
    /// 초로 들어온 시간을 00:00:00 형태로 바꿔주어 구해주는 함수(단위 시간이 최대 1시간 이상일 때)
    /// </summary>
    /// <param name="timeSecond">초 단위</param>
    /// <param name="hourEndStr">시간단위 글자 이후 문자열</param>
    /// <param name="minuteEndStr">분단위 글자 이후 문자열</param>
    /// <param name="secondEndStr">초단위 글자 이후 문자열</param>
    /// <param name="outTimeStr">나온 문자열</param>
    public static void GetTimeToString_hms(int timeSecond, string hourEndStr, string minuteEndStr, string secondEndStr, ref string outTimeStr)
    {
        int hourTime = timeSecond / 60 / 60;
        string hourTimeStr = string.Empty;
        GetTimeToString(hourTime, ref hourTimeStr);

        int minuteTime = timeSecond / 60 % 60;
        string minuteTimeStr = string.Empty;
        GetTimeToString(minuteTime, ref minuteTimeStr);

        int secondTime = Mathf.RoundToInt(timeSecond % 60);
        string secondTimeStr = string.Empty;
        GetTimeToString(secondTime, ref secondTimeStr);

        _stringBuilder.Length = 0;
        _stringBuilder.Append(hourTimeStr);
        _stringBuilder.Append(hourEndStr);
        _stringBuilder.Append(minuteTimeStr);
        _stringBuilder.Append(minuteEndStr);
        _stringBuilder.Append(secondTimeStr);
        _stringBuilder.Append(secondEndStr);

        outTimeStr = _stringBuilder.ToString();
    }

    public static void GetTimeToString_hms(int timeSecond, ref string outTimeStr)
    {
        GetTimeToString_hms(timeSecond, ":", ":", string.Empty, ref outTimeStr);
    }

    /// <summary>
    /// Pads a value below 10 with a leading zero, e.g. 7 gives "07". Values of 100 or more keep all
    /// digits: 123 gives "12" then "3", so "123".
    /// </summary>
    private static void GetTimeToString(int time, ref string outTimeStr)
    {
        string timeStr = string.Empty;

        if (time == 0)
        {
            timeStr = "00";
        }
        else
        {
            // Clears the shared builder, so a caller must not hold text in it across this call.
            _stringBuilder.Length = 0;
            _stringBuilder.Append(time / 10);
            _stringBuilder.Append(time % 10);
            timeStr = _stringBuilder.ToString();
        }

        outTimeStr = timeStr;
    }

    /// <summary>
    /// 터치 포지션에 따라 Raycast를 이용해 게임오브젝트를 가져오는 함수(LayerName으로 찾아옴)
    /// </summary>
    /// <param name="mainCamera">메인 카메라</param>
    /// <param name="inPos">터치 포지션</param>
    /// <param name="layerName">LayerName</param>
    /// <typeparam name="T">반환 컴포넌트 타입</typeparam>
    /// <returns>성공시 반환 컴포넌트 타입, 실패시 null</returns>
    public static T GetGameObjectClick<T>(Camera mainCamera, Vector3 inPos, string layerName) 
    {
        RaycastHit hitInfo;
        Ray ray = mainCamera.ScreenPointToRay(inPos);

        // An unknown layer name yields -1, and 1 << -1 selects only layer 31.
        if (Physics.Raycast(ray, out hitInfo, mainCamera.farClipPlane, 1 << LayerMask.NameToLayer(layerName)))
        {
            // RaycastHit.transform is the attached Rigidbody's transform when there is one,
            // otherwise the collider's. The component is looked up on that object only. Returns
            // null when not found.
            return hitInfo.transform.GetComponent<T>();
        }

        return default(T);
    }

    /// <summary>
    /// 터치 포지션에 따라 Raycast를 이용해 게임오브젝트를 가져오는 함수(LayerMask로 찾아옴)
    /// </summary>
    /// <param name="mainCamera">메인 카메라</param>
    /// <param name="inPos">터치 포지션</param>
    /// <param name="layerMask">LayerMask</param>
    /// <typeparam name="T">반환 컴포넌트 타입</typeparam>
    /// <returns>성공시 반환 컴포넌트 타입, 실패시 null</returns>
    public static T GetGameObjectClick<T>(Camera mainCamera, Vector3 inPos, int layerMask)
    {
        RaycastHit hitInfo;
        Ray ray = mainCamera.ScreenPointToRay(inPos);

        if (Physics.Raycast(ray, out hitInfo, mainCamera.farClipPlane, layerMask))
        {
            return hitInfo.transform.GetComponent<T>();
        }

        return default(T);
    }

    /// <summary>
    /// 터치 포지션에 따라 Raycast를 이용해 게임오브젝트를 가져오는 함수(LayerMask없이 찾아옴)
    /// </summary>
    /// <param name="mainCamera">메인 카메라</param>
    /// <param name="inPos">터치 포지션</param>   
    /// <typeparam name="T">반환 컴포넌트 타입</typeparam>
    /// <returns>성공시 반환 컴포넌트 타입, 실패시 null</returns>
    public static T GetGameObjectClick<T>(Camera mainCamera, Vector3 inPos)
    {
        RaycastHit hitInfo;
        Ray ray = mainCamera.ScreenPointToRay(inPos);

        if (Physics.Raycast(ray, out hitInfo, mainCamera.farClipPlane))
        {
            return hitInfo.transform.GetComponent<T>();
        }

        return default(T);
    }
}
