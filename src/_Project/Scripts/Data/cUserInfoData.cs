/*
 * Keeps the player's account and profile values in static fields with plain get and set accessors:
 * token, user ID, gold, best score, sound volumes, reward time, selected ball, per-ball skin lock
 * flags, flag ID and team name. Nothing is saved here; the game manager saves gold separately.
 */
using System.Collections.Generic;
using UnityEngine;

public static class cUserInfoData
{
    // private variable -------------------------------------------------------
    // account data
    private static string _token = string.Empty;

    private static string _userID = string.Empty;
    private static int _accountID = 0;

    private static int _gold = 0;
    private static int _bestScore = 0;

    /// <summary>
    /// Both volumes start at 1 until a setter runs.
    /// </summary>
    private static float _soundBGM = 1f;
    private static float _soundSFX = 1f;

    private static long _rewardTime = 0;

    private static int _ballID = 0;
    private static Dictionary<int, bool> _ballSkinLockDic = new Dictionary<int, bool>();

    /// <summary>
    /// The game manager's OpenRanking treats a flag ID of 0 as no country chosen.
    /// </summary>
    private static int _flagID = 0;
    private static string _teamName = string.Empty;

    //-------------------------------------------------------------------------


    // public function --------------------------------------------------------
    // account data
    public static void SetToken(string inToken) => _token = inToken;
    public static string GetToken() => _token;

    public static void SetUserID(string inUserID) => _userID = inUserID;
    public static string GetUserID() => _userID;

    public static void SetGold(int inGold) => _gold = inGold;
    public static int GetGold() => _gold;

    public static int SubGold(int inSubGold) 
    {
        _gold -= inSubGold;
        
        // Gold never drops below zero: subtracting 30 from 20 leaves 0, and 0 is returned.
        if(_gold < 0) {
            _gold = 0;
        }

        return _gold;
    }

    public static int AddGold(int inAddGold) 
    {
        // There is no upper clamp; the new total is returned so callers can save and show it.
        _gold += inAddGold;

        return _gold;
    }

    public static void SetBestScore(int inBestScore) => _bestScore = inBestScore;
    public static int GetBestScore() => _bestScore;

    public static void SetSoundBGM(float inSoundBGM) => _soundBGM = inSoundBGM;
    public static float GetSoundBGM() => _soundBGM;

    public static void SetSoundSFX(float inSoundSFX) => _soundSFX = inSoundSFX;
    public static float GetSoundSFX() => _soundSFX;

    public static void SetRewardTimeBinary(long inTimeBinary) => _rewardTime = inTimeBinary;
    public static long GetRewardTimeBinary() => _rewardTime;

    public static void SetBallID(int inBallID) => _ballID = inBallID;
    public static int GetBallID() => _ballID;

    public static void SetBallSkinLockData(int inBallID, bool inLock)
    {
        if(_ballSkinLockDic == null) {
            return;
        }

        // A new entry is added or an existing one is overwritten, so setting the same ball twice
        // keeps only the last value.
        if(_ballSkinLockDic.ContainsKey(inBallID) == false) {
            _ballSkinLockDic.Add(inBallID, inLock);
        }
        else {
            _ballSkinLockDic[inBallID] = inLock;
        }
    }

    public static bool GetBallSkinLockData(int inBallID)
    {
        // The indexer throws KeyNotFoundException for a ball ID that was never set, so lock data
        // must be set first.
        return _ballSkinLockDic[inBallID];
    }

    public static void GetBallSkinLockDataDic(ref Dictionary<int, bool> inBallSkinLockDataDic)
    {
        // Hands back the stored dictionary itself, not a copy, so any change the caller makes
        // alters the stored lock data.
        inBallSkinLockDataDic = _ballSkinLockDic;
    }

    public static void SetFlagID(int inFlagID) => _flagID = inFlagID;
    public static int GetFlagID() => _flagID;

    public static void SetTeamName(string inTeamName) => _teamName = inTeamName;
    public static string GetTeamName() => _teamName;
    //-------------------------------------------------------------------------
}
