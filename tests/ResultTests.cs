/*
 * Drives the in-game result screen through the GameTest harness. Each test seeds the shared Info
 * state with a round's score, gold, pills and outcome through OpenRound, then opens InGame_Result.
 * It then advances Time, presses escape, taps or sends game events. Finally it checks labels,
 * animator states, saved values and which popups are open. Any Info or PlayerPrefs setup a test
 * needs is done before OpenRound, which opens the screen.
 */
using System;
using UnityEngine;
using Xunit;

public class ResultTests : GameTest
{
    /// <summary>
    /// Records a finished round in Info and opens the result screen. highScore only ever rises, so
    /// a lower score keeps the earlier best, which ShowsTheRound relies on with 5000 over 1234.
    /// </summary>
    static InGame_Result OpenRound(int score, int gold, int pills, bool win)
    {
        SkipTutorial();
        Info.lastScore = score;
        Info.highScore = Math.Max(Info.highScore, score);
        Info.lastCoin = gold;
        Info.UpdateCityFood(pills);
        Info.isVictory = win;
        return Open<InGame_Result>(PrefabName.InGame_Result);
    }

    [Fact]
    public void ShowsTheRound()
    {
        Info.highScore = 5000;
        Info.ownInterior.Add(0);
        // Writes the screenshot file that the screen loads into Screen_Texture and that the share
        // text names, so the texture width can be checked below.
        System.IO.File.WriteAllBytes(Application.persistentDataPath + "/ScreenShot.png", new byte[] { 137, 80, 78, 71, 13, 10, 26, 10, 0, 0, 0, 13, 73, 72, 68, 82, 0, 0, 0, 64, 0, 0, 0, 32 });
        InGame_Result result = OpenRound(1234, 57, 12, true);

        Assert.Equal("1,234", result.Label_Score.text);
        Assert.Equal("5,000", result.Label_BestScore.text);
        Assert.Equal("57", result.Label_Gold.text);
        // The 12 pills are not yet in the happy bar right after opening; they are counted in only
        // once time runs, as CountsTheRewardIntoHappyPointsAndPromotes shows.
        Assert.Equal("0/10", result.Label_HappyPoint.text);
        Assert.Equal("Intern", result.Label_Level.text);
        Assert.Equal("5.0%", result.Label_Bonus.text);
        Assert.True(result.uiBonus.activeSelf);
        Assert.Equal(64, result.Screen_Texture.mainTexture.width);
        Assert.Equal(1, Info.InGamePlaySuccNum);
        Assert.Equal("ingame_toilet_run", LastSound());
        Assert.Equal(1, Info.curMissionValue);
        Assert.Equal(5000, GameServiceManager.Instance.bestScore);
        Assert.Contains("ach_madpooper_1", GameServiceManager.Instance.achievements);
    }

    /// <summary>
    /// The multipliers combine as a product: subscription gives 2, and the two timers give 2 and
    /// 10. So all three give X40, and with none active the income label is hidden.
    /// </summary>
    [Theory]
    [InlineData(false, false, false, null)]
    [InlineData(false, true, false, "X2")]
    [InlineData(false, false, true, "X10")]
    [InlineData(false, true, true, "X20")]
    [InlineData(true, false, false, "X2")]
    [InlineData(true, true, false, "X4")]
    [InlineData(true, false, true, "X20")]
    [InlineData(true, true, true, "X40")]
    public void IncomeLabelFollowsTheBoosts(bool subscription, bool income2, bool income10, string expected)
    {
        Info.isSubscription = subscription;
        // An hour ahead means the boost is still running, and an hour behind means it has expired.
        Info.InCome2Time = income2 ? DateTime.Now.AddHours(1) : DateTime.Now.AddHours(-1);
        Info.InCome10Time = income10 ? DateTime.Now.AddHours(1) : DateTime.Now.AddHours(-1);
        InGame_Result result = OpenRound(100, 0, 0, false);

        Assert.Equal(expected != null, result.Label_Income.gameObject.activeSelf);
        if (expected != null)
            Assert.Equal(expected, result.Label_Income.text);
    }

    [Fact]
    public void CountsTheRewardIntoHappyPointsAndPromotes()
    {
        // One short of the interstitial threshold, so ending this round shows exactly one ad.
        Info.InGamePlayEndNum = CommonInfo.ADMOB_INTERSTITAIL_INGAME_END - 1;
        InGame_Result result = OpenRound(1234, 57, 12, true);
        // Six seconds lets the counting finish. The 12 pills fill the 10-point bar and promote to
        // Staff, leaving 12 - 10 = 2 on the next 30-point bar, and the share button appears.
        Time.Run(6f);

        Assert.Equal(0, Info.lastCoin);
        Assert.Equal(0, Info.GET_curCityFood());
        Assert.Equal(1, Info.CurPositionIndex);
        Assert.Equal("2/30", result.Label_HappyPoint.text);
        Assert.Equal("12", result.Label_CityHappyPoint.text);
        Assert.Equal("Staff", result.Label_Level.text);
        Assert.True(result.FX_Levelup.activeSelf);
        Assert.True(result.btn_Share.gameObject.activeSelf);
        Assert.Equal("ingame_result_play_btn", result.m_Animator.states[1]);
        Assert.Equal(1, ADManager2.Instance.interstitials);
        Assert.True(IsOpen(PrefabName.Lobby_Popup_Promoted));
    }

