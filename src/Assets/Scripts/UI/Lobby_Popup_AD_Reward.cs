/*
 * Runs a rewarded-video popup whose reward is chosen by the ChangeAlarmPopup event. That event
 * sets AdType, and SetUI then stores the alarm city and its data and shows the matching reward
 * graphic. Watch plays a video through ADManager2. On success it applies the reward to
 * DataManager's common info and sends View_UnityAd, which HandleGameEvent receives and turns into
 * a close. A failed video closes directly. Close always sends Close_UI; for Costume, NONE, Deadly
 * and DoubleFill it also restores the current city index, resets the ad reward and leaves the
 * stage map.
 */
using Neon;
using System;
using UnityEngine;

public class Lobby_Popup_AD_Reward : UIMaster
{
    public UILabel Label_Title;
    public UILabel Label_Button_Name;
    public UILabel Label_Deadly;

    public GameObject Pillx2TimeObj;
    public GameObject Pillx2Object;
    public GameObject Pill30Object;
    public GameObject DeadlyObject;
    public GameObject CostumeObject;
    public GameObject CakeObject;

    public GameObject Sprite_Button;
    public GameObject Label_DoubleFillTime;

    public UILabel Label_CakeTime;
    public UILabel Label_PillNum;

    public UIButton buttonAd;

    /// <summary>
    /// Set only from the ChangeAlarmPopup event. It picks which reward SetUI shows, which branch
    /// Watch takes and whether Close restores city state.
    /// </summary>
    private ADRewardType AdType;
    /// <summary>
    /// Stored in SetUI from AlarmCity and TmpAlarmData. The reward therefore targets the city that
    /// was current when the popup was configured, even if common info changes while the video
    /// plays.
    /// </summary>
    private int SaveCityIndex;
    private TableContext_Alarm.Alarm_Node SaveCityData;

    public override void Awake()
    {
        base.Awake();
        NJUtil.Resize4vs3(transform);
    }

    private void OnEnable()
    {
        // Listening starts only when the popup is enabled. ChangeAlarmPopup is the event that
        // configures the popup, and View_UnityAd is the one that closes it after a reward.
        RegisterGameEvent(GameEventType.View_UnityAd);
        RegisterGameEvent(GameEventType.ChangeAlarmPopup);
        RegisterGameEvent(GameEventType.AD_Reward_End);
    }

    public override void OnDestroy()
    {
        UnregisterGameEvent();
        base.OnDestroy();
    }

    public void OnClickButton_Close()
    {
        // The popup itself is closed for every AdType. Only the types checked below also restore
        // the city and return from the stage.
        NJUtil.SendGameEvent(GameEventType.Close_UI, null, PrefabName.Lobby_Popup_AD_Reward);

        if (this.AdType == ADRewardType.Costume ||
            this.AdType == ADRewardType.NONE ||
            this.AdType == ADRewardType.Deadly ||
            this.AdType == ADRewardType.DoubleFill)
        {
            // Restores curcityIndex to the city stored in SetUI before the ad reward state is
            // reset.
            DataManager.GetData.commonInfo.curcityIndex = SaveCityIndex;
            DataManager.GetData.commonInfo.ResetAdReward();

            // These types also close StageMap and clear isStage, so closing sends the player back
            // out of the stage flow.
            NJUtil.SendGameEvent(GameEventType.Close_UI, null, PrefabName.StageMap);
            NJUtil.SendGameEvent(GameEventType.PlaySound, null, "btn_ok");
            GameManager.Instance.isStage = false;
        }

    }

