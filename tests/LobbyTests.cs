using System;
using UnityEngine;
using Xunit;

public class LobbyTests : GameTest
{
    [Fact]
    public void OptionButtonsReachTheirScreens()
    {
        Lobby_Popup_Option option = Open<Lobby_Popup_Option>(PrefabName.Lobby_Popup_Option);
        Assert.Equal("Language", option.Label_Language.text);
        Assert.Equal("No Ads", option.Label_NoAds.text);
        // Blanking the label shows that the ChangeLanguage event refills it rather than it keeping
        // its first text.
        option.Label_NoAds.text = "";
        NJUtil.SendGameEvent(GameEventType.ChangeLanguage);
        Assert.Equal("No Ads", option.Label_NoAds.text);

        option.OnClickButton_Achievement();
        Assert.StartsWith("achievements", GameServiceManager.Instance.shown);
        option.OnClickButton_Leaderboard();
        Assert.StartsWith("leaderboard", GameServiceManager.Instance.shown);
        option.OnClickButton_ETC();
        Assert.True(FaceBookManager.Instance.isLoggedIn);
        option.OnClickButton_Debug();
        Assert.True(TestLocationService.inst.baseObject.activeSelf);

        // The language button replaces the option popup with the language popup instead of
        // stacking it.
        option.OnClickButton_Languege();
        Assert.False(IsOpen(PrefabName.Lobby_Popup_Option));
        Assert.True(IsOpen(PrefabName.Lobby_Popup_Language));
        // Each reopening gives a fresh option popup, since the previous one was closed by the
        // button before.
        Open<Lobby_Popup_Option>(PrefabName.Lobby_Popup_Option).OnClickButton_NoAds();
        Assert.True(IsOpen(PrefabName.Lobby_Popup_Shop));
        Open<Lobby_Popup_Option>(PrefabName.Lobby_Popup_Option);
        PressEscape();
        Assert.False(IsOpen(PrefabName.Lobby_Popup_Option));
    }

    [Fact]
    public void SoundTogglesTheMusicAndClicksOnlyWhenOn()
    {
        // Sound starts on, so the first toggle turns it off.
        Lobby_Popup_Option option = Open<Lobby_Popup_Option>(PrefabName.Lobby_Popup_Option);
        Assert.True(option.img_SoundOn.gameObject.activeSelf);
        option.OnClickButton_Sound();
        Assert.False(AudioManager.Instance.IsPlayingBGM);
        Assert.True(option.img_SoundOff.gameObject.activeSelf);
        // With sound off a requested effect plays nothing, so no clip has been played at all.
        NJUtil.SendGameEvent(GameEventType.PlaySound, null, "coins");
        Assert.Null(LastSound());

        // Turning sound back on plays the button click itself, which is the only clip heard in
        // this test.
        option.OnClickButton_Sound();
        Assert.True(option.img_SoundOn.gameObject.activeSelf);
        Assert.Equal("btn_ok", LastSound());
    }

    [Fact]
    public void LanguageAndOneButtonPopupsClose()
    {
        // The isLanguage flag is raised while the language popup is open.
        Lobby_Popup_Language language = Open<Lobby_Popup_Language>(PrefabName.Lobby_Popup_Language);
        Assert.True(UIController.isLanguage);
        language.OnClickButton_Close();
        Assert.False(IsOpen(PrefabName.Lobby_Popup_Language));
        Open<Lobby_Popup_Language>(PrefabName.Lobby_Popup_Language);
        PressEscape();
        Assert.False(IsOpen(PrefabName.Lobby_Popup_Language));

        Open<Lobby_Popup_One_Button>(PrefabName.Lobby_Popup_One_Button).OnClickButton_OK();
        Assert.False(IsOpen(PrefabName.Lobby_Popup_One_Button));
        Open<Lobby_Popup_One_Button>(PrefabName.Lobby_Popup_One_Button).OnClickButton_Close();
        Assert.False(IsOpen(PrefabName.Lobby_Popup_One_Button));
    }

    static Lobby_Popup_AD_Reward OpenAdReward(ADRewardType type)
    {
        // Sets up the offer on city 1 with alarm value 600 and drone value 125, and puts 700 food
        // in city 0, the figures the reward checks below compare against.
        Info.AlarmCity = 1;
        Info.TmpAlarmData = new TableContext_Alarm.Alarm_Node { value = 600 };
        Info.TmpDroneData = new TableContext_Alarm.Alarm_Node { value = 125 };
        Info.UpdateCityFood(0, 700);
        Lobby_Popup_AD_Reward popup = Open<Lobby_Popup_AD_Reward>(PrefabName.Lobby_Popup_AD_Reward);
        NJUtil.SendGameEvent(GameEventType.ChangeAlarmPopup, null, type);
        return popup;
    }

