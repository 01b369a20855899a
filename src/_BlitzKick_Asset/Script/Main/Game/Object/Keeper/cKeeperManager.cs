/*
 * Owns the scene's keepers and decides which are on the field and what color each wears. A keeper
 * in the NONE state is a free slot. IDLE or CREATE means it is on the field. ResetKeeper starts a
 * round with keeper 0 alone. CreateKeeper fills free slots with colors that no active keeper
 * already holds. ExitKeeper sends the field keepers away. Colors come from a
 * cKeeperColorController created in Awake, so Awake must run before ResetKeeper, CreateKeeper or
 * IncreaseColorCount. List indices double as eDIRECTION_TYPE values.
 */
using UnityEngine;
using System.Collections.Generic;

public class cKeeperManager : cMonoSingleton<cKeeperManager>
{
    [Space(5f)]
    [Header("--- Property ---")]
    [SerializeField] private List<cKeeper>      _keeperList           = null;

    private cKeeperColorController _keeperColorController             = null;

    //  -----------------------------------------------    

    protected override void Awake()
    {
        base.Awake();

        if (_keeperColorController == null)
        {
            _keeperColorController = new cKeeperColorController(this);
        }
    }

    //  -----------------------------------------------

    public void Load()
    {
        if (_keeperList == null)
        {
            return;
        }

        for (int i = 0; i < _keeperList.Count; ++i)
        {
            _keeperList[i].Load();
        }
    }

    public void ResetKeeper()
    {
        // The level's color range bounds the colors the controller can hand out this round.
        int keeperColorMinCount = cExcelDataManager.GameLevelData.colorArrayMin;
        int keeperColorMaxCount = cExcelDataManager.GameLevelData.colorArrayMax;
        
        _keeperColorController.ResetKeeperColor(keeperColorMinCount, keeperColorMaxCount);

        for (int i = 0; i < _keeperList.Count; ++i)
        {
            if (_keeperList[i] == null)
            {
                continue;
            }

            // Only slot 0 starts in play, in IDLE. Every other slot is hidden and set to NONE so
            // CreateKeeper can pick it.
            if (i == 0)
            {
                _keeperList[i].SetActive(true);

                eCOLOR_TYPE colorType = _keeperColorController.GetRandomColor();
                _keeperList[i].Init(colorType);

                _keeperList[i].ChangeState(eKEEPER_STATE.IDLE);
            }
            else
            {
                _keeperList[i].SetActive(false);
                _keeperList[i].ChangeState(eKEEPER_STATE.NONE);
            }
        }
    }
    
    public void CreateKeeper()
    {
        // Picks random slots until the required number of NONE keepers have been activated. A slot
        // that is already busy is simply redrawn, so the list needs at least that many keepers in
        // NONE. Each new keeper enters CREATE, which stops it from being picked again in the same
        // call.
        int keeperCreateCount = cInGameInfoData.GetKeeperCreateCount();
        int createSuccessCount = 0;

        int randomIndex = 0;
        eCOLOR_TYPE nextColor = eCOLOR_TYPE.NONE;

        while (true)
        {
            randomIndex = Random.Range(0, _keeperList.Count);
            if (_keeperList[randomIndex].GetCurStateKey() == eKEEPER_STATE.NONE)
            {
                _keeperList[randomIndex].SetActive(true);

                // The chosen keeper is still in NONE here, so its old color does not count as
                // taken.
                nextColor = GetKeeperColorNotOverlap();
                _keeperList[randomIndex].Init(nextColor);
                _keeperList[randomIndex].ChangeState(eKEEPER_STATE.CREATE);
                createSuccessCount += 1;
            }

            if (keeperCreateCount == createSuccessCount)
            {
                break;
            }
        }
    }

    public void ExitKeeper()
    {
        for (int i = 0; i < _keeperList.Count; ++i)
        {
            if (_keeperList[i] == null)
            {
                continue;
            }

            // Only keepers in IDLE or CREATE are sent to EXIT. Keepers in NONE, HIT, DIE or EXIT
            // are left alone.
            if (_keeperList[i].GetCurStateKey() != eKEEPER_STATE.IDLE &&
                _keeperList[i].GetCurStateKey() != eKEEPER_STATE.CREATE)
            {
                continue;
            }

            _keeperList[i].ChangeState(eKEEPER_STATE.EXIT);
        }
    }

