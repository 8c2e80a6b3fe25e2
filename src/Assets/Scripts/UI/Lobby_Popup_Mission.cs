/*
 * Shows the current mission from DataManager's common info: its description, progress bar, reward
 * item sprite or gold, an ad-paid skip and an OK button that claims the reward. SetUI rebuilds the
 * view each time the popup is enabled and again after a successful skip. OK acts only when
 * CheckMission reports the mission is done. It then claims the reward, closes the popup and, half
 * a second later, sets up a new mission. The close button and Escape are both unavailable while
 * the tutorial is in use and the mission is complete.
 */
using Neon;
using System.Collections.Generic;
using UnityEngine;

public class Lobby_Popup_Mission : UIMaster
{
    public UIProgressBar progressObject;
    public UILabel Label_Num;
    public UILabel Label_Description;

    public UILabel Label_Skip;
    public UILabel Label_OK;

    public UILabel Label_Gold;

    public GameObject GoldObject;

    public GameObject Button_Skip;
    public GameObject Button_Close;
    public UISprite buttonSkipBack;

    /// <summary>
    /// Indexed by InteriorType as an integer. Slot i is shown only when the reward item's type cast
    /// to int equals i.
    /// </summary>
    public List<UISprite> RewardList = new List<UISprite>();

    public override void Awake()
    {
        base.Awake();
        NJUtil.Resize4vs3(transform);
    }

    public void OnEnable()
    {
        SetUI();
    }

    public void OnDisable()
    {
    }

    void Update()
    {
        // Escape mirrors the close button, so hiding the button also disables Escape.
        if (Input.GetKeyDown(KeyCode.Escape) && Button_Close.activeSelf)
        {
            OnClickButton_Close();
        }
    }


    public override void OnDestroy()
    {
        base.OnDestroy();

    }

    #region setUI
    void SetUI()
    {
        this.Label_Skip.text = TableManager.Instance.GetCaption("cp_skip");

        GoldObject.SetActive(false);
        // Every slot is hidden first and at most one is reactivated. If there is no reward item,
        // all slots stay hidden.
        for (int i = 0; i < RewardList.Count; ++i)
        {
            RewardList[i].gameObject.SetActive(false);
            if (DataManager.GetData.commonInfo.missionRewardItem != null)
            {
                if ((int)DataManager.GetData.commonInfo.missionRewardItem.type == i)
                {
                    RewardList[i].gameObject.SetActive(true);
                    RewardList[i].spriteName = DataManager.GetData.commonInfo.GetInteriorImageName(DataManager.GetData.commonInfo.missionRewardItem);
                }
            }
        }
        // Checked separately from the item, so a gold reward and an item reward can be shown
        // together.
        if (DataManager.GetData.commonInfo.missionRewardGold != null)
        {
            GoldObject.SetActive(true);
            Label_Gold.text = ConvertTool.Instance.ConvertGold(DataManager.GetData.commonInfo.missionRewardGold.money);
        }

        this.Label_OK.text = TableManager.Instance.GetCaption("mission_btn");
        // With no tmpMission, the description, progress and skip state keep their previous values;
        // only the close-button rule below runs.
        if (DataManager.GetData.commonInfo.tmpMission != null)
        {
            var tempMission = DataManager.GetData.commonInfo.tmpMission;
            if (tempMission.type == TableContext_Mission.Mission_Node.MissionType.combo)
            {
                // Most mission types format DestTargetValue into their caption. Gameplay and
                // watchads use clearMissionValue instead.
                Label_Description.text = string.Format(TableManager.Instance.GetCaption("mission_combo"), DataManager.GetData.commonInfo.DestTargetValue);
            }
            else if (tempMission.type == TableContext_Mission.Mission_Node.MissionType.score)
            {
                Label_Description.text = string.Format(TableManager.Instance.GetCaption("mission_score"), DataManager.GetData.commonInfo.DestTargetValue);
            }
            else if (tempMission.type == TableContext_Mission.Mission_Node.MissionType.highscore)
            {
                Label_Description.text = string.Format(TableManager.Instance.GetCaption("mission_highscore"), DataManager.GetData.commonInfo.DestTargetValue);
            }
            else if (tempMission.type == TableContext_Mission.Mission_Node.MissionType.deliver)
            {
                Label_Description.text = string.Format(TableManager.Instance.GetCaption("mission_deliver"), DataManager.GetData.commonInfo.DestTargetValue);
            }
            else if (tempMission.type == TableContext_Mission.Mission_Node.MissionType.city)
            {
                // For city missions, DestTargetValue is a city index looked up in the city table.
                // If no city matches, a fixed error text is shown instead.
                var cityNode = TableManager.Instance.city_table.city.Find(item => item.city_index == DataManager.GetData.commonInfo.DestTargetValue);
                if (cityNode != null)
                {
                    var cityName = TableManager.Instance.GetCaption(cityNode.city_name);
                    Label_Description.text = string.Format(TableManager.Instance.GetCaption("mission_city"), cityName);
                }
                else
                {
                    Label_Description.text = string.Format(TableManager.Instance.GetCaption("mission_city"), "CITY_NAME_ERROR");
                }
            }
            else if (tempMission.type == TableContext_Mission.Mission_Node.MissionType.pill)
            {
                Label_Description.text = string.Format(TableManager.Instance.GetCaption("mission_pill"), DataManager.GetData.commonInfo.DestTargetValue);
            }

            else if (tempMission.type == TableContext_Mission.Mission_Node.MissionType.getmoney)
            {
                Label_Description.text = string.Format(TableManager.Instance.GetCaption("mission_getmoney"), ConvertTool.Instance.ConvertGold(DataManager.GetData.commonInfo.DestTargetValue));
            }
            else if (tempMission.type == TableContext_Mission.Mission_Node.MissionType.gameplay)
            {
                Label_Description.text = string.Format(TableManager.Instance.GetCaption("mission_gameplay"), DataManager.GetData.commonInfo.clearMissionValue);
            }
            else if (tempMission.type == TableContext_Mission.Mission_Node.MissionType.watchads)
            {
                Label_Description.text = string.Format(TableManager.Instance.GetCaption("mission_watchads"), DataManager.GetData.commonInfo.clearMissionValue);
            }



            // Shows current and goal values, for example "3/10". For getmoney, only the goal is
            // passed through ConvertGold.
            Label_Num.text = string.Format("{0}/{1}", DataManager.GetData.commonInfo.curMissionValue, DataManager.GetData.commonInfo.clearMissionValue);
            if (tempMission.type == TableContext_Mission.Mission_Node.MissionType.getmoney)
            {
                Label_Num.text = string.Format("{0}/{1}", DataManager.GetData.commonInfo.curMissionValue,
                    ConvertTool.Instance.ConvertGold(DataManager.GetData.commonInfo.clearMissionValue));
            }

            // Float division, so for example 3 out of 10 gives 0.3. A goal of 0 yields Infinity or
            // NaN rather than throwing.
            var percent = (float)DataManager.GetData.commonInfo.curMissionValue / (float)DataManager.GetData.commonInfo.clearMissionValue;
            progressObject.value = 0;
            progressObject.Set(percent);

            var tempResult = DataManager.GetData.commonInfo.missionRewardItem;
            // Skip is enabled whenever the mission has non-zero difficulty and a real item reward.
            // Otherwise it is enabled only if a gold reward exists.
            if (tempMission.difficulty == 0 || tempResult == null || tempResult.type == InteriorType.NONE)
            {
                if (DataManager.GetData.commonInfo.missionRewardGold != null)
                {
                    ButtonSkipEnableSet(true);
                }
                else
                {
                    ButtonSkipEnableSet(false);
                }
            }
            else
            {
                ButtonSkipEnableSet(true);
            }
            ADManager2.Instance.PreFetchVideo();

        }

        if (TutorialManager2.Use() && DataManager.GetData.commonInfo.CheckMission())
        {
            Button_Close.SetActive(false);
        }
        else
        {
            Button_Close.SetActive(true);
        }
    }
    void ButtonSkipEnableSet(bool OnOff)
    {
        // Only the green channel changes: 255 when enabled gives white, and 90 when disabled gives
        // a magenta tint.
        var SetPercent = 0;
        Button_Skip.GetComponent<UIButton>().enabled = OnOff;
        Button_Skip.GetComponent<UIButtonScale>().enabled = OnOff;
        if (!OnOff)
        {
            SetPercent = 90;
        }
        else
        {
            SetPercent = 255;
        }
        buttonSkipBack.color = new Color32(255, (byte)SetPercent, 255, 255);
    }
    #endregion

