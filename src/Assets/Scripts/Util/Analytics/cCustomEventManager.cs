/*
 * Sends the game's analytics events to each value of eCUSTOM_EVENT_SDK, Facebook app events and
 * Toast game analytics. Each public method maps a game action to a category, name and parameter
 * string and hands them to the private Send, which sends nothing until Initialize has filled the
 * SDK list. The app-start, lobby, play, restart and free-reward actions go through
 * SendFirstOrTotal, which keeps a PlayerPrefs flag per action so that its first event goes out
 * once per install. Game_End keeps a running play count in PlayerPrefs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Facebook.Unity;


/// <summary>
/// Custom event manager (singleton): sends the game's analytics events to the SDKs of eCUSTOM_EVENT_SDK
/// </summary>
public class cCustomEventManager : cSingleton<cCustomEventManager>
{
    // [variable]: SDKs the events are sent to (set by Initialize)
    private eCUSTOM_EVENT_SDK[] _sdkArray;


    // [const]: PlayerPrefs key prefix of the "First ..." events already sent
    private const string FIRST_EVENT_KEY = "CustomEvent_";
    // [const]: PlayerPrefs key of the number of games played
    private const string PLAY_COUNT_KEY = "CustomEvent_PlayCount";


    /// <summary>
    /// Constructor
    /// </summary>
    public cCustomEventManager() { }


    /// <summary>
    /// Initialize
    /// </summary>
    public void Initialize()
    {
        // Fills the list with every value of the enum on the first call only; later calls keep the
        // array already made.
        if (_sdkArray == null) { _sdkArray = (eCUSTOM_EVENT_SDK[])Enum.GetValues(typeof(eCUSTOM_EVENT_SDK)); }
    }


    /// <summary>
    /// App paused or resumed: a resume is an app activation for Facebook
    /// </summary>
    /// <param name="inIsPause">paused</param>
    public void Pause(bool inIsPause)
    {
        // Only a resume (inIsPause false) counts as an activation; pausing sends nothing, and
        // nothing is sent while FB is not yet initialized.
        if (inIsPause == false && FB.IsInitialized == true)
        {
            FB.ActivateApp();
        }
    }


    #region Game Play


    /// <summary>
    /// On the first call after install this sends the FIRST_PLAY event with FIRST_APP_START and
    /// stores its flag; every later call sends PLAY_TOTAL with APP_START.
    /// </summary>
    public void GamePlay_AppStart() { SendFirstOrTotal(cCustomEventParam_1.FIRST_APP_START, cCustomEventParam_1.APP_START); }

    public void GamePlay_InLobby() { SendFirstOrTotal(cCustomEventParam_1.FIRST_IN_LOBBY, cCustomEventParam_1.IN_LOBBY); }

    public void GamePlay_Play() { SendFirstOrTotal(cCustomEventParam_1.FIRST_PLAY, cCustomEventParam_1.PLAY); }

    public void GamePlay_Restart() { SendFirstOrTotal(cCustomEventParam_1.FIRST_RESTART, cCustomEventParam_1.RESTART); }

    public void GamePlay_FreeReward() { SendFirstOrTotal(cCustomEventParam_1.FIRST_FREE_REWARD, cCustomEventParam_1.FREE_REWARD); }

    public void GamePlay_PlayScore(int inScore)
    {
        // The score is formatted into the parameter string itself, so each score value arrives as
        // its own parameter value.
        Send(cCustomEventCategoty.GAME_PLAY, cCustomEventName.SCORE, string.Format(cCustomEventParam_1.PLAY_SCORE, inScore));
    }

    public void GamePlay_PlayBestScore(int inBestScore)
    {
        Send(cCustomEventCategoty.GAME_PLAY, cCustomEventName.SCORE, string.Format(cCustomEventParam_1.PLAY_BEST_SCORE, inBestScore));
    }

    /// <summary>
    /// A game ended: sends the number of games played
    /// </summary>
    public void Game_End()
    {
        // A missing key reads as 0, so the first finished game reports 1, the next 2, and so on.
        int playCount = PlayerPrefs.GetInt(PLAY_COUNT_KEY, 0) + 1;
        PlayerPrefs.SetInt(PLAY_COUNT_KEY, playCount);
        // The new count is written to disk before the event is sent.
        PlayerPrefs.Save();

        Send(cCustomEventCategoty.GAME_PLAY, cCustomEventName.NU_PLAY, string.Format(cCustomEventParam_1.PLAY_COUNT, playCount));
    }


    #endregion

    #region Gold and Ball Skin


    /// <summary>
    /// These three send a fixed parameter; the amount passed in does not go into the event.
    /// </summary>
    public void Gold_EarnGamePlay(int inGold) { Send(cCustomEventCategoty.GOLD, cCustomEventName.GET, cCustomEventParam_1.EARN_GAME_PLAY); }

    public void Gold_EarnFreeReward(int inGold) { Send(cCustomEventCategoty.GOLD, cCustomEventName.GET, cCustomEventParam_1.EARN_FREE_RWARD); }

    public void Gold_BallPurchase(int inPrice) { Send(cCustomEventCategoty.GOLD, cCustomEventName.USE, cCustomEventParam_1.BALL_PURCHASE); }

    /// <summary>
    /// The ball id is formatted into the parameter, as the score is above.
    /// </summary>
    public void BallSkin_Skin(int inBallID)
    {
        Send(cCustomEventCategoty.BALL_SKIN, cCustomEventName.BALL_SKIN_GET, string.Format(cCustomEventParam_1.BALL_SKIN_GET, inBallID));
    }

    public void BallSkin_Play(int inBallID)
    {
        Send(cCustomEventCategoty.BALL_SKIN, cCustomEventName.BALL_PLAY, string.Format(cCustomEventParam_1.BALL_PLAY, inBallID));
    }


    #endregion

    #region Option (menu used from the option popup or the lobby)


    /// <summary>
    /// The option events share the OPTION category and the USE name and differ only by parameter.
    /// </summary>
    public void Option_Ranking() { Send(cCustomEventCategoty.OPTION, cCustomEventName.USE, cCustomEventParam_1.RANKING); }

    public void Option_Rate() { Send(cCustomEventCategoty.OPTION, cCustomEventName.USE, cCustomEventParam_1.RATE); }

    public void Option_Facebook() { Send(cCustomEventCategoty.OPTION, cCustomEventName.USE, cCustomEventParam_1.FACEBOOK); }

    public void Option_Youtube() { Send(cCustomEventCategoty.OPTION, cCustomEventName.USE, cCustomEventParam_1.YOUTUBE); }

    public void Option_Share() { Send(cCustomEventCategoty.OPTION, cCustomEventName.USE, cCustomEventParam_1.SHARE); }

    public void Option_Support() { Send(cCustomEventCategoty.OPTION, cCustomEventName.USE, cCustomEventParam_1.SUPPORT); }

    /// <summary>
    /// These two use the PLATFORM name instead of USE, which keeps the two buttons apart from the
    /// option entries of the same parameter.
    /// </summary>
    public void Facebook_Button() { Send(cCustomEventCategoty.OPTION, cCustomEventName.PLATFORM, cCustomEventParam_1.FACEBOOK); }

    public void Youtube_Button() { Send(cCustomEventCategoty.OPTION, cCustomEventName.PLATFORM, cCustomEventParam_1.YOUTUBE); }


    #endregion

    #region Game Result (menu used around a game)


    /// <summary>
    /// The game-result events go under GAME_PLAY; Ball and Setting pass the BALL_SKIN and OPTION
    /// category strings as their parameters.
    /// </summary>
    public void GameResult_Ball() { Send(cCustomEventCategoty.GAME_PLAY, cCustomEventName.USE, cCustomEventCategoty.BALL_SKIN); }

    public void GameResult_Rank() { Send(cCustomEventCategoty.GAME_PLAY, cCustomEventName.USE, cCustomEventParam_1.RANKING); }

    public void GameResult_Rating() { Send(cCustomEventCategoty.GAME_PLAY, cCustomEventName.USE, cCustomEventParam_1.RATE); }

    public void GameResult_Facebook() { Send(cCustomEventCategoty.GAME_PLAY, cCustomEventName.USE, cCustomEventParam_1.FACEBOOK); }

    public void GameResult_Support() { Send(cCustomEventCategoty.GAME_PLAY, cCustomEventName.USE, cCustomEventParam_1.SUPPORT); }

    public void GameResult_Setting() { Send(cCustomEventCategoty.GAME_PLAY, cCustomEventName.USE, cCustomEventCategoty.OPTION); }

    public void GameResult_Restart() { Send(cCustomEventCategoty.GAME_PLAY, cCustomEventName.USE, cCustomEventParam_1.RESTART); }

    public void GameResult_Share() { Send(cCustomEventCategoty.GAME_PLAY, cCustomEventName.USE, cCustomEventParam_1.SHARE); }


    #endregion

    #region Ranking and Support


    public void Ranking_SelectNation()
    {
        // The flag id is read from cUserInfoData when the event is sent, so it is the nation
        // selected at that moment.
        Send(cCustomEventCategoty.RANKING, cCustomEventName.NATION, string.Format(cCustomEventParam_1.SELECT_NATION, cUserInfoData.GetFlagID()));
    }

    public void Support_SelectImage() { Send(cCustomEventCategoty.SUPPORT, cCustomEventName.SUPPORT, cCustomEventParam_1.SELECT_IMAGE); }


    #endregion


    /// <summary>
    /// Sends a "First ..." event once per install, the counting event after
    /// </summary>
    /// <param name="inFirstParam">first event's parameter</param>
    /// <param name="inParam">event's parameter</param>
    private void SendFirstOrTotal(string inFirstParam, string inParam)
    {
        // The key joins the prefix with the first-event parameter, so each action has a flag of
        // its own.
        string firstKey = FIRST_EVENT_KEY + inFirstParam;

        if (PlayerPrefs.HasKey(firstKey) == false)
        {
            // The flag is set and saved before the send, so any later call finds it and takes the
            // total branch.
            PlayerPrefs.SetInt(firstKey, 1);
            PlayerPrefs.Save();

            Send(cCustomEventCategoty.GAME_PLAY, cCustomEventName.FIRST_PLAY, inFirstParam);
            // Returning here makes the first call send only the first event, without the total
            // one.
            return;
        }

        Send(cCustomEventCategoty.GAME_PLAY, cCustomEventName.PLAY_TOTAL, inParam);
    }


    /// <summary>
    /// Sends one event to every SDK
    /// </summary>
    /// <param name="inCategory">category (cCustomEventCategoty)</param>
    /// <param name="inName">name (cCustomEventName)</param>
    /// <param name="inParam">parameter (cCustomEventParam_1)</param>
    private void Send(string inCategory, string inName, string inParam)
    {
        // Send does nothing before Initialize has run.
        if (_sdkArray == null) { return; }


        for (int i = 0; i < _sdkArray.Length; i++)
        {
            // Values other than the two cases fall through the switch and send nothing.
            switch (_sdkArray[i])
            {
                case eCUSTOM_EVENT_SDK.FACEBOOK:
                    if (FB.IsInitialized == true)
                    {
                        // Facebook gets the category as the event name, no value to sum, and one
                        // parameter whose key is the event name and whose value is the parameter.
                        FB.LogAppEvent(inCategory, null, new Dictionary<string, object>() { { inName, inParam } });
                    }
                    break;
                case eCUSTOM_EVENT_SDK.TOAST:
                    // Toast gets category, name and parameter directly, with the fixed arguments
                    // string.Empty, 1.0 and 0, and is called whatever the state of Facebook.
                    Toast.Analytics.GameAnalytics.traceEvent(inCategory, inName, inParam, string.Empty, 1.0, 0);
                    break;
            }
        }
    }
}