    /// <summary>
    /// Draws colors until one is held by no keeper outside NONE. It therefore returns only if the
    /// controller can offer a color that no active keeper holds. Example: if the active keepers are
    /// red and blue, a red draw is rejected and a green draw is returned.
    /// </summary>
    private eCOLOR_TYPE GetKeeperColorNotOverlap()
    {
        eCOLOR_TYPE nextColor = eCOLOR_TYPE.NONE;
        bool isExist = false;

        while (true)
        {
            nextColor = _keeperColorController.GetRandomColor();
            isExist = false;
                        
            for (int i = 0; i < _keeperList.Count; ++i)
            {
                if (_keeperList[i].GetCurStateKey() == eKEEPER_STATE.NONE)
                {
                    continue;
                }

                if (_keeperList[i].GetKeeperColorType() == nextColor)
                {
                    isExist = true;
                    break;
                }
            }

            if (isExist == false)
            {
                break;
            }
        }

        return nextColor;
    }

    //  -----------------------------------------------

    public cKeeper GetKeeper(eDIRECTION_TYPE inDirectionType)
    {
        // Index i of the list is the keeper for direction i, so the list order must match
        // eDIRECTION_TYPE.
        return _keeperList[(int)inDirectionType];
    }

    public List<cKeeper> GetKeeperList()
    {
        return _keeperList;
    }

    /// <summary>
    /// Returns the color of a randomly chosen keeper in IDLE or CREATE. At least one keeper must be
    /// in those states for the loop to end.
    /// </summary>
    public eCOLOR_TYPE GetRandomKeeperColor()
    {
        int randomIndex = 0;

        while (true)
        {
            randomIndex = Random.Range(0, _keeperList.Count);
            if (_keeperList[randomIndex].GetCurStateKey() == eKEEPER_STATE.IDLE ||
                _keeperList[randomIndex].GetCurStateKey() == eKEEPER_STATE.CREATE)
            {
                break;
            }
        }        

        return _keeperList[randomIndex].GetKeeperColorType();
    }
    
    /// <summary>
    /// Any keeper is accepted except one whose HP is 1 and whose index equals the target direction.
    /// Example: if the target keeper has 1 HP, the draw repeats until it lands on another index.
    /// State is not checked here.
    /// </summary>
    public eCOLOR_TYPE GetRandomKeeperColor(eDIRECTION_TYPE inTargetDirectionType)
    {
        int randomIndex = 0;

        while (true)
        {
            randomIndex = Random.Range(0, _keeperList.Count);
            if (_keeperList[randomIndex].GetHp() == 1)
            {
                if (randomIndex != (int)inTargetDirectionType)
                {
                    break;
                }
            }
            else
            {
                break;
            }
        }

        return _keeperList[randomIndex].GetKeeperColorType();
    }

    public void IncreaseColorCount()
    {
        if (_keeperColorController == null)
        {
            return;
        }

        _keeperColorController.IncreaseColorCount();
    }

    public Color GetKeeperColorTypeToColor( eCOLOR_TYPE inColorType )
    {
        // Each of the five keeper colors maps to a fixed HTML hex code, which Unity parses into a
        // Color.
        Color outColor = Color.black;
        string hexCode = string.Empty;
        
        switch (inColorType)
        {
            case eCOLOR_TYPE.COLOR_BLUE:
                hexCode = "#0076b5";
                break;
            case eCOLOR_TYPE.COLOR_GREEN:
                hexCode = "#00a64b";
                break;
            case eCOLOR_TYPE.COLOR_RED:
                hexCode = "#cf3030";
                break;
            case eCOLOR_TYPE.COLOR_VIOLET:
                hexCode = "#853fab";
                break;
            case eCOLOR_TYPE.COLOR_YELLOW:
                hexCode = "#ffc01f";
                break;
        }

        ColorUtility.TryParseHtmlString(hexCode, out outColor);

        return outColor;
    }

    //  -----------------------------------------------

    protected override void OnDestroy()
    {
        base.OnDestroy();

        // Clears the list and releases the color controller.
        if (_keeperList != null)
        {
            _keeperList.Clear();
        }

        if (_keeperColorController != null)
        {
            _keeperColorController.Destroy();
            _keeperColorController = null;
        }
    }    
}
