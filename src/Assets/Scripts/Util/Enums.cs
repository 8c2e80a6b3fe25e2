/// <summary>
/// PrefabName values are both the resource names UIController loads under "Prefabs/" and the child
/// names Program matches as popups; GameManager reads a UnityAdsType from View_UnityAd;
/// PlayerPrefsKey names become PlayerPrefs keys through ToString in NJUtil.
/// </summary>
public enum PrefabName
{
    InGame_Result,
    InGame_Popup_ImportCall,
    Lobby_Popup_Option,
    Lobby_Popup_Language,
    Lobby_Popup_Shop,
    Lobby_Popup_AD_Reward,
    Lobby_Popup_Add_Poop,
    Lobby_Popup_Mission,
    Lobby_Popup_Promoted,
    Lobby_Popup_Rate,
    Lobby_Popup_One_Button,
    StageMap,
}

public enum UnityAdsType
{
    INCOME5,
    DOUBLE_REWARD,
    DOUBLE_FOOD,
    ADDPOOP,
    DoubleFill,
    AddFill,
    FreeFill,
    DroneAddFill,
    Deadly,
    Costume,
    HalfCake,
}

public enum ADRewardType
{
    NONE,
    DoubleFood,
    DoubleFill,
    AddFill,
    DroneAddFill,
    FreeFill,
    Deadly,
    Costume,
    HalfCake,
}

public enum InteriorType
{
    NONE,
    Background,
}

public enum AchievementType
{
    MADPOOPER,
    HAPPYPOINT,
    CEO,
}

public enum PlayerPrefsKey
{
    AppRate,
}

public enum PopupType1
{
}
