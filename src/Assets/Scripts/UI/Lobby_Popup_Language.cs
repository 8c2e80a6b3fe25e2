/*
 * Runs the language selection popup. Showing it sets UIController's static isLanguage flag, and
 * both the Escape key and the close button send a Close_UI event carrying this popup's prefab
 * name.
 */
using Neon;
using UnityEngine;

public class Lobby_Popup_Language : UIMaster
{
    public override void Awake()
    {
        base.Awake();
        NJUtil.Resize4vs3(transform);
    }

    public void OnEnable()
    {
        SetUI();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            NJUtil.SendGameEvent(GameEventType.Close_UI, null, PrefabName.Lobby_Popup_Language);
        }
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

    #region setUI
    void SetUI()
    {
        // This is set again every time the popup is enabled.
        UIController.isLanguage = true;
    }
    #endregion



    #region button_event
    public void OnClickButton_Close()
    {
        NJUtil.SendGameEvent(GameEventType.Close_UI, null, PrefabName.Lobby_Popup_Language);
    }
    #endregion
}
