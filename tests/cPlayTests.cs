using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using BelneLor;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

/// <summary> One test for each part of the game, played as the player plays it. </summary>
public class cPlayTests
{
    private static readonly string[] DRAGS = { "drag 360 640 360 900", "drag 360 640 360 400", "drag 360 640 100 640", "drag 360 640 620 640" };

    private static float TimeLeft() => Object.FindObjectOfType<UIProgressBar>().value;

    private static T Active<T>() where T : Object => Object.FindObjectOfType<T>();

    /// <summary> Swipes at the keeper that has the ball's colour (the list's index is the direction), then waits. </summary>
    internal static void ShootRightColour(cGame inGame, string inThen = "wait 0.7")
    {
        var keepers = cKeeperManager.Instance.GetKeeperList();
        var colour = cBallManager.Instance.GetCurBall().GetColorType();
        int index = keepers.FindIndex(k => k.GetCurStateKey() != eKEEPER_STATE.NONE && k.GetKeeperColorType() == colour);
        inGame.Run(DRAGS[index], inThen);
    }

    private static cGame StartPlaying()
    {
        var game = new cGame();
        game.Run("click cUI_Ranking.BackClick", "drag 360 640 360 400");
        return game;
    }

    [Fact]
    public void Start_IntroInitialisesThePluginAndSdksShowsTheLogoThenLoadsGameScene()
    {
        using var game = new cGame();
        Assert.Equal("GameScene", SceneManager.GetActiveScene().name);
        Assert.Equal(eSceneID.GameScene, cSceneManager.Instance.GetCurSceneID());
        Assert.True(NativePluginProxy.Instance.IsInitialized());
        Assert.Contains("[Facebook] ActivateApp", game.Output);
        // the logo fades in, stays 2 s and fades out before the scene changes
        Assert.True(Time.time > 4.0f, "GameScene came at " + Time.time);
    }

    [Fact]
    public void Loading_ReadsTablesMergesCheerImagesSignsInAndLogsInToTheServer()
    {
        using var game = new cGame();
        Assert.Equal(20.0f, cExcelDataManager.GameLevelData.inputSize);
        Assert.Equal(new[] { "Ball_White", "Ball_Green", "Ball_Blue" }, cExcelDataManager.BallDataList.Select(b => b.keyName));
        var cheer = cSpriteResourceManager.Instance.GetCheerSprite(1);
        Assert.NotSame(Resources.Load<Sprite>("Cheer/Cheer_01").texture, cheer.texture);
        Assert.Equal(256, cheer.texture.width);
        // a sub texture that fits leaves the main texture's pixels beside it as they were
        var subTexture = new Texture2D(2, 2);
        subTexture.SetPixels(Enumerable.Repeat(Color.black, 4).ToArray());
        var mainTexture = new Texture2D(4, 4);
        var merged = cUnityUtil.MergeTextures(mainTexture, subTexture, 1, 1);
        Assert.Equal((Color.black, mainTexture.GetPixel(3, 3)), (merged.GetPixel(2, 2), merged.GetPixel(3, 3)));
        Assert.NotEmpty(cUserInfoData.GetUserID());
        Assert.Contains("/login", game.Output);
        Assert.Equal(eMAIN_STATE.LOBBY, cMainManager.Instance.GetCurStateKey());
    }

    [Fact]
    public void Lobby_ShowsGoldBestFlagOneKeeperTheBallBgmAndTheFirstRankingOnce()
    {
        using var game = new cGame();
        string screen = game.Show();
        Assert.Contains("UI_Main/goldLabel [UILabel] 0", screen);
        Assert.Contains("BEST : 0", screen);
        Assert.Contains("UI_Main/countryStrite [UI2DSprite]", screen);
        Assert.Single(cKeeperManager.Instance.GetKeeperList(), k => k.IsActive());
        Assert.Contains("Keeper_Up/Images/KeeperSprite [SpriteRenderer] Keeper_", screen);
        Assert.Contains("Ball/ballSpriteRenderer [SpriteRenderer] Ball_White_", screen);
        Assert.Contains("BGM_Game_1", screen);
        Assert.Contains("snapshot Lobby", screen);
        Assert.Contains("gui FPS : ", screen);
        Assert.NotNull(Active<cUI_Ranking>());

        game.Restart();
        Assert.Null(Active<cUI_Ranking>());
    }