    /// <summary>
    /// Each row gives the reward type, the panel field that must show, and whether showing it
    /// already clears the pending offer (TmpAlarmData null).
    /// </summary>
    [Theory]
    [InlineData(ADRewardType.DoubleFill, "Pillx2TimeObj", true)]
    [InlineData(ADRewardType.AddFill, "Pill30Object", false)]
    [InlineData(ADRewardType.NONE, "Pill30Object", true)]
    [InlineData(ADRewardType.Deadly, "DeadlyObject", true)]
    [InlineData(ADRewardType.Costume, "CostumeObject", true)]
    [InlineData(ADRewardType.HalfCake, "CakeObject", false)]
    [InlineData(ADRewardType.DoubleFood, "Pillx2Object", false)]
    public void AdRewardShowsItsPanel(ADRewardType type, string panel, bool endsOffer)
    {
        Lobby_Popup_AD_Reward popup = OpenAdReward(type);

        // The panel is read by field name through reflection, so a renamed field breaks this row.
        GameObject shown = (GameObject)typeof(Lobby_Popup_AD_Reward).GetField(panel).GetValue(popup);
        Assert.True(shown.activeSelf);
        Assert.Equal(endsOffer, Info.TmpAlarmData == null);
        // The cake time label is the drone value of 125 shown as minutes and seconds: 125 = 2 × 60
        // + 5, hence "02:05".
        if (type == ADRewardType.HalfCake)
            Assert.Equal("02:05", popup.Label_CakeTime.text);
        // The double-food panel shows city 0's current 700 food.
        if (type == ADRewardType.DoubleFood)
            Assert.Equal("700", popup.Label_PillNum.text);
    }

    [Theory]
    [InlineData(ADRewardType.DoubleFood)]
    [InlineData(ADRewardType.DoubleFill)]
    [InlineData(ADRewardType.AddFill)]
    [InlineData(ADRewardType.DroneAddFill)]
    [InlineData(ADRewardType.FreeFill)]
    [InlineData(ADRewardType.Deadly)]
    [InlineData(ADRewardType.Costume)]
    [InlineData(ADRewardType.HalfCake)]
    public void AdRewardGrantsAfterTheAdAndCloses(ADRewardType type)
    {
        OpenAdReward(type).OnClickButton_Watch();

        Assert.False(IsOpen(PrefabName.Lobby_Popup_AD_Reward));
        // City 0 starts at 700: DoubleFood leaves it at 1000, AddFill and DroneAddFill at 730,
        // every other type at 700.
        Assert.Equal(type == ADRewardType.DoubleFood ? 1000 : type == ADRewardType.AddFill || type == ADRewardType.DroneAddFill ? 730 : 700, Info.citiesFood[0]);
        // FreeFill adds 30 food to city 1, the offer's city, and no other type touches it.
        Assert.Equal(type == ADRewardType.FreeFill ? 30 : 0, Info.citiesFood[1]);
        Assert.Equal(type == ADRewardType.AddFill, Info.isAddPoop);
        // Only DoubleFill sets city 1's buff end, which must lie more than 590 seconds ahead,
        // leaving slack after the alarm value of 600.
        Assert.Equal(type == ADRewardType.DoubleFill, Info.citiesBuffTime[1] > DateTime.Now.AddSeconds(590));
        Assert.Equal(type == ADRewardType.Deadly ? 1 : 0, Info.citiesDeadly[1]);
        Assert.Equal(type == ADRewardType.Costume ? 1 : 0, Info.citiesCostume[1]);
        // HalfCake stores the drone value 125 as HalfCakeTime.
        Assert.Equal(type == ADRewardType.HalfCake ? 125 : 0, Info.HalfCakeTime);
    }

    [Fact]
    public void AdRewardNotWatchedClosesWithNoRewardAndLeavesTheStage()
    {
        // The game is put on the stage first, so the test can show that a refused ad takes the
        // player back off it.
        GameManager.Instance.isStage = true;
        ADManager2.videoWatched = false;
        OpenAdReward(ADRewardType.Costume).OnClickButton_Watch();

        Assert.False(IsOpen(PrefabName.Lobby_Popup_AD_Reward));
        Assert.Equal(0, Info.citiesCostume[1]);
        // After an unwatched ad the current city is 1, the offer's city, and no costume is
        // granted.
        Assert.Equal(1, Info.curcityIndex);
        Assert.False(GameManager.Instance.isStage);
    }