    public void OnClickButton_Watch()
    {
        NJUtil.SendGameEvent(GameEventType.PlaySound, null, "btn_ok");
        // Disabled while the video runs so a second tap cannot start another one. Every callback
        // branch re-enables it before doing anything else.
        this.buttonAd.enabled = false;

        switch (AdType)
        {
            case ADRewardType.DoubleFood:
                ADManager2.Instance.ViewVideo(isSuccess =>
                {
                    if (isSuccess)
                    {
                        this.buttonAd.enabled = true;
                        FaceBookManager.Instance.Send_FaceBookLog("Double pills in stage");
                        // The doubled food is capped at 1000. For example, 400 becomes 800, while
                        // 600 becomes 1200 and is then clamped to 1000.
                        int cityFood = DataManager.GetData.commonInfo.GET_curCityFood() * 2;
                        if (cityFood > 1000)
                            cityFood = 1000;
                        // Writes straight into citiesFood for curcityIndex instead of going
                        // through UpdateCityFood as the other pill rewards do.
                        DataManager.GetData.commonInfo.citiesFood[DataManager.GetData.commonInfo.curcityIndex] = cityFood;
                        // HandleGameEvent receives this and closes the popup, so a successful
                        // watch ends the popup for every reward type.
                        NJUtil.SendGameEvent(GameEventType.View_UnityAd, null, UnityAdsType.DOUBLE_FOOD);
                    }
                    else
                    {
                        this.buttonAd.enabled = true;
                        // DoubleFood is not in Close's restore list, so a failed video here only
                        // closes this popup.
                        OnClickButton_Close();
                    }
                 });
                break;

            case ADRewardType.DoubleFill:
                ADManager2.Instance.ViewVideo(isSuccess =>
                {
                    if (isSuccess)
                    {
                        this.buttonAd.enabled = true;

                        FaceBookManager.Instance.Send_FaceBookLog("Double pills");

                        // The buff ends SaveCityData.value seconds from now. For example, a value
                        // of 1800 gives a buff that ends 30 minutes later.
                        DateTime EndTime = NJUtil.GetTime().AddSeconds(SaveCityData.value);
                        DataManager.GetData.commonInfo.Update_CityBuff(SaveCityIndex, EndTime);
                        NJUtil.SendGameEvent(GameEventType.View_UnityAd, null, UnityAdsType.DoubleFill);
                    }
                    else
                    {
                        this.buttonAd.enabled = true;
                        OnClickButton_Close();
                    }
                });
                break;
            case ADRewardType.DroneAddFill:
                ADManager2.Instance.ViewVideo(isSuccess =>
                {
                    if (isSuccess)
                    {
                        this.buttonAd.enabled = true;

                        // Adds 30 to the current city's food. AddFill does the same but also sets
                        // isAddPoop.
                        DataManager.GetData.commonInfo.UpdateCityFood(DataManager.GetData.commonInfo.GET_curCityFood() + 30);
                        FaceBookManager.Instance.Send_FaceBookLog("Add pills");
                        NJUtil.SendGameEvent(GameEventType.View_UnityAd, null, UnityAdsType.AddFill);
                        NJUtil.SendGameEvent(GameEventType.Update_Food);
                    }
                    else
                    {
                        this.buttonAd.enabled = true;
                        OnClickButton_Close();
                    }
                });
                break;

            case ADRewardType.AddFill:
                ADManager2.Instance.ViewVideo(isSuccess =>
                {
                    if (isSuccess)
                    {
                        this.buttonAd.enabled = true;
                        FaceBookManager.Instance.Send_FaceBookLog("Add pills");

                        DataManager.GetData.commonInfo.UpdateCityFood(DataManager.GetData.commonInfo.GET_curCityFood() + 30);
                        DataManager.GetData.commonInfo.isAddPoop = true;
                        NJUtil.SendGameEvent(GameEventType.View_UnityAd, null, UnityAdsType.AddFill);
                        NJUtil.SendGameEvent(GameEventType.Update_Food);
                    }
                    else
                    {
                        this.buttonAd.enabled = true;
                        OnClickButton_Close();
                    }
                });
                break;
            case ADRewardType.FreeFill:
                ADManager2.Instance.ViewVideo(isSuccess =>
                {
                    if (isSuccess)
                    {
                        this.buttonAd.enabled = true;

                        // Unlike AddFill, FreeFill credits the stored SaveCityIndex city rather
                        // than the current city.
                        DataManager.GetData.commonInfo.UpdateCityFood(SaveCityIndex, DataManager.GetData.commonInfo.GET_CityFood(SaveCityIndex) + 30);
                        FaceBookManager.Instance.Send_FaceBookLog("Pills free");

                        NJUtil.SendGameEvent(GameEventType.View_UnityAd, null, UnityAdsType.FreeFill);
                    }
                    else
                    {
                        this.buttonAd.enabled = true;
                        OnClickButton_Close();
                    }
                });
                break;


            case ADRewardType.Deadly:
                ADManager2.Instance.ViewVideo(isSuccess =>
                {
                    if (isSuccess)
                    {
                        this.buttonAd.enabled = true;

                        FaceBookManager.Instance.Send_FaceBookLog("Tap master");

                        // Deadly and Costume each set a value of 1 for the stored city instead of
                        // changing food.
                        DataManager.GetData.commonInfo.Update_CityDeadly(SaveCityIndex, 1);
                        NJUtil.SendGameEvent(GameEventType.View_UnityAd, null, UnityAdsType.Deadly);
                    }
                    else
                    {
                        this.buttonAd.enabled = true;
                        OnClickButton_Close();
                    }
                });
                break;

            case ADRewardType.Costume:
                ADManager2.Instance.ViewVideo(isSuccess =>
                {
                    if (isSuccess)
                    {
                        this.buttonAd.enabled = true;
                        FaceBookManager.Instance.Send_FaceBookLog("Costume in stage");
                        DataManager.GetData.commonInfo.Update_CityCostume(SaveCityIndex, 1);
                        NJUtil.SendGameEvent(GameEventType.View_UnityAd, null, UnityAdsType.Costume);
                    }
                    else
                    {
                        this.buttonAd.enabled = true;
                        OnClickButton_Close();
                    }
                });
                break;

            case ADRewardType.HalfCake:
                ADManager2.Instance.ViewVideo(isSuccess =>
                {
                    if (isSuccess)
                    {
                        this.buttonAd.enabled = true;
                        FaceBookManager.Instance.Send_FaceBookLog("Half price of cake");
                        // Extends HalfCakeTime by TmpDroneData.value, the same seconds value that
                        // SetUI displayed as mm:ss.
                        DataManager.GetData.commonInfo.HalfCakeTime += DataManager.GetData.commonInfo.TmpDroneData.value;
                        NJUtil.SendGameEvent(GameEventType.View_UnityAd, null, UnityAdsType.HalfCake);
                    }
                    else
                    {
                        this.buttonAd.enabled = true;
                        OnClickButton_Close();
                    }
                });
                break;

            default:
                // Any AdType without a branch plays no video and closes immediately.
                this.buttonAd.enabled = true;
                OnClickButton_Close();
                break;
        }
    }