    [Fact]
    public void Play_ASwipeDownStartsRightColourScoresAndEmptyGoalCostsTime()
    {
        using var game = StartPlaying();
        Assert.Equal(eMAIN_STATE.GAME, cMainManager.Instance.GetCurStateKey());
        // the lobby's keeper stands up: the swipe down hit an empty goal
        Assert.Equal(0, cInGameInfoData.GetScore());
        Assert.True(Active<cCameraEffect>() != null, "the camera flashes");
        Assert.NotEqual(new Vector3(0, 0, -10), Camera.main.transform.localPosition);
        Assert.NotNull(Active<cGoalFailEffect>());
        float before = TimeLeft();

        ShootRightColour(game);
        Assert.Equal(1, cInGameInfoData.GetScore());
        Assert.True(TimeLeft() > before, "a goal buys time");
        Assert.Equal(2, cInGameInfoData.GetGameWave());
        Assert.Equal(new Vector3(0, 0, -10), Camera.main.transform.localPosition);

        // a goal whose keeper is gone
        game.Run(DRAGS[cKeeperManager.Instance.GetKeeperList().FindIndex(k => k.GetCurStateKey() == eKEEPER_STATE.NONE)]);
        float afterFail = TimeLeft();
        game.Run("frames 1");
        Assert.Equal(1, cInGameInfoData.GetScore());
        Assert.True(afterFail < before, "an empty goal costs time");
        Assert.Contains("snapshot Play", game.Show());

        // a flash started while one fades runs its full time; a shake stays around the camera's place
        cCameraManager.Instance.StartCameraEffect(Color.black, 0.3f, 0f);
        game.Run("wait 0.2");
        cCameraManager.Instance.StartCameraEffect(Color.black, 0.3f, 0f);
        game.Run("wait 0.2");
        Assert.True(Active<cCameraEffect>() != null, "the second flash still fades");
        cCameraManager.Instance.StartCameraShake(1f, 0.5f);
        for (int i = 0; i < 20; i++)
        {
            game.Run("frames 1");
            Assert.True((Camera.main.transform.localPosition - new Vector3(0, 0, -10)).magnitude <= 1f, "the camera drifted");
        }
    }

    [Fact]
    public void Result_ShowsScoreEarnsGoldSavesAndSendsTheBestThenHomeAndShare()
    {
        using var game = StartPlaying();
        for (int i = 0; i < 5; i++)
            ShootRightColour(game);
        int score = cInGameInfoData.GetScore();
        Assert.True(score >= 10, "combos add up: " + score);

        game.Run("wait 30");
        Assert.Equal(eGAME_STATE.RESULT, cGameManager.Instance.GetCurStateKey());
        Assert.Contains($"resultUI/resultScoreLabel [UILabel] {score}", game.Show());
        Assert.Equal(score / 10, cUserInfoData.GetGold());
        Assert.Equal(score, cUserInfoData.GetBestScore());
        Assert.Contains($"/setRanking {{\"userInfo\"", game.Output);

        game.Run("click cUI_Main_Result.Click_Share", "frames 3");
        Assert.NotEmpty(Directory.GetFiles(game.ShareDirectory, "*.png"));
        game.Run("click cUI_Main_Result.Click_Home");
        Assert.Equal(eMAIN_STATE.LOBBY, cMainManager.Instance.GetCurStateKey());

        game.Restart();
        Assert.Equal(score, cUserInfoData.GetBestScore());
    }

    [Fact]
    public void RewardBox_ATouchAddsGoldSavesTheTimeAndPlaysTheEffect()
    {
        using var game = new cGame();
        game.Run("click cUI_Ranking.BackClick");
        Assert.Contains("lbRewardTime [UILabel] TOUCH !", game.Show());

        game.Run("click cUI_Main_Lobby.Click_Reward");
        Assert.Equal(100, cUserInfoData.GetGold());
        Assert.NotEqual("0", PlayerPrefs.GetString(cSaveDataKey.REWARD_TIME));
        string screen = game.Show();
        Assert.Contains("RewardEffect/lbRewardEffect [UILabel] 100", screen);
        Assert.Contains("lbRewardTime [UILabel] 00:09:5", screen);

        game.Run("wait 1.1");
        Assert.DoesNotContain("lbRewardEffect", game.Show());
    }

