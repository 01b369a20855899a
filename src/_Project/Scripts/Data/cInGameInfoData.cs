/*
 * Holds the current round's state in static fields: score, best score, wave, keeper count, combo
 * count, a score milestone, the selected flag and a first-rank-open flag. Initialize resets the
 * score, best score, wave, keeper count and milestone, and leaves the combo count and both flags
 * as they are.
 */
using UnityEngine;

public static class cInGameInfoData
{
    // private variable ------------------------------------------------------
    private static int _score = 0;
    private static int _bestScore = 0;
    /// <summary>
    /// The wave starts at 1 and IncreaseGameWave pre-increments it, so the first call returns 2.
    /// </summary>
    private static int _gameWave = 1;
    private static int _keeperCreateCount = 1;
    private static int _comboCount = 0;
    private static int _effectScoreRate = 1;

    private static int _selectFlagID = 0;

    private static bool _isFirstRankOpen = false;

    //---------------------------------------------------------------------------
    public static void Initialize()
    {
        _score = 0;
        _bestScore = 0;
        _gameWave = 1;
        _keeperCreateCount = 1;

        _effectScoreRate = 0;
    }

    public static void SetScore(int inScore)
    {
        _score = inScore;
    }

    public static int GetScore()
    {
        return _score;
    }

    public static void SetBestScore(int inScore)
    {
        _bestScore = inScore;
    }

    public static int GetBestScore()
    {
        return _bestScore;
    }

    public static int GetGameWave()
    {
        return _gameWave;
    }

    public static int IncreaseGameWave()
    {
        _gameWave++;

        return _gameWave;
    }

    public static void SetKeeperCreateCount(int inCount)
    {
        _keeperCreateCount = inCount;
    }

    public static int GetKeeperCreateCount()
    {
        return _keeperCreateCount;
    }

    public static int IncreaseKeeperCreateCount()
    {
        _keeperCreateCount++;

        // The keeper count is capped at 4, so further increments keep returning 4.
        if(_keeperCreateCount > 4) {
            _keeperCreateCount = 4;
        }

        return _keeperCreateCount;
    }

    public static void SetComboCount(int inCount)
    {
        _comboCount = inCount;
    }

    public static int GetComboCount()
    {
        return _comboCount;
    }

    public static int IncreaseComboCount()
    {
        _comboCount++;

        // The combo count is capped at 10.
        if(_comboCount > 10) {
            _comboCount = 10;
        }

        return _comboCount;
    }

    public static void SetEffectScoreRate(int inScore)
    {
        // Integer division by 50 truncates before Floor runs, so a score of 149 stores 2.
        // IsScoreEffect uses the same bucket and returns true once the score reaches a higher
        // multiple of 50, for example 150 after 149.
        _effectScoreRate = (int)Mathf.Floor((inScore / 50));
    }

    public static bool IsScoreEffect(int inScore)
    {
        int tRate = (int)Mathf.Floor((inScore / 50));

        if(tRate > _effectScoreRate) {
            return true;
        }

        return false;
    }

    public static int GetEffectScoreRate()
    {
        return _effectScoreRate;
    }

    public static void SetSelectFlagID(int inFlagID)
    {
        _selectFlagID = inFlagID;
    }

    public static int GetSelectFlagID()
    {
        return _selectFlagID;
    }

    public static void SetFirstRankOpen(bool inOpen)
    {
        _isFirstRankOpen = inOpen;
    }

    public static bool IsFirstRankOpen()
    {
        return _isFirstRankOpen;
    }
}