    public override void HandleGameEvent(GameEvent ge)
    {
        switch (ge.event_type)
        {
            case GameEventType.AD_Reward_End:
                break;

            case GameEventType.View_UnityAd:
                // The flag is cleared on every View_UnityAd event, including ad types not in the
                // list below.
                UIController.isUnityAds = false;
                UnityAdsType AdCheck = ge.ReadEnum<UnityAdsType>();
                // Every UnityAdsType that Watch sends after a successful video is in this list, so
                // each reward ends in OnClickButton_Close.
                if (AdCheck == UnityAdsType.DoubleFill ||
                    AdCheck == UnityAdsType.AddFill ||
                    AdCheck == UnityAdsType.FreeFill ||
                    AdCheck == UnityAdsType.DroneAddFill||
                    AdCheck == UnityAdsType.Deadly ||
                    AdCheck == UnityAdsType.Costume ||
                    AdCheck == UnityAdsType.HalfCake||
                    AdCheck == UnityAdsType.DOUBLE_FOOD)
                {
                    OnClickButton_Close();
                }
                break;

            case GameEventType.ChangeAlarmPopup:
                // This must arrive before Watch is tapped, because SetUI is what stores
                // SaveCityIndex and SaveCityData for the reward.
                AdType = ge.ReadEnum<ADRewardType>();
                SetUI();
                break;
        }
    }

    private void SetEndUI()
    {
        // Hides the button sprite and centres the label with the OK caption, unlike SetUI, which
        // offsets the label by 24 to leave room for the sprite.
        Sprite_Button.SetActive(false);
        Label_Button_Name.transform.localPosition = new Vector3(0f, 0f, 0f);
        Label_Button_Name.text = TableManager.Instance.GetCaption("cp_ok");
    }
    private void SetUI()
    {
        Label_Title.text = "广告奖励";

        Label_Button_Name.text = TableManager.Instance.GetCaption("cp_watch");
        Sprite_Button.SetActive(true);
        Label_Button_Name.transform.localPosition = new Vector3(24f, 0f, 0f);
        Label_Button_Name.text = TableManager.Instance.GetCaption("cp_ok");

        // language
        Label_Deadly.text = TableManager.Instance.GetCaption("cp_insane_ingame");

        // All reward graphics are hidden first, so at most the one matching AdType is shown below.
        Pillx2TimeObj.SetActive(false);
        Pillx2Object.SetActive(false);
        Pill30Object.SetActive(false);
        DeadlyObject.SetActive(false);
        CostumeObject.SetActive(false);
        CakeObject.SetActive(false);

        // These stored values are what Watch and Close use later.
        SaveCityIndex = DataManager.GetData.commonInfo.AlarmCity;
        SaveCityData = DataManager.GetData.commonInfo.TmpAlarmData;

        if (AdType == ADRewardType.DoubleFill)
        {
            Pillx2TimeObj.SetActive(true);
            Label_DoubleFillTime.SetActive(true);

            // Buff_Exit is called for DoubleFill, NONE, Deadly and Costume, the same four types
            // that Close treats specially.
            ADBuff.Instance.Buff_Exit();
        }
        else if (AdType == ADRewardType.AddFill)
        {
            Pill30Object.SetActive(true);
        }
        else if (AdType == ADRewardType.DroneAddFill)
        {
            Pill30Object.SetActive(true);
        }
        else if (AdType == ADRewardType.NONE)
        {
            Pill30Object.SetActive(true);

            ADBuff.Instance.Buff_Exit();
        }
        else if (AdType == ADRewardType.Deadly)
        {
            DeadlyObject.SetActive(true);

            ADBuff.Instance.Buff_Exit();
        }
        else if (AdType == ADRewardType.Costume)
        {
            CostumeObject.SetActive(true);

            ADBuff.Instance.Buff_Exit();
        }
        else if (AdType == ADRewardType.HalfCake)
        {
            CakeObject.SetActive(true);

            var second = DataManager.GetData.commonInfo.TmpDroneData.value;
            // Seconds are shown as mm:ss. For example, 150 gives 150/60 = 2 and 150%60 = 30, which
            // displays as "02:30".
            Label_CakeTime.text = string.Format("{0:D2}:{1:D2}", second / 60, second % 60);
        }
        else if (AdType == ADRewardType.DoubleFood)
        {
            Pillx2Object.SetActive(true);
            // Shows the food amount before doubling; the Watch branch computes the doubled value.
            Label_PillNum.text = DataManager.GetData.commonInfo.GET_curCityFood().ToString();
            Label_DoubleFillTime.SetActive(false);
        }

        // Fetched ahead of time so a video is ready when Watch is tapped.
        ADManager2.Instance.PreFetchVideo();
    }
}
