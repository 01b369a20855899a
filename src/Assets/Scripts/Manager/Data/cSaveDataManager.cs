using UnityEngine;
using System.Text;

/// <summary>
/// 세이브 데이터 키
/// </summary>
public static class cSaveDataKey
{
    /// <summary> 골드 </summary>
    public readonly static string GOLD                  = "Gold";
    /// <summary> 베스트 스코어 </summary>
    public readonly static string BEST_SCORE            = "BestScore";
    /// <summary> 사운드 BGM </summary>
    public readonly static string SOUND_BGM             = "SoundBGM";
    /// <summary> 사운드 SFX </summary>
    public readonly static string SOUND_SFX             = "SoundSFX";
    /// <summary> 보상 시간 </summary>
    public readonly static string REWARD_TIME           = "RewardTime";
    /// <summary> 볼 아이디 </summary>
    public readonly static string BALL_ID               = "Ball_ID";
    /// <summary> 볼 잠금 </summary>
    public readonly static string BALL_LOCK             = "Ball_Lock";
    /// <summary> 국가 </summary>
    public readonly static string FLAG                  = "Flag";
    /// <summary> 팀 명 </summary>
    public readonly static string TEAM_NAME             = "TeamName";
    /// <summary> 첫 랭킹 오픈 여부 </summary>
    public readonly static string FIRST_RANK_OPEN       = "FirstRankOpen";
}
/// <summary>
/// 세이브 데이터 매니저(싱글톤)
/// </summary>
public class cSaveDataManager : cSingleton<cSaveDataManager>
{
    // [변수]: 스트링 빌더
    private StringBuilder _stringBuilder;


    /// <summary>
    /// 생성자
    /// </summary>
    public cSaveDataManager() { }


    /// <summary>
    /// 초기화
    /// </summary>
    public void Initialize()
    {
        // Must run before Load and SaveBallSkinLockData, because both write through this builder.
        if (_stringBuilder == null)     { _stringBuilder = new StringBuilder(); }
    }


    /// <summary>
    /// 로드
    /// </summary>
    public void Load()
    {
        // 골드
        int tmpGold = 0;
        // LoadData leaves the preset value when the key is absent. A first run therefore starts
        // with gold 0, both volumes 1.0, ball 1 and flag 0.
        LoadData(cSaveDataKey.GOLD, ref tmpGold, eSECURITY_TYPE.AES_256);
        cUserInfoData.SetGold(tmpGold);

        // 베스트 스코어 
        int tmpBestScore = 0;
        LoadData(cSaveDataKey.BEST_SCORE, ref tmpBestScore, eSECURITY_TYPE.AES_256);
        cUserInfoData.SetBestScore(tmpBestScore);

        // BGM 볼륨
        float tmpSoundBGM = 1.0f;
        LoadData(cSaveDataKey.SOUND_BGM, ref tmpSoundBGM, eSECURITY_TYPE.AES_256);
        cUserInfoData.SetSoundBGM(tmpSoundBGM);

        // SFX 볼륨
        float tmpSoundSFX = 1.0f;
        LoadData(cSaveDataKey.SOUND_SFX, ref tmpSoundSFX, eSECURITY_TYPE.AES_256);
        cUserInfoData.SetSoundSFX(tmpSoundSFX);


        // 보상 시간
        string tmpRewardTimeStr = string.Empty;
        LoadData(cSaveDataKey.REWARD_TIME, ref tmpRewardTimeStr, eSECURITY_TYPE.NONE);

        // An absent or empty value is saved back as "0". Later loads then find the key, and the
        // parse below reads 0 instead of empty text.
        if (string.IsNullOrEmpty(tmpRewardTimeStr) == true)
        {
            tmpRewardTimeStr = "0";
            SaveData(cSaveDataKey.REWARD_TIME, 0, eSECURITY_TYPE.NONE);
        }

        // long.Parse throws on text that is not a whole number. There is no fallback here.
        long tmpRewardTime = long.Parse(tmpRewardTimeStr);
        cUserInfoData.SetRewardTimeBinary(tmpRewardTime);


        // 볼 아이디
        int tmpBallID = 1;
        LoadData(cSaveDataKey.BALL_ID, ref tmpBallID, eSECURITY_TYPE.AES_256);
        cUserInfoData.SetBallID(tmpBallID);
        // 볼 잠금
        string tmpBallSkinLockDataStr = string.Empty;
        // When no lock data is saved, it is seeded from cExcelDataManager.BallDataList, so that
        // data must be loaded before Load runs.
        LoadData(cSaveDataKey.BALL_LOCK, ref tmpBallSkinLockDataStr, eSECURITY_TYPE.NONE);
        LoadBallSkinLockData(tmpBallSkinLockDataStr);


        // 국가
        int tmpFlagID = 0;
        LoadData(cSaveDataKey.FLAG, ref tmpFlagID, eSECURITY_TYPE.AES_256);
        cUserInfoData.SetFlagID(tmpFlagID);


        // 팀 명
        string tmpTeamName = string.Empty;
        LoadData(cSaveDataKey.TEAM_NAME, ref tmpTeamName, eSECURITY_TYPE.NONE);
        cUserInfoData.SetTeamName(tmpTeamName);
    }




