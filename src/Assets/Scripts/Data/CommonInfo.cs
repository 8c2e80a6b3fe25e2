/*
 * Holds the player's saved state, which DataManager serializes as one JSON string: round results,
 * gold, happy points and position, per-city arrays, ad offers and the current mission. The
 * per-city arrays are sized from the city table when an instance is built, so reading
 * TableManager.Instance loads its tables first. Gold won in a round waits in SaveCoin until
 * DataInit credits it. Missions run in table order: SettingNewMission picks the next entry,
 * UpdateMission counts progress, CheckMission tests it and TakeMissionReward pays out.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using MissionType = TableContext_Mission.Mission_Node.MissionType;

[Serializable]
public class CommonInfo
{
    public const int ADMOB_INTERSTITAIL_INGAME_END = 3;

    // round
    public int lastScore, highScore, lastCoin, SaveCoin;
    public bool isVictory, isLastReward, isSkinBox, isLevelUp;
    public int InGamePlaySuccNum, InGameSuccForRate, InGamePlayEndNum;

    // player
    public double coin;
    public int curHappyPoint, CurPositionIndex;
    public bool isSubscription;     // set by a purchase that this code does not hold
    public DateTime InCome2Time, InCome10Time;
    public bool isAlarmActive;
    public List<int> ownInterior = new List<int>();

    // cities
    public int curcityIndex;
    public int[] citiesFood = new int[CityCount];
    public int[] citiesPoint = new int[CityCount];
    public int[] citiesDeadly = new int[CityCount];
    public int[] citiesCostume = new int[CityCount];
    public DateTime[] citiesBuffTime = new DateTime[CityCount];
    public int HalfCakeTime;
    public bool isAddPoop;

    // ad offer, set by the lobby's alarms
    public int AlarmCity;
    public TableContext_Alarm.Alarm_Node TmpAlarmData, TmpDroneData;

    // missions
    public int missionIndex = -1, missionClearNum;
    public TableContext_Mission.Mission_Node tmpMission;
    public int DestTargetValue, clearMissionValue, curMissionValue;
    public TableContext_Interior.Interior_Node missionRewardItem;
    public TableContext_Mission.Mission_Node missionRewardGold;

    /// <summary>
    /// Read from the table on each use; curcityIndex and every city index passed below must stay
    /// under this count.
    /// </summary>
    private static int CityCount { get { return TableManager.Instance.city_table.city.Count; } }

    // ends the round: the round's gold is credited
    public void DataInit()
    {
        // SaveCoin is zeroed after crediting, so a second call adds nothing; highScore is kept.
        coin += SaveCoin;
        SaveCoin = 0;
        lastScore = 0;
        lastCoin = 0;
        isVictory = false;
        isLevelUp = false;
    }

    public void UpdateLeaderBoard_HighScore()
    {
        GameServiceManager.Instance.ReportScore(highScore);
    }

    public static Texture2D LoadPNG()
    {
        string path = Application.persistentDataPath + "/ScreenShot.png";
        if (!File.Exists(path))
            return null;
        // The 2x2 size is a placeholder; LoadImage resizes the texture to the PNG it decodes.
        Texture2D texture = new Texture2D(2, 2);
        texture.LoadImage(File.ReadAllBytes(path));
        return texture;
    }

    public int Get_PlayerHappPointMax()
    {
        return TableManager.Instance.position_table.position[CurPositionIndex].happypoint;
    }

    // a full bar moves the player to the next position
    public void UpdatePlayerHappyPoint(int value)
    {
        curHappyPoint += value;
        // Example: with bars of 100 at position 0 and 150 at position 1, 40 points plus 230 give
        // 270, then 170 at position 1, then 20 at position 2; at the last position the loop stops
        // and points keep adding past the bar.
        while (curHappyPoint >= Get_PlayerHappPointMax() && CurPositionIndex + 1 < TableManager.Instance.position_table.position.Count)
        {
            curHappyPoint -= Get_PlayerHappPointMax();
            CurPositionIndex++;
            isLevelUp = true;
        }
    }

    public float GetInteriorBonus()
    {
        float bonus = 0f;
        // Sums the percents of every owned interior, looking each one up by its position in the
        // interior table.
        foreach (int index in ownInterior)
            bonus += TableManager.Instance.interior_table.interior[index].bonus;
        return bonus;
    }

    public string GetInteriorImageName(TableContext_Interior.Interior_Node item)
    {
        return item.image;
    }

    public int GET_curCityFood() { return citiesFood[curcityIndex]; }
    public int GET_CityFood(int index) { return citiesFood[index]; }
    public void UpdateCityFood(int value) { UpdateCityFood(curcityIndex, value); }
    /// <summary>
    /// Sets the food; it does not add to it.
    /// </summary>
    public void UpdateCityFood(int index, int value) { citiesFood[index] = value; }

    public TableContext_City.City_Node GetCityTable(int index) { return TableManager.Instance.city_table.city[index]; }
    public TableContext_City.City_Node GetCurrCityTable() { return GetCityTable(curcityIndex); }
    public int GET_cityHappyPoint_MAX(int index) { return GetCityTable(index).happypoint_max; }
    public void UpdateCityHappyPoint(int index, int value) { citiesPoint[index] += value; }

    public double GetAllCityGold()
    {
        double gold = 0;
        for (int i = 0; i < citiesPoint.Length; ++i)
            gold += citiesPoint[i] * GetCityTable(i).gold;
        return gold;
    }

    public void Update_CityBuff(int index, DateTime endTime) { citiesBuffTime[index] = endTime; }
    public void Update_CityDeadly(int index, int value) { citiesDeadly[index] = value; }
    public void Update_CityCostume(int index, int value) { citiesCostume[index] = value; }

    public void ResetAdReward()
    {
        TmpAlarmData = null;
        TmpDroneData = null;
    }

    public void UpdateMission(MissionType type, int value)
    {
        // A report for another mission type, or one made with no mission set, changes nothing.
        if (tmpMission == null || tmpMission.type != type)
            return;
        switch (type)
        {
            // These types count one per report that reaches the target, so a combo mission with
            // target 20 and clear 3 needs three reports of 20 or more.
            case MissionType.score:
            case MissionType.highscore:
            case MissionType.combo:
                if (value >= DestTargetValue)
                    curMissionValue++;
                break;
            case MissionType.city:
                // A city mission counts only a report equal to the target.
                if (value == DestTargetValue)
                    curMissionValue++;
                break;
            default:
                // Other types add the reported amount, so a deliver mission with clear 500 goes
                // from 0 to 120 on a report of 120.
                curMissionValue += value;
                break;
        }
        // Caps progress at the clear count so it never goes past it.
        curMissionValue = Math.Min(curMissionValue, clearMissionValue);
    }

    public bool CheckMission()
    {
        return tmpMission != null && curMissionValue >= clearMissionValue;
    }

    // the next mission of the table
    public void SettingNewMission(bool isItem)
    {
        List<TableContext_Mission.Mission_Node> missions = TableManager.Instance.mission_table.mission;
        // Wraps around: with five missions, index 4 is followed by 0.
        missionIndex = (missionIndex + 1) % missions.Count;
        tmpMission = missions[missionIndex];
        DestTargetValue = tmpMission.target;
        clearMissionValue = tmpMission.clear;
        curMissionValue = 0;
        missionRewardItem = null;
        missionRewardGold = null;
        // isItem forces the interior reward even when the table's item flag is false; only one of
        // the two reward fields is set.
        if (isItem || tmpMission.item)
            missionRewardItem = TableManager.Instance.interior_table.interior[tmpMission.interior];
        else
            missionRewardGold = tmpMission;
    }

    public void TakeMissionReward()
    {
        // An interior already owned is not added again.
        if (missionRewardItem != null && !ownInterior.Contains(missionRewardItem.index))
            ownInterior.Add(missionRewardItem.index);
        if (missionRewardGold != null)
            coin += missionRewardGold.money;
    }

    public void CountMissionNum()
    {
        missionClearNum++;
    }
}
