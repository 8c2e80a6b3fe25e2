/*
 * Checks the rules behind the result screen directly on Info, ConvertTool and the achievement
 * data. It covers mission counting by type, promotion as the happy bar fills, gold crediting on
 * data reset, number formatting with units, and reporting each achievement once.
 */
using Xunit;
using MissionType = TableContext_Mission.Mission_Node.MissionType;

public class RulesTests : GameTest
{
    [Theory]
    [InlineData(MissionType.score, MissionType.score, 1000, 999, 0)]
    [InlineData(MissionType.score, MissionType.score, 1000, 1000, 1)]
    [InlineData(MissionType.city, MissionType.city, 2, 2, 1)]
    [InlineData(MissionType.city, MissionType.city, 2, 1, 0)]
    [InlineData(MissionType.pill, MissionType.pill, 50, 80, 50)]
    [InlineData(MissionType.score, MissionType.gameplay, 0, 1, 0)]
    public void MissionsCountByType(MissionType mission, MissionType type, int target, int value, int expected)
    {
        Info.tmpMission = new TableContext_Mission.Mission_Node { type = mission };
        Info.DestTargetValue = target;
        // CheckMission is expected true exactly when the count equals clearMissionValue, which is
        // 50 for pills and 1 otherwise.
        Info.clearMissionValue = type == MissionType.pill ? 50 : 1;
        Info.UpdateMission(type, value);

        Assert.Equal(expected, Info.curMissionValue);
        Assert.Equal(expected == Info.clearMissionValue, Info.CheckMission());
    }

    [Fact]
    public void AFullBarPromotesUpToTheLastPosition()
    {
        // 45 points cross two bars, 10 then 30, leaving 5 at position 2. The 5000 more use 400 on
        // two further bars and stop at the last position, index 4, so 4605 stays in curHappyPoint.
        Info.UpdatePlayerHappyPoint(45);
        Assert.Equal(2, Info.CurPositionIndex);
        Assert.Equal(5, Info.curHappyPoint);
        Assert.True(Info.isLevelUp);

        Info.UpdatePlayerHappyPoint(5000);
        Assert.Equal(4, Info.CurPositionIndex);
        Assert.Equal(4605, Info.curHappyPoint);
    }

    [Fact]
    public void DataInitCreditsTheRoundsGold()
    {
        Info.coin = 10;
        Info.SaveCoin = 57;
        Info.lastCoin = 3;
        Info.isVictory = true;
        // Only SaveCoin is added, 10 + 57 = 67. lastCoin's 3 is cleared without being credited,
        // and isVictory resets.
        Info.DataInit();

        Assert.Equal(67, Info.coin);
        Assert.Equal(0, Info.SaveCoin + Info.lastCoin);
        Assert.False(Info.isVictory);
    }

    [Theory]
    [InlineData(999, "999")]
    [InlineData(1234, "1.2K")]
    [InlineData(1234567, "1.2M")]
    public void ConvertGoldUsesUnits(double gold, string expected)
    {
        // Values under 1000 print plainly; larger ones get one decimal with K or M, so 1234 gives
        // 1.2K.
        Assert.Equal(expected, ConvertTool.Instance.ConvertGold(gold));
    }

    [Fact]
    public void AchievementsAreReportedOnce()
    {
        // The same update twice reports ach_madpooper_1 and ach_madpooper_2 only once each.
        DataManager.GetData.achievementInfo.UpdateData(TableManager.Instance.achievement_table.achievement_list, AchievementType.MADPOOPER, 20000);
        DataManager.GetData.achievementInfo.UpdateData(TableManager.Instance.achievement_table.achievement_list, AchievementType.MADPOOPER, 20000);

        Assert.Equal(new[] { "ach_madpooper_1", "ach_madpooper_2" }, GameServiceManager.Instance.achievements);
    }
}
