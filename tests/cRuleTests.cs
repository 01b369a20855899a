/*
 * Tests for the game's rules, driven through the cGame harness and the managers' singletons. The
 * tests cover the object pools, the lobby swipe, shot direction, keeper waves, combo and clock
 * timing, keeper colours, in-game counters, the reward box, save data, AES, the slang table,
 * ranking packets, the state machine, input, gold, time strings and ranking connection errors. The
 * helpers close the first ranking popup and start play, read a widget's text from Show, force a
 * failing shot to read its direction, and find an open loopback port. Singleton state carries over
 * between tests, so tests that read counters set them first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using RankingServer;
using Security;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary> The rules, branches and error paths that play rests on. </summary>
public class cRuleTests
{
    /// <summary>
    /// An empty subclass that gives the pool a type of its own to create and hand back.
    /// </summary>
    private class cPooled : cObjectPoolBase { }

    /// <summary> A state that writes its enter and exit into the parent's log. </summary>
    private class cLogState : cState<List<string>>
    {
        private readonly int _key;
        /// <summary>
        /// The log goes to the base as the parent, so _parent in OnEnter and OnExit is this same
        /// list.
        /// </summary>
        public cLogState(List<string> inLog, int inKey) : base(inLog) { _key = inKey; }
        public override void OnEnter() => _parent.Add("enter " + _key);
        public override void OnExit() => _parent.Add("exit " + _key);
    }

    private class cLogStateMachine : cStateMachine<List<string>>
    {
        public cLogStateMachine(List<string> inLog) : base(inLog)
        {
            // The test expects ChangeState(0) and ChangeState(1) to reach these two states in this
            // order, as the logged keys show.
            _stateArray = new cState<List<string>>[] { new cLogState(inLog, 0), new cLogState(inLog, 1) };
        }
    }

    /// <summary> The value `show` prints for the widget at the path. </summary>
    private static string Widget(cGame inGame, string inPath)
    {
        // Show prints lines of the form path, then a bracketed part, then the value. Requiring "
        // [" right after the path keeps a longer path with the same start from matching. First
        // throws if no line matches.
        string line = inGame.Show().Split('\n').First(l => l.StartsWith(inPath + " ["));
        // The value is everything after the first "] ". TrimEnd drops the carriage return left on
        // lines that end in \r\n.
        return line.Substring(line.IndexOf("] ") + 2).TrimEnd('\r');
    }

    /// <summary> The lobby without the first ranking popup, then a swipe down into the game. </summary>
    private static cGame StartPlaying()
    {
        var game = new cGame();
        // The drag is 80 px along y, well past the 40 px that the lobby test shows is not enough.
        game.Run("click cUI_Ranking.BackClick", "drag 360 640 360 560");
        // Any test that uses this helper stops here if the swipe no longer starts the game.
        Assert.Equal(eMAIN_STATE.GAME, cMainManager.Instance.GetCurStateKey());
        return game;
    }

    /// <summary> A swipe by (inX, inY) in the game: the goal the ball is shot at. </summary>
    private static eDIRECTION_TYPE ShotDirection(float inX, float inY)
    {
        // The ball is taken before the shot so its private direction can be read from the same
        // object afterwards.
        cBall ball = cBallManager.Instance.GetCurBall();
        // a colour no keeper has: every shot fails, so the keepers stay as they are
        var keeperColor = cKeeperManager.Instance.GetKeeper(eDIRECTION_TYPE.UP).GetKeeperColorType();
        // The colour index wraps with MAX, so a keeper colour at MAX-1 gives the ball colour 0.
        ball.SetBallColorSprite((eCOLOR_TYPE)(((int)keeperColor + 1) % (int)eCOLOR_TYPE.MAX));
        cGameManager.Instance.SetInputStart(true);
        // The swipe runs from the origin, so (inX, inY) is the swipe vector itself.
        cGameManager.Instance.InputProcess(Vector3.zero, new Vector3(inX, inY, 0f));
        // The direction is read by reflection from a private field. If that field is renamed,
        // GetField returns null and the call throws.
        return (eDIRECTION_TYPE)typeof(cBall).GetField("_shootDirectionType", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(ball);
    }

    private static string FreeAddress()
    {
        // Port 0 lets the OS pick an unused port, which is read back and then released for the
        // server.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return "http://127.0.0.1:" + port;
    }

    [Fact]
    public void ObjectPool_AnEmptyPoolMakesThePoppedTypeAndAPushedObjectIsPoppedAgain()
    {
        // The pool starts empty, so this Pop has to create a cPooled. After Push, the next Pop
        // must return that same object, not a new one.
        var pooled = cObjectPoolManager.Instance.Pop<cPooled>("Pool/cPooled");
        Assert.NotNull(pooled);
        cObjectPoolManager.Instance.Push(pooled);
        Assert.Same(pooled, cObjectPoolManager.Instance.Pop<cPooled>("Pool/cPooled"));

        // an effect instantiated from its prefab is named "GoalEffect(Clone)"
        using var game = new cGame();
        var effect = cEffectManager.Instance.CreateEffect<cGoalEffect>("GoalEffect");
        // Removing the effect should return it for reuse, so the next CreateEffect with the same
        // name gives back the same instance.
        cEffectManager.Instance.RemoveEffect(effect);
        Assert.Same(effect, cEffectManager.Instance.CreateEffect<cGoalEffect>("GoalEffect"));
    }

    [Fact]
    public void Lobby_OnlyADownSwipeLongerThanTwiceTheInputSizeStartsTheGame()
    {
        using var game = new cGame();
        // The drag 160 px the other way along y and the 160 px drag to the left both leave the
        // lobby as it is.
        game.Run("click cUI_Ranking.BackClick", "drag 360 640 360 800", "drag 360 640 200 640");
        Assert.Equal(eMAIN_STATE.LOBBY, cMainManager.Instance.GetCurStateKey());
        game.Run("drag 360 640 360 600"); // 40 px = inputSize 20 * 2: not beyond it
        Assert.Equal(eMAIN_STATE.LOBBY, cMainManager.Instance.GetCurStateKey());
        // a touch lifted over a popup that opened under the finger ends the input all the same
        Input.SetTouches(new Touch { position = new Vector2(360, 640), phase = TouchPhase.Began });
        // Escape is pressed while the finger is down and opens a popup under it; the next frame
        // lifts the touch over that popup.
        game.Run("frames 1", "key escape");
        Input.SetTouches(new Touch { position = new Vector2(360, 640), phase = TouchPhase.Ended });
        game.Run("frames 1");
        Input.SetTouches();
        Assert.Equal(eGAME_STATE.STANDBY, cGameManager.Instance.GetCurStateKey());
        // Closing the popup with No returns to the lobby for the next drag.
        game.Run("click cUI_CommonPopup.NoClick");
        // 41 px is one past the 40 px limit, so this drag starts the game.
        game.Run("drag 360 640 360 599");
        Assert.Equal(eMAIN_STATE.GAME, cMainManager.Instance.GetCurStateKey());
    }

    [Fact]
    public void DragDirection_TheSwipeAngleBetweenTheDiagonalsPicksTheGoal()
    {
        using var game = StartPlaying();
        cGameManager.Instance.SetInputStart(true);
        cGameManager.Instance.InputProcess(Vector3.zero, new Vector3(0f, 40f, 0f));
        Assert.Equal(eGAME_STATE.INPUT, cGameManager.Instance.GetCurStateKey()); // too short: no shot

        // The larger component picks the axis: (100, 99) goes right and (99, 100) goes up. Each
        // call's shot fails, so the keepers are the same for every call.
        Assert.Equal(eDIRECTION_TYPE.RIGHT, ShotDirection(100f, 0f));
        Assert.Equal(eDIRECTION_TYPE.RIGHT, ShotDirection(100f, 99f));
        Assert.Equal(eDIRECTION_TYPE.UP, ShotDirection(99f, 100f));
        Assert.Equal(eDIRECTION_TYPE.UP, ShotDirection(-99f, 100f));
        Assert.Equal(eDIRECTION_TYPE.LEFT, ShotDirection(-100f, 99f));
        Assert.Equal(eDIRECTION_TYPE.LEFT, ShotDirection(-100f, -99f));
        Assert.Equal(eDIRECTION_TYPE.DOWN, ShotDirection(-99f, -100f));
        Assert.Equal(eDIRECTION_TYPE.DOWN, ShotDirection(99f, -100f));
        Assert.Equal(eDIRECTION_TYPE.RIGHT, ShotDirection(100f, -99f));
        // exactly on the right diagonals: the right goal, not the opposite one
        Assert.Equal(eDIRECTION_TYPE.RIGHT, ShotDirection(100f, 100f));
        Assert.Equal(eDIRECTION_TYPE.RIGHT, ShotDirection(100f, -100f));
    }

    /// <summary>
    /// Quick shots: a wave is cleared while another of its keepers is still being created. That
    /// goal is freed too, so each new wave finds free goals for its keepers and the game goes on.
    /// </summary>
    [Fact]
    public void Clear_AKeeperStillBeingCreatedLeavesItsGoalFree()
    {
        using var game = StartPlaying();
        // The list is fetched once; the states of its keepers are checked after every shot.
        var keepers = cKeeperManager.Instance.GetKeeperList();
        while (cInGameInfoData.GetGameWave() < 14) // three keepers a wave from wave 13
        {
            // Each pass shoots with the matching colour and runs 30 frames, until the wave count
            // reaches 14.
            cPlayTests.ShootRightColour(game, "frames 30");
            // After every shot, the number of keepers not in NONE must equal the count the wave
            // creates. A goal left taken by a keeper still being created would break this.
            Assert.Equal(cInGameInfoData.GetKeeperCreateCount(), keepers.Count(k => k.GetCurStateKey() != eKEEPER_STATE.NONE));
        }
    }

    /// <summary> comboStartRate 50: a goal is a combo while at least half the time (5 of 10 s) is left. </summary>
    [Fact]
    public void Combo_OnlyWhileTheClockIsBetweenComboStartRateAndFull()
    {
        using var game = StartPlaying();
        var manager = cGameManager.Instance;
        manager.IncreaseGamePlayTime(100f); // capped at the full 10 s
        Assert.True(manager.IsCombo());
        // 10 - 5 = 5 s left, exactly half, is still a combo, so the bound is inclusive.
        manager.DecreaseGamePlayTime(5f);
        Assert.True(manager.IsCombo());
        // 4.99 s left is under half, so the combo ends.
        manager.DecreaseGamePlayTime(0.01f);
        Assert.False(manager.IsCombo());
    }

    /// <summary> Each second costs 1 + wave^2 * 0.01 s of the 10 s clock, at most timerApplyLimit 1.5 s, times the game time scale. </summary>
    [Fact]
    public void Clock_RunsFasterEachWaveUpToTheLimit()
    {
        using var game = StartPlaying();
        // The bar shows the time left as a fraction of the 10 s clock.
        var bar = Object.FindObjectOfType<UIProgressBar>();
        // Wave 5: 1 + 25 * 0.01 = 1.25. Wave 10: 1 + 100 * 0.01 = 2, which is capped at 1.5.
        foreach (var (wave, rate) in new[] { (5, 1.25f), (10, 1.5f) })
        {
            // The wave is raised one step at a time until it reaches the case's value.
            while (cInGameInfoData.GetGameWave() < wave)
                cInGameInfoData.IncreaseGameWave();
            // The clock is refilled so each case starts from a full bar.
            cGameManager.Instance.IncreaseGamePlayTime(100f);
            game.Run("wait 4");
            // At rate 1.25, 4 s costs 5 s and the bar reads 0.5. At rate 1.5, it costs 6 s and the
            // bar reads 0.4.
            Assert.Equal(1f - 4f * rate / 10f, bar.value, 0.001f);
        }
        cTime.GameTime.SetTimeScale(0.5f);
        cGameManager.Instance.IncreaseGamePlayTime(100f);
        game.Run("wait 4");
        // At half time scale, wave 10 costs 4 * 1.5 * 0.5 = 3 s, so the bar reads 0.7.
        Assert.Equal(1f - 4f * 1.5f * 0.5f / 10f, bar.value, 0.001f);
    }

    [Fact]
    public void KeeperColors_AllDrawnWithoutRepeatsPickedFromTheFirstCountAndCappedAtTheMax()
    {
        // The parent is null; only the colour methods are used here.
        var colors = new cKeeperColorController(null);
        // The count starts at 2 and the maximum is 5. Every index below MAX must get a different
        // colour, so the sorted result is the full set.
        colors.ResetKeeperColor(2, 5);
        var assigned = Enumerable.Range(0, (int)eCOLOR_TYPE.MAX).Select(colors.GetIndexToKeeperColor).ToArray();
        Assert.Equal(Enumerable.Range(0, (int)eCOLOR_TYPE.MAX).Select(i => (eCOLOR_TYPE)i), assigned.OrderBy(c => c));

        // Over 200 draws, only the colours at the first two indices may appear.
        var picked = Enumerable.Range(0, 200).Select(_ => colors.GetRandomColor()).Distinct();
        Assert.Equal(assigned.Take(2).OrderBy(c => c), picked.OrderBy(c => c));

        colors.IncreaseColorCount();
        Assert.Equal(3, colors.GetColorCount());
        for (int i = 0; i < 3; i++)
            colors.IncreaseColorCount();
        Assert.Equal(5, colors.GetColorCount());
    }

    [Fact]
    public void InGameInfo_KeeperCountIsCappedAtFourAndComboAtTen()
    {
        cInGameInfoData.SetKeeperCreateCount(3);
        // 3 rises to 4; the next increase leaves it at 4. The combo count goes 9 to 10 and then
        // stays at 10.
        Assert.Equal(4, cInGameInfoData.IncreaseKeeperCreateCount());
        Assert.Equal(4, cInGameInfoData.IncreaseKeeperCreateCount());
        cInGameInfoData.SetComboCount(9);
        Assert.Equal(10, cInGameInfoData.IncreaseComboCount());
        Assert.Equal(10, cInGameInfoData.IncreaseComboCount());
    }

    [Fact]
    public void InGameInfo_ScoreEffectComesOnceEachFiftyPoints()
    {
        cInGameInfoData.SetEffectScoreRate(0);
        // With the rate at 0, 49 gives no effect and 50 does. With the rate set to 50, the next
        // effect comes at 100.
        Assert.False(cInGameInfoData.IsScoreEffect(49));
        Assert.True(cInGameInfoData.IsScoreEffect(50));
        cInGameInfoData.SetEffectScoreRate(50);
        Assert.False(cInGameInfoData.IsScoreEffect(99));
        Assert.True(cInGameInfoData.IsScoreEffect(100));
    }

    [Fact]
    public void RewardBox_CountsDownWithoutPayingThenShowsTouch()
    {
        const string LABEL = "UI Root/UI_Main/LobbyUI/lbRewardTime";
        using var game = new cGame();
        game.Run("click cUI_Ranking.BackClick", "click cUI_Main_Lobby.Click_Reward"); // ready at the first start
        Assert.Equal(100, cUserInfoData.GetGold());
        Assert.Equal("00:09:59", Widget(game, LABEL));
        // A click a second later, with the timer still running, only shows 09:58 and pays nothing.
        game.Run("wait 1", "click cUI_Main_Lobby.Click_Reward");
        Assert.Equal("00:09:58", Widget(game, LABEL));
        Assert.Equal(100, cUserInfoData.GetGold());

        // The reward time is stored in DateTime binary form as 590 s ago, so after the restart
        // about 10 s of the 600 s wait is left.
        PlayerPrefs.SetString(cSaveDataKey.REWARD_TIME, DateTime.Now.AddSeconds(-590).ToBinary().ToString());
        PlayerPrefs.Save();
        game.Restart();
        // Any single-digit second is accepted, because some time passes during the restart.
        Assert.Matches(@"^00:00:0\d$", Widget(game, LABEL));
        game.Run("wait 10");
        Assert.Equal("TOUCH !", Widget(game, LABEL));
        game.Run("click cUI_Main_Lobby.Click_Reward");
        // A claim while TOUCH is shown pays 100, taking gold from 100 to 200.
        Assert.Equal(200, cUserInfoData.GetGold());
    }

    [Fact]
    public void SaveData_BallLocksAreSavedAsIdLockPairsAndReadBackAfterARestart()
    {
        using var game = new cGame();
        Assert.Equal("1,0:2,1:3,1:", PlayerPrefs.GetString(cSaveDataKey.BALL_LOCK)); // the table's locks at the first start
        cUserInfoData.SetBallSkinLockData(3, false);
        cSaveDataManager.Instance.SaveBallSkinLockData();
        // Each entry is written as "id,lock:" with 1 for locked and 0 for unlocked, so unlocking
        // id 3 turns "3,1" into "3,0".
        Assert.Equal("1,0:2,1:3,0:", PlayerPrefs.GetString(cSaveDataKey.BALL_LOCK));

        cUserInfoData.SetBallSkinLockData(3, true); // only the saved string can unlock it again
        game.Restart();
        // After the restart, the locks come from the saved string: id 3 is unlocked and id 2 is
        // still locked.
        Assert.False(cUserInfoData.GetBallSkinLockData(3));
        Assert.True(cUserInfoData.GetBallSkinLockData(2));
    }

    [Fact]
    public void Aes_RoundTripsAndABadInputDecryptsToEmpty()
    {
        const string KEY = "0123456789abcdef0123456789abcdef";
        string secret = cAES.AESEncrypt256("골드 2000", KEY);
        Assert.NotEqual("골드 2000", secret);
        Assert.Equal("골드 2000", cAES.AESDecrypt256(secret, KEY));
        // Input that is not Base64 returns an empty string instead of throwing.
        Assert.Equal(string.Empty, cAES.AESDecrypt256("not base64!", KEY));
    }

    [Fact]
    public void Slang_ATableWordAnywhereInANameInAnyCaseIsSlang()
    {
        cExcelDataManager.Destroy();
        // Destroy and then Initialize, so Load reads the tables afresh rather than reusing those a
        // game left loaded.
        cExcelDataManager.Initialize();
        try
        {
            cExcelDataManager.Load();
            // The match is on a substring and ignores case, so a table word inside a mixed-case
            // name counts.
            Assert.True(cExcelDataManager.IsSlangString("TeamDAMNit"));
            Assert.False(cExcelDataManager.IsSlangString("Reds"));
        }
        finally
        {
            cExcelDataManager.Destroy(); // the next game loads the tables afresh
        }
    }

    [Fact]
    public void Packets_TheServerReadsTheClientsJsonAndTheClientReadsItsAnswers()
    {
        string address = FreeAddress();
        using var server = new cRankingServer();
        // The server listens on the free port; the using block stops it at the end of the test.
        server.Start(address);
        using var http = new HttpClient();
        // Post sends the packet's JSON to the address plus the packet's URL, waits on the result,
        // and parses the answer with JsonUtility.
        T Post<T>(cWebPacketReqBase inPacket)
        {
            var content = new StringContent(inPacket.GetHttpData(), Encoding.UTF8, "application/json");
            string answer = http.PostAsync(address + inPacket.GetUrl(), content).Result.Content.ReadAsStringAsync().Result;
            return JsonUtility.FromJson<T>(answer);
        }

        // Four users log in, and each login must answer resultCode 1; each then posts a score.
        foreach (var (user, score) in new[] { ("a", 10), ("b", 40), ("c", 30), ("d", 20) })
        {
            Assert.Equal(1, Post<cPacketResLogin>(new cPacketReqLogin("token" + user, user)).header.resultCode);
            Post<cPacketResGetRanking>(new cPacketReqGetRanking("token" + user, user) { score = score });
        }
        var profile = new cPacketReqProfile("tokena", "a");
        // The country and nickname set here must come back in user a's ranking entry.
        profile.profile.country = 2;
        profile.profile.nickname = "Reds";
        Assert.Equal(1, Post<cPacketResProfile>(profile).header.resultCode);

        var ranking = Post<cPacketResGetRanking>(new cPacketReqGetRanking("tokena", "a") { score = 10 });
        Assert.Equal(1, ranking.header.resultCode);
        // The top list holds 40, 30 and 20, highest first. User a, with 10, is fourth and not in
        // the top three.
        Assert.Equal(new[] { 40, 30, 20 }, ranking.body.topRankingList.Select(r => r.score));
        var mine = Assert.Single(ranking.body.rankingList, r => r.myRanking);
        Assert.Equal((4, 10, 2, "Reds"), (mine.rank, mine.score, mine.profile.country, mine.profile.nickname));

        // An empty token answers resultCode 0.
        Assert.Equal(0, Post<cPacketResGetRanking>(new cPacketReqGetRanking(string.Empty, "a") { score = 10 }).header.resultCode);
    }

    [Fact]
    public void StateMachine_FirstChangeEntersAnySameKeyLaterDoesNothingEndCallbackRunsOnLeaving()
    {
        var log = new List<string>();
        var machine = new cLogStateMachine(log);
        machine.ChangeState(0); // the key it starts at
        // Changing to the key that is already current logs nothing.
        machine.ChangeState(0);
        // The callback runs when state 1 is left, before its exit, so "end 1" comes before "exit
        // 1".
        machine.ChangeState(1, () => log.Add("end 1"));
        machine.ChangeState(1);
        machine.ChangeState(0);
        // The callback is used only once: entering state 1 again logs no second "end 1".
        machine.ChangeState(1);
        machine.ChangeState(0);
        Assert.Equal(new[] { "enter 0", "exit 0", "enter 1", "end 1", "exit 1", "enter 0", "exit 0", "enter 1", "exit 1", "enter 0" }, log);
    }

    [Fact]
    public void Input_OneAndTwoFingerTouchesAndEscapeReachTheirHandlers()
    {
        var input = cInputManager.Instance;
        var log = new List<string>();
        // Initialize runs before the handlers are set, and Destroy in finally clears the input for
        // the next test.
        input.Initialize();
        input.OnTouchBegin = p => log.Add("begin " + p.x);
        input.OnTouchDrag = p => log.Add("drag " + p.x);
        input.OnTouchEnd = p => log.Add("end " + p.x);
        input.OnTwoTouchBegin = (l, r) => log.Add("two " + r.x);
        input.OnTwoTouchRotate = a => log.Add("rotate " + Mathf.RoundToInt(a));
        input.OnEscapeEvent = () => log.Add("escape");
        void Frame(params (float x, float y, TouchPhase phase)[] inFingers)
        {
            // Finger ids follow array order, and one LateUpdate handles the frame.
            Input.SetTouches(inFingers.Select((f, i) => new Touch { fingerId = i, position = new Vector2(f.x, f.y), phase = f.phase }).ToArray());
            input.LateUpdate();
        }
        try
        {
            Frame((1f, 0f, TouchPhase.Began));
            Frame((2f, 0f, TouchPhase.Moved));
            Frame((3f, 0f, TouchPhase.Ended));
            // When two fingers begin together, the two-touch handler gets the second finger, at x
            // 100.
            Frame((0f, 0f, TouchPhase.Began), (100f, 0f, TouchPhase.Began));
            Frame((0f, 0f, TouchPhase.Stationary), (0f, 100f, TouchPhase.Moved)); // a quarter turn anticlockwise
            Frame((0f, 0f, TouchPhase.Stationary), (100f, 0f, TouchPhase.Moved)); // and back
            Frame((0f, 0f, TouchPhase.Ended)); // the finger left from the two
            // After the two-finger gesture, a new single touch begins normally. The finger left
            // over from the pair produced no "end".
            Frame((5f, 0f, TouchPhase.Began));
            Input.PressKey(KeyCode.Escape);
            // An empty frame after the key press delivers the escape.
            Frame();
            Assert.Equal(new[] { "begin 1", "drag 2", "end 3", "two 100", "rotate 90", "rotate -90", "begin 5", "escape" }, log);
        }
        finally
        {
            Input.SetTouches();
            input.Destroy();
        }
    }

    [Fact]
    public void Gold_NeverGoesBelowZeroAndAShortPurseBuysNoBall()
    {
        using var game = new cGame();
        cGameManager.Instance.SetGold(1999); // the green ball costs 2000
        // Opening the shop and clicking ball 2 with 1999 gold buys nothing.
        game.Run("click cUI_Ranking.BackClick", "click cUI_Main.Click_Shop", "click cUI_BallSkinShopItem.BallClick 2");
        Assert.Equal(1999, cUserInfoData.GetGold());
        Assert.True(cUserInfoData.GetBallSkinLockData(2));
        // Ball 2 stays locked and the selected ball is still 1.
        Assert.Equal(1, cUserInfoData.GetBallID());

        // Subtracting 2000 from 1999 returns 0, not -1.
        Assert.Equal(0, cUserInfoData.SubGold(2000));
    }

    [Fact]
    public void TimeStrings_ArePaddedToTwoDigitsEach()
    {
        string text = null;
        // The result is written into text through ref: 599 s is 9 minutes and 59 seconds.
        cGameUtil.GetTimeToString_ms(599, ref text);
        Assert.Equal("09:59", text);
        cGameUtil.GetTimeToString_ms(0, ref text);
        Assert.Equal("00:00", text);
        cGameUtil.GetTimeToString_hms(599, ref text);
        Assert.Equal("00:09:59", text);
        // 36005 s is 10 hours, 0 minutes and 5 seconds.
        cGameUtil.GetTimeToString_hms(36005, ref text);
        Assert.Equal("10:00:05", text);
    }

    [Fact]
    public void Ranking_AnUnreachableOrRefusingServerShowsCannotConnect()
    {
        using (var game = new cGame(false))
            Assert.Contains("Cannot connect to server.", game.Show()); // the first ranking after login

        using (var game = new cGame())
        {
            game.Run("click cUI_Ranking.BackClick");
            // Setting a flag and a stale token sends no request yet, so the message is absent
            // until the country click makes one.
            cUserInfoData.SetFlagID(2);
            cUserInfoData.SetToken("stale");
            Assert.DoesNotContain("Cannot connect to server.", game.Show());
            game.Run("click cUI_Main_Lobby.Click_Country");
            Assert.Contains("Cannot connect to server.", game.Show());
        }
    }
}