    [Theory]
    [InlineData(null, true)]
    [InlineData("0", true)]
    [InlineData("1", false)]
    public void RateOpensAfterFourWinsUnlessRated(string appRate, bool opens)
    {
        if (appRate != null)
            PlayerPrefs.SetString("AppRate", appRate);
        // Three earlier wins plus this one make four. The counter resets to 0 only when the rate
        // popup opens; a stored rating of 1 blocks it and leaves the counter at 4.
        Info.InGameSuccForRate = 3;
        OpenRound(100, 0, 0, true);
        Time.Run(3f);

        Assert.Equal(opens, IsOpen(PrefabName.Lobby_Popup_Rate));
        Assert.Equal(opens ? 0 : 4, Info.InGameSuccForRate);
    }

    [Fact]
    public void ContinueCreditsTheGoldClosesAndSaves()
    {
        OpenRound(1234, 57, 0, true);
        Time.Run(1f);
        // Escape continues out of the screen, adding lastCoin into coin and clearing lastScore.
        PressEscape();

        Assert.False(IsOpen(PrefabName.InGame_Result));
        Assert.Equal(57, Info.coin);
        Assert.Equal(0, Info.lastScore);
        // Quitting and starting again checks that the credited gold was saved, not only held in
        // memory.
        Application.Quit();
        Start();
        Assert.Equal(57, Info.coin);
    }

    [Fact]
    public void EscapeClosesTheImportCallBoxAndATapContinues()
    {
        InGame_Result result = OpenRound(1234, 57, 0, true);
        // After one escape no call box counts as open, yet the result screen beneath stays open.
        Open<UIMaster>(PrefabName.InGame_Popup_ImportCall);
        Open<UIMaster>(PrefabName.InGame_Popup_ImportCall);
        PressEscape();

        Assert.False(IsOpen(PrefabName.InGame_Popup_ImportCall));
        Assert.True(IsOpen(PrefabName.InGame_Result));
        result.btn_Play.gameObject.SetActive(true);   // as the clip ingame_result_play_btn does
        // A tap at screen centre continues only while the play button is active. Time.Run(0f)
        // advances one step before the check.
        Input.Tap(new Vector3(960f, 540f, 0f));
        Time.Run(0f);
        Assert.False(IsOpen(PrefabName.InGame_Result));
    }

    [Fact]
    public void FirstContinueInTheTutorialOnlyReleasesIt()
    {
        InGame_Result result = OpenRound(1234, 57, 0, true);
        // In the ResultCoin tutorial step with the player in Clear, the first press only moves the
        // tutorial to ViewIcon. The second press closes the screen.
        DataManager.GetData.tutorialStep.value = TutorialManager2.STEP.ResultCoin;
        EventSingleton<Player>.Instance.m_currentState = Player.PlayerState.Clear;
        result.OnClickButton_PlayTouch();

        Assert.True(IsOpen(PrefabName.InGame_Result));
        Assert.Equal(TutorialManager2.STEP.ViewIcon, TutorialManager2.Instance.nowStep.value);
        result.OnClickButton_PlayTouch();
        Assert.False(IsOpen(PrefabName.InGame_Result));
    }

    [Fact]
    public void LikeShareAndLeaderboardReachTheirServices()
    {
        // Each button is checked against the fake service it reaches: the opened page, the shared
        // text with the screenshot path, and the leaderboard shown with the round's 1234.
        InGame_Result result = OpenRound(1234, 0, 0, false);
        result.OnClickButton_Like();
        result.OnClickButton_Share();
        result.OnClickButton_Leaderboard();

        Assert.Equal("https://www.facebook.com/example-page/", Application.openedURL);
        Assert.Equal("I ran for a promotion in Toilet Dash! #TOILETDASH " + Application.persistentDataPath + "/ScreenShot.png", SocialConnector.SocialConnector.shared);
        Assert.Equal("leaderboard: 1234", GameServiceManager.Instance.shown);
    }

    [Fact]
    public void ReactsToItsEvents()
    {
        InGame_Result result = OpenRound(100, 0, 0, false);
        Time.Run(3f);

        // SetResultGray with false hides the gray overlay.
        NJUtil.SendGameEvent(GameEventType.SetResultGray, null, false);
        Assert.False(result.img_Gray.activeSelf);
        Info.coin = 2000;
        NJUtil.SendGameEvent(GameEventType.Update_Coin);
        // 2000 coins render in the unit format, as 2K.
        Assert.Equal("2K", result.Label_Gold_Num.text);

        // The happy-point animation on layer 4 starts 0.2 seconds after the coin effect ends, not
        // at once.
        NJUtil.SendGameEvent(GameEventType.Gold_Effect, null, 1);
        NJUtil.SendGameEvent(GameEventType.Gold_Effect_End);
        Assert.Equal("ingame_result_ui_coin", result.m_Animator.states[2]);
        Assert.False(result.m_Animator.states.ContainsKey(4));
        Time.Run(0.2f);
        Assert.Equal("ingame_result_happy_point", result.m_Animator.states[4]);

        // A double-reward ad sets the gold label to the passed 40 and resets the play-button
        // animation, which returns after three seconds. A second double reward and an INCOME5 ad
        // then leave it unchanged.
        NJUtil.SendGameEvent(GameEventType.View_UnityAd, null, UnityAdsType.DOUBLE_REWARD, 40);
        Assert.Equal("40", result.Label_Gold.text);
        Assert.Equal("ingame_result_play_btn_default", result.m_Animator.states[1]);
        Time.Run(3f);
        Assert.Equal("ingame_result_play_btn", result.m_Animator.states[1]);
        NJUtil.SendGameEvent(GameEventType.View_UnityAd, null, UnityAdsType.DOUBLE_REWARD, 1);
        NJUtil.SendGameEvent(GameEventType.View_UnityAd, null, UnityAdsType.INCOME5);
        Assert.Equal("ingame_result_play_btn", result.m_Animator.states[1]);
    }
}