    #region button_event
    public void OnClickButton_Skip()
    {
        NJUtil.SendGameEvent(GameEventType.PlaySound, null, "btn_ok");
        // Disabled until the video callback, which re-enables it on both success and failure.
        Button_Skip.GetComponent<UIButton>().enabled = false;
        ADManager2.Instance.ViewVideo(isSuccess =>
        {
            if (isSuccess)
            {
                bool isItem = false;
                Button_Skip.GetComponent<UIButton>().enabled = true;
                var mission = DataManager.GetData.commonInfo.tmpMission;
                var result = DataManager.GetData.commonInfo.missionRewardItem;
                if (result != null)
                {
                    // isItem is true when difficulty is 0 or the reward is a Background. It stays
                    // false when there is no reward item, and it is passed to SettingNewMission.
                    isItem = (mission.difficulty == 0 ||
                        result.type == InteriorType.Background);
                }
                DataManager.GetData.commonInfo.SettingNewMission(isItem);
                // Redraws the popup for the mission that SettingNewMission just created.
                SetUI();
            }
            else
            {
                Button_Skip.GetComponent<UIButton>().enabled = true;
            }
        });
    }

    public void OnClickButton_OK()
    {
        // Nothing happens if the mission is not yet complete.
        if (DataManager.GetData.commonInfo.CheckMission())
        {
            TutorialManager2.UseCheckRelease();
            // Read from missionRewardItem before TakeMissionReward runs.
            InteriorManager.newInterior = DataManager.GetData.commonInfo.missionRewardItem;
            DataManager.GetData.commonInfo.TakeMissionReward();
            DataManager.GetData.commonInfo.CountMissionNum();
            // Hosted on BackProcess's object rather than this popup, which is closed on the next
            // line. The sound and the new mission follow 0.5 seconds later.
            MDelay.Begin(BackProcess.inst.gameObject, 0.5f, () =>
            {
                NJUtil.SendGameEvent(GameEventType.PlaySound, null, "j_up");
                DataManager.GetData.commonInfo.SettingNewMission(false);
                TutorialManager2.Instance.FOCUS_LOBBY();
            });
            OnClickButton_Close();
        }
    }

    public void OnClickButton_Close()
    {
        NJUtil.SendGameEvent(GameEventType.Close_UI, null, PrefabName.Lobby_Popup_Mission);
    }
    #endregion
}
