/*
 * Keeps the whole save, meaning common info, achievements and tutorial step, as one JSON string
 * under the PlayerPrefs key "UserData". LoadUserData must run before GetData is read, and
 * GameManager.Awake calls it; new data starts its first mission, so missionIndex moves from -1 to
 * 0. SetUserData writes the current state back.
 */
using System;
using UnityEngine;

public static class DataManager
{
    [Serializable]
    public class UserData
    {
        public CommonInfo commonInfo = new CommonInfo();
        public AchievementInfo achievementInfo = new AchievementInfo();
        public TutorialManager2.Step tutorialStep = new TutorialManager2.Step();
    }

    public static UserData GetData { get; private set; }

    // from PlayerPrefs, or new data with a first mission set
    public static void LoadUserData()
    {
        if (PlayerPrefs.HasKey("UserData"))
        {
            GetData = JsonUtility.FromJson<UserData>(PlayerPrefs.GetString("UserData"));
        }
        else
        {
            GetData = new UserData();
            GetData.commonInfo.SettingNewMission(false);
        }
    }

    public static void SetUserData()
    {
        PlayerPrefs.SetString("UserData", JsonUtility.ToJson(GetData));
    }
}
