/*
 * Runs the lobby options popup. Each time it is shown, and again whenever a ChangeLanguage game
 * event arrives, SetUI refills the localized captions and shows whichever of the sound on/off
 * sprites matches AudioManager's IsPlayingBGM flag. The buttons talk to the rest of the game
 * through NJUtil.SendGameEvent or through manager singletons. The language and no-ads buttons
 * close this popup before asking for the next one, so only one popup stays open. The sound button
 * flips the BGM flag and updates the sprites itself.
 */
using Neon;
using UnityEngine;

public class Lobby_Popup_Option : UIMaster
{
    public UISprite img_SoundOn;
    public UISprite img_SoundOff;

    public UILabel Label_NoAds;

    public UILabel Label_Language;

    public override void Awake()
    {
        base.Awake();
        NJUtil.Resize4vs3(transform);
        // Subscribing here lets HandleGameEvent redraw the captions in the newly chosen language
        // while the popup is still open.
        RegisterGameEvent(GameEventType.ChangeLanguage);
    }

    public void OnEnable()
    {
        SetUI();
    }

    public void OnDisable()
    {
        UnregisterGameEvent();
    }

    void Update()
    {
        // The Escape key sends the same Close_UI event as the close button.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            NJUtil.SendGameEvent(GameEventType.Close_UI, null, PrefabName.Lobby_Popup_Option);
        }
    }

    public override void OnDestroy()
    {
        base.OnDestroy();

    }

    public override void HandleGameEvent(GameEvent ge)
    {
        switch (ge.event_type)
        {
            case GameEventType.ChangeLanguage:
                SetUI();
                break;
        }
    }

    #region setUI
    void SetUI()
    {
        // Sets UIController's static isOption flag each time the popup is shown or redrawn.
        UIController.isOption = true;

        NJUtil.SetText(ref this.Label_Language, TableManager.Instance.GetCaption("cp_language_select"));
        NJUtil.SetText(ref this.Label_NoAds, TableManager.Instance.GetCaption("cp_noads"));

        // True shows the "on" sprite and hides the "off" one; false does the reverse, so exactly
        // one of the two is visible.
        var currSoundState = AudioManager.Instance.IsPlayingBGM;
        if (currSoundState)
        {
            img_SoundOff.gameObject.SetActive(false);
            img_SoundOn.gameObject.SetActive(true);
        }
        else
        {
            img_SoundOff.gameObject.SetActive(true);
            img_SoundOn.gameObject.SetActive(false);
        }
    }
    #endregion

    #region button_event
    public void OnClickButton_Achievement()
    {
        NJUtil.SendGameEvent(GameEventType.PlaySound, null, "btn_ok");
        GameServiceManager.Instance.ShowAchievementUI(() =>
        {
        });
    }

    public void OnClickButton_Leaderboard()
    {
        NJUtil.SendGameEvent(GameEventType.PlaySound, null, "btn_ok");
        GameServiceManager.Instance.ShowLeaderBoardUI(() =>
        {
        });
    }

    public void OnClickButton_Languege()
    {
        NJUtil.SendGameEvent(GameEventType.PlaySound, null, "btn_ok");
        // This popup is closed first, and then the language popup is requested.
        NJUtil.SendGameEvent(GameEventType.Close_UI, null, PrefabName.Lobby_Popup_Option);
        NJUtil.SendGameEvent(GameEventType.View_UI, null, PrefabName.Lobby_Popup_Language);
    }
    public void OnClickButton_NoAds()
    {
        NJUtil.SendGameEvent(GameEventType.PlaySound, null, "btn_ok");
        NJUtil.SendGameEvent(GameEventType.Close_UI, null, PrefabName.Lobby_Popup_Option);
        NJUtil.SendGameEvent(GameEventType.View_UI, null, PrefabName.Lobby_Popup_Shop);
    }

    public void OnClickButton_Sound()
    {
        var currSoundState = AudioManager.Instance.IsPlayingBGM;
        // The flag is flipped before it is read back, so the branch below reflects the new state.
        // For example, if BGM was playing, it becomes false and the "off" sprite is shown.
        AudioManager.Instance.IsPlayingBGM = !currSoundState;
        if (AudioManager.Instance.IsPlayingBGM)
        {
            img_SoundOff.gameObject.SetActive(false);
            img_SoundOn.gameObject.SetActive(true);
            // The click sound is sent only when the toggle turns BGM on.
            NJUtil.SendGameEvent(GameEventType.PlaySound, null, "btn_ok");
        }
        else
        {
            img_SoundOff.gameObject.SetActive(true);
            img_SoundOn.gameObject.SetActive(false);
        }
    }
    public void OnClickButton_ETC()
    {
        NJUtil.SendGameEvent(GameEventType.PlaySound, null, "btn_ok");
        FaceBookManager.Instance.facebookLogin();
    }
    public void OnClickButton_Close()
    {
        NJUtil.SendGameEvent(GameEventType.Close_UI, null, PrefabName.Lobby_Popup_Option);
    }

    public void OnClickButton_Debug()
    {
        // Turns on the baseObject of TestLocationService's static instance.
        TestLocationService.inst.baseObject.SetActive(true);
    }
    #endregion
}
