/*
 * Runs a popup that offers extra poop in return for watching a video ad. When shown, it displays
 * the reward amount and asks ADManager2 to prefetch a video. A successful view sends a
 * View_UnityAd event of type ADDPOOP and then closes the popup.
 */
using Neon;
using UnityEngine;

public class Lobby_Popup_Add_Poop : UIMaster
{
    public UILabel label_poop;
    public UIButton buttonGet;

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
        UnregisterGameEvent();
    }
    public override void OnDestroy()
    {
        base.OnDestroy();
    }

    public override void HandleGameEvent(GameEvent ge)
    {
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            OnClickButton_Close();
        }
    }

    void SetUI()
    {
        // The reward is 30 times the current city table's numtoton. For example, a numtoton of 2
        // gives 60, which is formatted by ConvertWeight.
        double result = 30 * DataManager.GetData.commonInfo.GetCurrCityTable().numtoton;
        label_poop.text = "+ "+ ConvertTool.Instance.ConvertWeight(result);
        ADManager2.Instance.PreFetchVideo();
    }

    public void OnClickButton_Close()
    {
        NJUtil.SendGameEvent(GameEventType.Close_UI, null, PrefabName.Lobby_Popup_Add_Poop);
    }
    public void OnClickButton_AD()
    {
        NJUtil.SendGameEvent(GameEventType.PlaySound, null, "btn_ok");
        // The button stays disabled until the ad callback returns, and both branches turn it back
        // on, so extra clicks cannot start a second video meanwhile.
        buttonGet.enabled = false;
        ADManager2.Instance.ViewVideo((isSuccess) =>
        {
            if (isSuccess)
            {
                buttonGet.enabled = true;
                // The reward event is sent before the popup closes.
                NJUtil.SendGameEvent(GameEventType.View_UnityAd, null, UnityAdsType.ADDPOOP);
                OnClickButton_Close();
            }
            else
            {
                buttonGet.enabled = true;
            }

        });
    }
}
