/*
 * Gathers event delivery, screen scaling, label text, the player's level caption, the clock and
 * PlayerPrefs reads.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class NJUtil
{
    // delivers to every UIMaster registered for the type; each reads the values from the first
    public static void SendGameEvent(GameEventType type, GameObject target = null, params object[] values)
    {
        List<UIMaster> list;
        // An event type that no receiver has registered for is dropped.
        if (!UIMaster.listeners.TryGetValue(type, out list))
            return;
        // Iterates over a copy so a handler that registers or unregisters receivers does not break
        // this loop; each receiver gets its own GameEvent, so each reads from the first value.
        foreach (UIMaster master in list.ToArray())
            master.HandleGameEvent(new GameEvent(type, values));
    }

    public static void Resize4vs3(Transform transform)
    {
        float ratio = (float)Screen.width / (float)Screen.height;
        // Scales down only screens narrower than 16:9 beyond a small margin: 4:3 gives 1.333 /
        // 1.778 = 0.75, and 16:9 keeps its scale.
        if (ratio < 16f / 9f - 0.01f)
        {
            float scale = ratio / (16f / 9f);
            transform.localScale = new Vector3(scale, scale, 1f);
        }
    }

    public static void SetText(ref UILabel label, string text)
    {
        label.text = text;
    }

    public static string GetLevel()
    {
        int index = DataManager.GetData.commonInfo.CurPositionIndex;
        // Looks up the current position's name in the caption table; a name without a caption
        // shows as it is.
        return TableManager.Instance.GetCaption(TableManager.Instance.position_table.position[index].name);
    }

    public static DateTime GetTime()
    {
        return DateTime.Now;
    }

    public static bool PlayerPrefs_HasKey(PlayerPrefsKey key)
    {
        return PlayerPrefs.HasKey(key.ToString());
    }

    public static int PlayerPrefs_Get(PlayerPrefsKey key, int defaultValue)
    {
        return PlayerPrefs.GetInt(key.ToString(), defaultValue);
    }
}