    [Fact]
    public void AddPoopGrantsThirtyPillsAfterTheAd()
    {
        Lobby_Popup_Add_Poop popup = Open<Lobby_Popup_Add_Poop>(PrefabName.Lobby_Popup_Add_Poop);
        // The popup offers 300 kg before any ad is watched.
        Assert.Equal("+ 300kg", popup.label_poop.text);
        // An unwatched video leaves the popup open with its button still usable, so the player can
        // try again.
        ADManager2.videoWatched = false;
        popup.OnClickButton_AD();
        Assert.True(IsOpen(PrefabName.Lobby_Popup_Add_Poop));
        Assert.True(popup.buttonGet.enabled);

        ADManager2.videoWatched = true;
        popup.OnClickButton_AD();
        // A watched video gives the current city 30 food, then closes the popup.
        Assert.Equal(30, Info.GET_curCityFood());
        Assert.False(IsOpen(PrefabName.Lobby_Popup_Add_Poop));
        Open<Lobby_Popup_Add_Poop>(PrefabName.Lobby_Popup_Add_Poop);
        PressEscape();
        Assert.False(IsOpen(PrefabName.Lobby_Popup_Add_Poop));
    }

    [Fact]
    public void MissionShowsSkipsAndTakesItsReward()
    {
        // The tutorial is skipped so the mission panel is not held by its steps.
        SkipTutorial();
        Lobby_Popup_Mission popup = Open<Lobby_Popup_Mission>(PrefabName.Lobby_Popup_Mission);
        // The first mission is clearing one stage, shown as 0 of 1 with a gold reward of 100.
        Assert.Equal("Clear 1 stages", popup.Label_Description.text);
        Assert.Equal("0/1", popup.Label_Num.text);
        Assert.Equal("100", popup.Label_Gold.text);

        // Skipping moves to a score mission of 1000 whose reward is an interior, so the gold
        // object is hidden.
        popup.OnClickButton_Skip();
        Assert.Equal("Score 1000 in a round", popup.Label_Description.text);
        Assert.Equal("interior_bg_01", popup.RewardList[1].spriteName);
        Assert.False(popup.GoldObject.activeSelf);
        popup.OnClickButton_OK();
        // Pressing OK before the goal is reached keeps the panel open.
        Assert.True(IsOpen(PrefabName.Lobby_Popup_Mission));

        // A score of 1500 meets the 1000 goal, so the next OK closes the panel, grants interior 0
        // and counts one cleared mission.
        Info.UpdateMission(TableContext_Mission.Mission_Node.MissionType.score, 1500);
        popup.OnClickButton_OK();
        Assert.False(IsOpen(PrefabName.Lobby_Popup_Mission));
        Assert.Contains(0, Info.ownInterior);
        Assert.Equal("interior_bg_01", InteriorManager.newInterior.image);
        Assert.Equal(1, Info.missionClearNum);
        // The next mission, of the pill type, is set only after some time has passed, so frames
        // are run for 0.6 seconds before checking it and the j_up sound.
        Time.Run(0.6f);
        Assert.Equal(TableContext_Mission.Mission_Node.MissionType.pill, Info.tmpMission.type);
        Assert.Equal("j_up", LastSound());
    }

    [Theory]
    [InlineData(false, true)]
    [InlineData(true, false)]
    public void MissionSkipIsGreyedForAnEasyItemMission(bool easyItem, bool enabled)
    {
        // A mission index of -1 with SettingNewMission(true) produces the easy item mission, whose
        // skip must be greyed.
        if (easyItem)
        {
            Info.missionIndex = -1;
            Info.SettingNewMission(true);
        }
        Lobby_Popup_Mission popup = Open<Lobby_Popup_Mission>(PrefabName.Lobby_Popup_Mission);

        Assert.Equal(enabled, popup.Button_Skip.GetComponent<UIButton>().enabled);
        // A greyed skip has its back sprite's green channel at 90 instead of 255.
        Assert.Equal(enabled ? 255 : 90, popup.buttonSkipBack.color.g);
    }

    [Fact]
    public void MissionCloseIsHiddenWhileTheTutorialWaitsOnIt()
    {
        // With the tutorial still under way, progress on the gameplay mission makes the tutorial
        // wait on this panel, so its close button is hidden and Escape cannot close it.
        Info.UpdateMission(TableContext_Mission.Mission_Node.MissionType.gameplay, 1);
        Lobby_Popup_Mission popup = Open<Lobby_Popup_Mission>(PrefabName.Lobby_Popup_Mission);
        Assert.False(popup.Button_Close.activeSelf);
        PressEscape();
        Assert.True(IsOpen(PrefabName.Lobby_Popup_Mission));

        // Once the tutorial is ended, a reopened panel shows its close button again.
        SkipTutorial();
        popup.OnClickButton_Close();
        popup = Open<Lobby_Popup_Mission>(PrefabName.Lobby_Popup_Mission);
        Assert.True(popup.Button_Close.activeSelf);
    }
}
