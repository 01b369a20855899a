/*
 * Static holder for game tables read from JSON resources: one level-settings record plus lists of
 * balls, flags, cheer images and slang patterns. Initialize must run first. It registers LitJson
 * conversions so float fields are written as double and read from double, and it creates empty
 * containers. Load then fills those containers through JsonReader. Lookups are linear scans by id,
 * and the slang check runs every stored pattern as a regular expression. Destroy clears and nulls
 * everything, after which the lookups throw until Initialize runs again.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using LitJson;

public static class cExcelDataManager
{
    /// <summary>
    /// Holds the single level-settings record; it is null before Initialize and after Destroy.
    /// </summary>
    private static cGameLevelData _gameLevelExcelData = null;
    public static cGameLevelData GameLevelData
    {
        get { return _gameLevelExcelData; }
    }

    /// <summary>
    /// The getters below return these list objects directly, so callers hold the live list, not a
    /// copy.
    /// </summary>
    private static List<cBallData>              _ballDataList            = null;
    private static List<cFlagData>              _flagDataList            = null;
    private static List<cCheerImageData>        _cheerImageDataList      = null;
    private static List<cTextSlangData>         _textSlangDataList       = null;

    public static List<cBallData> BallDataList
    {
        get { return _ballDataList; }
    }

    public static List<cFlagData> FlagDataList
    {
        get { return _flagDataList; }
    }

    public static List<cCheerImageData> CheerImageDataList
    {
        get { return _cheerImageDataList; }
    }

    public static void Initialize()
    {
        // Registered before any load because cGameLevelData has float fields, which JSON reading
        // and writing would otherwise handle as double.
        JsonMapper.RegisterExporter<float>((obj, writer) => writer.Write(Convert.ToDouble(obj)));
        // importer registration for a pair of types actually performs an explicit conversion between said types
        JsonMapper.RegisterImporter<double, float>(Convert.ToSingle);

        // Each container is created only when it is null, so calling Initialize twice keeps data
        // that was already loaded.
        if (_gameLevelExcelData == null)
        {
            _gameLevelExcelData = new cGameLevelData();
        }

        if(_ballDataList == null)
        {
            _ballDataList = new List<cBallData>();
        }

        if (_flagDataList == null)
        {
            _flagDataList = new List<cFlagData>();
        }

        if (_cheerImageDataList == null)
        {
            _cheerImageDataList = new List<cCheerImageData>();
        }

        if(_textSlangDataList == null)
        {
            _textSlangDataList = new List<cTextSlangData>();
        }
    }

    public static void Load()
    {
        // Paths use backslashes and no extension, and are passed unchanged to JsonReader.
        LoadExcelDataTable<cGameLevelData>("ExcelData\\GameLevelData", ref _gameLevelExcelData);
        LoadExcelDataListTable<cBallData>("ExcelData\\BallData", ref _ballDataList);
        LoadExcelDataListTable<cFlagData>("ExcelData\\FlagData", ref _flagDataList);
        LoadExcelDataListTable<cCheerImageData>("ExcelData\\CheerImageData", ref _cheerImageDataList);

        // Until this table loads, the slang list stays empty and IsSlangString returns false for
        // every input.
        LoadExcelDataListTable<cTextSlangData>("ExcelData\\TextSlang", ref _textSlangDataList);
    }

    /// <summary>
    /// Both helpers only forward to the matching JsonReader.LoadTable overload: this one for a
    /// single record, the next one for a list. The cExcelDataBase constraint limits them to table
    /// types.
    /// </summary>
    private static void LoadExcelDataTable<T>(string inFilePath, ref T inExcelData) where T : cExcelDataBase
    {
        JsonReader.LoadTable<T>(inFilePath, ref inExcelData);
    }
    private static void LoadExcelDataListTable<T>(string inFilePath, ref List<T> inExcelDataList) where T : cExcelDataBase
    {
        JsonReader.LoadTable<T>(inFilePath, ref inExcelDataList);
    }

    /// <summary>
    /// Returns the first entry whose id matches, so with duplicate ids the later entries are never
    /// found. An unknown id returns null, which callers must check.
    /// </summary>
    public static cFlagData GetFlagData(int inFlagID)
    {
        for (int i = 0; i < _flagDataList.Count; ++i)
        {
            if (_flagDataList[i].id == inFlagID)
            {
                return _flagDataList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Same linear search as GetFlagData: the first match, or null.
    /// </summary>
    public static cCheerImageData GetCheerImageData(int inCheerImageID)
    {
        for (int i = 0; i < _cheerImageDataList.Count; ++i)
        {
            if (_cheerImageDataList[i].id == inCheerImageID)
            {
                return _cheerImageDataList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Same search over the balls; its cost grows with the list length on every call.
    /// </summary>
    public static cBallData GetBallData(int inBallID)
    {
        for(int i = 0; i < _ballDataList.Count; ++i)
        {
            if(_ballDataList[i].id == inBallID)
            {
                return _ballDataList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Each slangEnglish value is a regular expression tested case-insensitively against any part
    /// of the input. For example, the pattern "abc" matches "xAbCx". The first hit returns true,
    /// and an empty list returns false.
    /// </summary>
    public static bool IsSlangString(string inStr)
    {
        for (int i = 0; i < _textSlangDataList.Count; ++i)
        {
            if (Regex.IsMatch(inStr, _textSlangDataList[i].slangEnglish, RegexOptions.IgnoreCase))
            {
                return true;
            }
        }
        return false;
    }

    public static void Destroy()
    {
        // The level record is only dropped, but each list is cleared first, so any caller still
        // holding one of these lists sees it empty.
        _gameLevelExcelData = null;

        if (_ballDataList != null)
        {
            _ballDataList.Clear();
            _ballDataList = null;
        }
        if (_flagDataList != null)
        {
            _flagDataList.Clear();
            _flagDataList = null;
        }
        if (_cheerImageDataList != null)
        {
            _cheerImageDataList.Clear();
            _cheerImageDataList = null;
        }
        if (_textSlangDataList != null)
        {
            _textSlangDataList.Clear();
            _textSlangDataList = null;
        }
    }
}

/// <summary>
/// Tuning record for a play session; its float fields rely on the double-to-float importer
/// registered in Initialize.
/// </summary>
public class cGameLevelData : cExcelDataBase
{
    // ball size
    public readonly float           inputSize;
    // ball speed
    public readonly float           ballSpeed;

    public readonly int             colorArrayMin;
    public readonly int             colorArrayMax;

    // timer 초기값
    public readonly float           timerDefault;
    // Goal 성공시 시간 충전량
    public readonly float           timerChargePerGoal;
    // 상대 블록 성공시 시간 충전량
    public readonly float           timerChargePerKeeper;
    // 콤보 배율
    public readonly float           timerApplyRate;
    // 콤보 배율 제한 즉 "콤보2 x 1.2배, 콤보3 x 1.4배, 콤보4 이상 x 1.5배" 에서 "1.5배" 같은 제한값
    public readonly float           timerApplyLimit;
    // 슈팅 실패시 시간 쿨차감
    public readonly float           timerDischargePerGoal;

    // 블럭 HP
    public readonly int             keeperHp;
    // 페이즈 초단계 ex> 첫 페이즈는 5로 시작한다. 
    public readonly int             extendPhaseFirst;
    // 페이즈 다음 ex> 5 이후에 7이나온다,
    public readonly int             extendPhaseNext;

    // 콤보 시작 비율
    public readonly int             comboStartRate;

    public readonly float           rewardBoxCooldownSec;

    public readonly int             rewardBoxValue;


    public readonly int             sfxOffWaveCount;
}

public class cBallData : cExcelDataBase
{
    /// <summary>
    /// id is the key that GetBallData searches by.
    /// </summary>
    public readonly int             id;
    public readonly string          name;

    public readonly string          shopResourceName;
    public readonly string          keyName;
    public readonly int             price;

    public readonly int             ballLock;
}

public class cFlagData : cExcelDataBase
{
    public readonly int     id;
    public readonly string  flagName;
    public readonly string  flagResourceFile;
}

public class cCheerImageData : cExcelDataBase
{
    public readonly int             id;
    public readonly string          name;
    public readonly string          mainResource;
    public readonly string          subResource;
}

public class cTextSlangData : cExcelDataBase
{
    /// <summary>
    /// Treated as a regular-expression pattern, not plain text, because IsSlangString passes it to
    /// Regex.IsMatch; special characters act as regex operators.
    /// </summary>
    public readonly string          slangEnglish;
}

/// <summary>
/// Empty base class used only to restrict the generic loaders to table types.
/// </summary>
public abstract class cExcelDataBase
{

}