    [Fact]
    public void BallShop_BuysALockedSkinWithGoldEquipsAnOwnedOneAndSavesThem()
    {
        using var game = new cGame();
        cGameManager.Instance.AddGold(2500);
        game.Run("click cUI_Ranking.BackClick", "click cUI_Main.Click_Shop", "click cUI_BallSkinShopItem.BallClick 2");
        Assert.Equal(500, cUserInfoData.GetGold());
        Assert.Equal(2, cBallManager.Instance.GetCurBall().GetBallID());
        Assert.Equal("1,0:2,0:3,1:", PlayerPrefs.GetString(cSaveDataKey.BALL_LOCK));

        game.Run("click cUI_BallSkinShopItem.BallClick 1", "click cUI_BallSkinShop.BackClick");
        game.Restart();
        Assert.Equal(1, cBallManager.Instance.GetCurBall().GetBallID());
        Assert.False(cUserInfoData.GetBallSkinLockData(2));
    }

    [Fact]
    public void Options_TogglesSaveAndApplyVolumesOpenLinksShareAndGoBack()
    {
        using var game = new cGame();
        game.Run("click cUI_Ranking.BackClick", "click cUI_Main.Click_Setting", "click cUI_Option.BGMClick", "click cUI_Option.SoundClick");
        Assert.Contains("lbBGM [UILabel] BGM OFF", game.Show());
        Assert.Equal(0.0f, AudioController.GetCategory("BGM").Volume);
        Assert.Equal(0.0f, AudioController.GetCategory("SFX").Volume);
        game.Run("click cUI_Option.FacebookClick", "click cUI_Option.YoutubeClick", "click cUI_Option.RateUsClick", "click cUI_Option.PrivacyPolicyClick");
        foreach (string address in new[] { cUrlDefine.FACEBOOK, cUrlDefine.YOUTUBE, "details?id=", cUrlDefine.PRIVACY_POLICY })
            Assert.Contains(address, game.Output);
        game.Run("click cUI_Option.BackClick");
        Assert.Null(Active<cUI_Option>());
        game.Run("click cUI_Main.Click_Setting", "click cUI_Option.ShareClick", "frames 3");
        Assert.Null(Active<cUI_Option>());
        Assert.NotEmpty(Directory.GetFiles(game.ShareDirectory, "*.png"));

        game.Restart();
        Assert.Equal(0.0f, AudioController.GetCategory("BGM").Volume);
    }

    [Fact]
    public void Cheer_ShowsTheMergedImagesAndSharesOne()
    {
        using var game = new cGame();
        game.Run("click cUI_Ranking.BackClick", "click cUI_Main.Click_Cheer");
        var items = Object.FindObjectsOfType<cUI_CheerItem>();
        Assert.Equal(2, items.Length);
        game.Run("click cUI_CheerItem.ShareClick 2", "frames 2");
        var shared = Directory.GetFiles(game.ShareDirectory, "*.png").Single();
        Assert.Equal(256, BitConverter.ToInt32(File.ReadAllBytes(shared).Skip(16).Take(4).Reverse().ToArray()));
        Assert.Contains("Select Image", game.Output);
    }

    [Fact]
    public void Ranking_WithoutACountryAsksCountryAndTeamNameThenSendsTheProfileAndShowsTheRanking()
    {
        using var game = new cGame();
        game.Run("click cUI_Ranking.BackClick", "click cUI_Main.Click_Ranking", "click cUI_CountryItem.Click_SelectFlag 2", "click cUI_Country.Click_OK");
        Assert.NotNull(Active<cUI_TeamName>());
        game.Run("click cUI_TeamName.Click_OK");
        Assert.DoesNotContain("/setProfile", game.Output);
        game.Run("type crap", "click cUI_TeamName.Click_OK");
        Assert.Contains("descriptionLabel [UILabel] This name isn't available", game.Show());
        game.Run("click cUI_CommonPopup.OkClick", "type Reds", "click cUI_TeamName.Click_OK");

        string screen = game.Show();
        Assert.Contains("countryStrite [UI2DSprite] Flag_Brazil", screen);
        Assert.Contains("RankTop_1/nameLabel [UILabel] Reds", screen);
        Assert.Equal(3, cUserInfoData.GetFlagID());
        Assert.Null(Active<cUI_TeamName>());

        // a better player without a country: the rows shown again lose the last flag
        using var http = new HttpClient();
        foreach (var packet in new cWebPacketReqBase[] { new cPacketReqLogin("tokenz", "z"), new cPacketReqGetRanking("tokenz", "z") { score = 99 } })
            http.PostAsync(Environment.GetEnvironmentVariable("COLORSOCCER_SERVER") + packet.GetUrl(), new StringContent(packet.GetHttpData())).Result.Dispose();
        game.Run("click cUI_Ranking.BackClick", "click cUI_Main.Click_Ranking");
        Assert.NotNull(Active<cUI_Ranking>());
        Assert.Null(Active<cUI_Country>());
        screen = game.Show();
        Assert.Contains("RankTop_1/flagSprite [UI2DSprite] - ", screen);
        Assert.Contains("cUI_RankingItem(Clone)/flagSprite [UI2DSprite] - ", screen);
    }