    /// <summary>
    /// 데이터를 저장한다.
    /// </summary>
    /// <param name="inSaveDataKey">세이브 데이터 키</param>
    /// <param name="inValue">값</param>
    /// <param name="inSecurityType">보안 타입</param>
    public void SaveData(string inSaveDataKey, int inValue, eSECURITY_TYPE inSecurityType)
    {
        // Every value is stored in PlayerPrefs as a string. Load it with the same security type it
        // was saved with, or decryption or parsing fails.
        string value = GetEncrypt(inValue.ToString(), inSecurityType);

        PlayerPrefs.SetString(inSaveDataKey, value);
        // Saves to disk on every call, so a value persists even if the app quits right after.
        PlayerPrefs.Save();
    }
    /// <summary>
    /// 데이터를 저장한다.
    /// </summary>
    /// <param name="inSaveDataKey">세이브 데이터 키</param>
    /// <param name="inValue">값</param>
    /// <param name="inSecurityType">보안 타입</param>
    public void SaveData(string inSaveDataKey, float inValue, eSECURITY_TYPE inSecurityType)
    {
        string value = GetEncrypt(inValue.ToString(), inSecurityType);

        PlayerPrefs.SetString(inSaveDataKey, value);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// 데이터를 저장한다.
    /// </summary>
    /// <param name="inSaveDataKey">세이브 데이터 키</param>
    /// <param name="inValue">값</param>
    /// <param name="inSecurityType">보안 타입</param>
    public void SaveData(string inSaveDataKey, string inValue, eSECURITY_TYPE inSecurityType)
    {
        string value = GetEncrypt(inValue.ToString(), inSecurityType);

        PlayerPrefs.SetString(inSaveDataKey, value);
        PlayerPrefs.Save();
    }




    /// <summary>
    /// 데이터를 로드한다.
    /// </summary>
    /// <param name="inSaveDataKey">세이브 데이터 키</param>
    /// <param name="inValue">값</param>
    /// <param name="inSecurityType">보안 타입</param>
    public void LoadData(string inSaveDataKey, ref int inValue, eSECURITY_TYPE inSecurityType)
    {
        // An absent key returns without touching the ref, so the caller's preset value is the
        // default. Text that is not an int makes int.Parse throw.
        if (PlayerPrefs.HasKey(inSaveDataKey) == false) { return; }

        string value = GetDecrypt(PlayerPrefs.GetString(inSaveDataKey), inSecurityType);

        inValue = int.Parse(value);
    }
    /// <summary>
    /// 데이터를 로드한다.
    /// </summary>
    /// <param name="inSaveDataKey">세이브 데이터 키</param>
    /// <param name="inValue">값</param>
    /// <param name="inSecurityType">보안 타입</param>
    public void LoadData(string inSaveDataKey, ref float inValue, eSECURITY_TYPE inSecurityType)
    {
        if (PlayerPrefs.HasKey(inSaveDataKey) == false) { return; }

        string value = GetDecrypt(PlayerPrefs.GetString(inSaveDataKey), inSecurityType);

        inValue = float.Parse(value);
    }
    /// <summary>
    /// 데이터를 로드한다.
    /// </summary>
    /// <param name="inSaveDataKey">세이브 데이터 키</param>
    /// <param name="inValue">값</param>
    /// <param name="inSecurityType">보안 타입</param>
    public void LoadData(string inSaveDataKey, ref string inValue, eSECURITY_TYPE inSecurityType)
    {
        if (PlayerPrefs.HasKey(inSaveDataKey) == false) { return; }

        inValue = GetDecrypt(PlayerPrefs.GetString(inSaveDataKey), inSecurityType);
    }




    /// <summary>
    /// 보안 타입에 따른 암호화 값을 가져온다.
    /// </summary>
    /// <param name="inValue">값</param>
    /// <param name="inSecurityType">보안 타입</param>
    private string GetEncrypt(string inValue, eSECURITY_TYPE inSecurityType)
    {
        string value = inValue;

        // Only AES_256 changes the text. NONE stores it as plain text.
        if (inSecurityType == eSECURITY_TYPE.AES_256)
        {
            value = Security.cAES.AESEncrypt256(inValue, "YOUR_32_BYTE_AES_KEY_PLACEHOLDER");
        }

        return value;
    }
    /// <summary>
    /// 보안 타입에 따른 복호화 값을 가져온다.
    /// </summary>
    /// <param name="inValue">값</param>
    /// <param name="inSecurityType">보안 타입</param>
    private string GetDecrypt(string inValue, eSECURITY_TYPE inSecurityType)
    {
        string value = inValue;

        // Must mirror GetEncrypt: text saved with NONE is returned unchanged, and only AES_256
        // text is decrypted.
        if (inSecurityType == eSECURITY_TYPE.AES_256)
        {
            value = Security.cAES.AESDecrypt256(inValue, "YOUR_32_BYTE_AES_KEY_PLACEHOLDER");
        }

        return value;
    }




    /// <summary>
    /// 볼 스킨 잠금 데이터를 로드한다.
    /// </summary>
    /// <param name="inBallSkinLockDataStr">볼 스킨 잠금 데이터 문자열 (ID,LOCK:ID,LOCK:...)</param>
    private void LoadBallSkinLockData(string inBallSkinLockDataStr)
    {
        // Example string: "1,0:2,1:" means ball 1 is unlocked and ball 2 is locked. The trailing
        // colon leaves an empty last entry, which the loop skips.
        int tmpBallID = 0;
        int tmpLockFlag = 1; // 0: 잠금해제, 1: 잠금


        if (string.IsNullOrEmpty(inBallSkinLockDataStr) == true)
        {
            // 데이터가 없을 경우 : 초기 데이터로 세팅 후 리턴 처리
            
            _stringBuilder.Length = 0;
            
            // First run: the lock state comes from each row's ballLock value and is saved at once,
            // so the key exists on the next load.
            for (int i = 0; i < cExcelDataManager.BallDataList.Count; i++)
            {
                tmpBallID = cExcelDataManager.BallDataList[i].id;
                tmpLockFlag = cExcelDataManager.BallDataList[i].ballLock;

                _stringBuilder.Append(tmpBallID);
                _stringBuilder.Append(",");
                _stringBuilder.Append(tmpLockFlag);
                _stringBuilder.Append(":");

                // Any nonzero lock value counts as locked.
                cUserInfoData.SetBallSkinLockData(tmpBallID, tmpLockFlag == 0 ? false : true);
            }

            SaveData(cSaveDataKey.BALL_LOCK, _stringBuilder.ToString(), eSECURITY_TYPE.NONE);

            return;
        }


        string[] ballSkinDataArray = inBallSkinLockDataStr.Split(':');
        string[] ballSkinKeyValueArray = null;

        for (int i = 0; i < ballSkinDataArray.Length; i++)
        {
            if (string.IsNullOrEmpty(ballSkinDataArray[i]) == true) { continue; }


            ballSkinKeyValueArray = ballSkinDataArray[i].Split(',');
            // Each entry needs an ID and a flag separated by a comma. An entry without a comma
            // makes index 1 out of range.
            tmpBallID = int.Parse(ballSkinKeyValueArray[0]);
            tmpLockFlag = int.Parse(ballSkinKeyValueArray[1]);

            cUserInfoData.SetBallSkinLockData(tmpBallID, tmpLockFlag == 0 ? false : true);
        }
    }
    /// <summary>
    /// 볼 스킨 잠금 데이터 세이브
    /// </summary>
    public void SaveBallSkinLockData()
    {
        // Rebuilds the whole string from the dictionary. Entry order does not matter, because
        // loading handles each pair on its own.
        _stringBuilder.Length = 0;


        System.Collections.Generic.Dictionary<int, bool> ballSkinLockDic = null;
        cUserInfoData.GetBallSkinLockDataDic(ref ballSkinLockDic);

        var enumerator = ballSkinLockDic.GetEnumerator();

        while(enumerator.MoveNext())
        {
            _stringBuilder.Append(enumerator.Current.Key);
            _stringBuilder.Append(",");
            // Locked (true) is written as 1 and unlocked as 0, matching the check in
            // LoadBallSkinLockData.
            _stringBuilder.Append(enumerator.Current.Value == false ? 0 : 1);
            _stringBuilder.Append(":");
        }

        SaveData(cSaveDataKey.BALL_LOCK, _stringBuilder.ToString(), eSECURITY_TYPE.NONE);



        ballSkinLockDic = null;
    }


    /// <summary>
    /// 파괴
    /// </summary>
    public void Destroy()
    {
        // After this, Initialize must be called again before lock data is loaded or saved.
        _stringBuilder = null;
    }
}
