/*
 * Runs a one-button popup that only dismisses itself. Its OK button and close button both send a
 * Close_UI event with this popup's prefab name.
 */
using Neon;
using UnityEngine;

public class Lobby_Popup_One_Button : UIMaster
{
    public UILabel Label_Description;
    public UILabel Label_Button;

    public GameObject Button_Close;

    PopupType1 popupType;

    public override void Awake()
    {
        base.Awake();
        NJUtil.Resize4vs3(transform);
    }

    public void OnEnable()
    {
    }

    public void OnDisable()
    {
    }
    public override void OnDestroy()
    {
        base.OnDestroy();

    }

    public override void HandleGameEvent(GameEvent ge)
    {
    }

    #region setUI
    void SetUI()
    {
    }
    #endregion

    #region button_event
    /// <summary>
    /// OK sends the same event as Close, so both buttons have the same effect.
    /// </summary>
    public void OnClickButton_OK()
    {
        NJUtil.SendGameEvent(GameEventType.Close_UI, null, PrefabName.Lobby_Popup_One_Button);
    }
    public void OnClickButton_Close()
    {
        NJUtil.SendGameEvent(GameEventType.Close_UI, null, PrefabName.Lobby_Popup_One_Button);
    }
    #endregion
}