    [Fact]
    public void Escape_ClosesTheTopPopupOrAsksToQuitAndYesQuits()
    {
        using var game = new cGame();
        game.Run("key escape");
        Assert.Null(Active<cUI_Ranking>());
        game.Run("key escape");
        Assert.Contains("Are you sure you want to quit the game?", game.Show());
        // popups closed by their own buttons leave nothing for Escape to close
        game.Run("click cUI_CommonPopup.NoClick", "click cUI_Main.Click_Setting", "click cUI_Option.BackClick", "key escape");
        Assert.Contains("Are you sure you want to quit the game?", game.Show());
        game.Run("click cUI_CommonPopup.YesClick");
        Assert.True(EngineLoop.QuitRequested);
    }

    [Fact]
    public void SavedData_EncryptedAndPlainValuesSurviveARestart()
    {
        using var game = new cGame();
        game.Run("click cUI_Ranking.BackClick", "click cUI_Main_Lobby.Click_Reward");
        game.Restart();
        Assert.Equal(100, cUserInfoData.GetGold());
        Assert.Contains("goldLabel [UILabel] 100", game.Show());
        string saved = File.ReadAllText(game.PrefsPath);
        Assert.DoesNotContain("\"Gold\": \"100\"", saved);
        Assert.Contains("\"RewardTime\": \"" + cUserInfoData.GetRewardTimeBinary(), saved);
    }

    [Fact]
    public void Analytics_EventsReachFacebookAndToastAndFirstOnesOnlyOnce()
    {
        using var game = new cGame();
        Assert.Contains("[Facebook] LogAppEvent Game Play {Game Play=First App Start}", game.Output);
        Assert.Contains("[Toast] traceEvent Game Play / Game Play / First App Start", game.Output);
        game.Restart();
        Assert.Single(game.Output.Split('\n'), line => line.Contains("[Facebook] LogAppEvent Game Play {Game Play=First App Start}"));
        Assert.Contains("[Facebook] LogAppEvent Game Play {Play Total=App Start}", game.Output);
    }

    [Fact]
    public void NativePlugin_AndroidGrantIsAnsweredThroughOnEventToTheCallersHandler()
    {
        using var game = new cGame();
        var android = new NativeService_Android();
        // what the proxy's Awake makes on an Android build
        typeof(NativePluginProxy).GetProperty("NativeService", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(NativePluginProxy.Instance, android);
        android.Initialize();
        ResponseBase answer = null;
        NativePluginProxy.Instance.GrantRuntimePermissions(new List<Constants.Android.Permission> { Constants.Android.Permission.CAMERA }, new BelneLor.EventHandler(r => answer = r));
        Assert.Equal(Constants.ResponseCode.SUCCESS, answer.responseCode);
        Assert.Equal("KR", NativePluginProxy.Instance.GetCountryCode());

        // two requests before the first answer: each answer reaches its own handler
        var register = typeof(AbstractNativeService).GetMethod("RegisterCallback", BindingFlags.Instance | BindingFlags.NonPublic);
        ResponseBase first = null, second = null;
        string firstKey = (string)register.Invoke(android, new object[] { new BelneLor.EventHandler(r => first = r) });
        register.Invoke(android, new object[] { new BelneLor.EventHandler(r => second = r) });
        string body = "{\"responseCode\":0}";
        android.OnEvent("onGrantPermissions:" + firstKey + ":" + body.Length + ":" + body);
        Assert.NotNull(first);
        Assert.Null(second);
    }
}
