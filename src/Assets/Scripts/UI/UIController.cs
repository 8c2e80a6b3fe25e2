/*
 * Keeps one live instance per PrefabName in a dictionary. View_UI instantiates the prefab at
 * "Prefabs/" plus the name under this root only when none is open, so repeated opens are ignored;
 * Close_UI destroys and forgets it, and a close for a popup that is not open does nothing. Both
 * events must carry the PrefabName as their first value.
 */
using System.Collections.Generic;
using UnityEngine;

// The UI root: opens each popup once on View_UI and closes it on Close_UI.
public class UIController : UIMaster
{
    public static bool isResultBox = false;
    public static bool isLanguage = false;
    public static bool isOption = false;
    public static bool isUnityAds = false;

    private Dictionary<PrefabName, GameObject> popups = new Dictionary<PrefabName, GameObject>();

    public override void Awake()
    {
        base.Awake();
        RegisterGameEvent(GameEventType.View_UI);
        RegisterGameEvent(GameEventType.Close_UI);
    }

    public override void HandleGameEvent(GameEvent ge)
    {
        PrefabName name = ge.ReadEnum<PrefabName>();
        GameObject popup;
        switch (ge.event_type)
        {
            case GameEventType.View_UI:
                if (!popups.ContainsKey(name))
                    popups[name] = Instantiate(Resources.Load("Prefabs/" + name) as GameObject, transform);
                break;
            case GameEventType.Close_UI:
                if (popups.TryGetValue(name, out popup))
                {
                    popups.Remove(name);
                    Destroy(popup);
                }
                break;
        }
        // Recomputed after every View_UI and Close_UI, so it is true exactly while the ImportCall
        // popup is open.
        isResultBox = popups.ContainsKey(PrefabName.InGame_Popup_ImportCall);
    }
}
