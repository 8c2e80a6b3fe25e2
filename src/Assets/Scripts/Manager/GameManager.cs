/*
 * Awake records the instance, listens for View_UnityAd and loads the saved data, then creates the
 * camera, UI root, BackProcess, TestLocationService and AudioManager. The handler reads a
 * UnityAdsType first; only ADDPOOP acts, adding 30 to the current city's food, so 12 becomes 42.
 */
using UnityEngine;

// The scene's root object: it loads the user's data and creates the lobby's standing objects.
public class GameManager : UIMaster
{
    public static GameManager Instance = null;
    public bool isStage = false;

    public override void Awake()
    {
        Instance = this;
        base.Awake();
        RegisterGameEvent(GameEventType.View_UnityAd);
        DataManager.LoadUserData();

        new GameObject("Main Camera").AddComponent<Camera>();
        new GameObject("UI Root").AddComponent<UIController>();
        new GameObject("BackProcess").AddComponent<BackProcess>();
        new GameObject("TestLocationService").AddComponent<TestLocationService>();
        new GameObject("AudioManager").AddComponent<AudioManager>();
    }

    public override void HandleGameEvent(GameEvent ge)
    {
        if (ge.ReadEnum<UnityAdsType>() == UnityAdsType.ADDPOOP)
        {
            DataManager.GetData.commonInfo.UpdateCityFood(DataManager.GetData.commonInfo.GET_curCityFood() + 30);
        }
    }
}
