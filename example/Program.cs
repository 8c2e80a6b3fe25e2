// The host's part: it creates the GameManager object as loading the scene would, then plays the editor and
// the player: one command a line from standard input (see the README).
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

static class Program
{
    static void Main()
    {
        // AddComponent runs GameManager.Awake at once, which loads the saved data and creates the
        // UI root, audio manager and other standing objects that every command below reads.
        new GameObject("GameManager").AddComponent<GameManager>();
        string line;
        // ReadLine returns null at the end of input, which ends the loop and the program.
        while ((line = Console.ReadLine()) != null)
        {
            // RemoveEmptyEntries makes runs of spaces harmless and turns a blank line into zero
            // words, which the length check then skips.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            try
            {
                if (words.Length > 0)
                    Run(words);
            }
            catch (Exception e)
            {
                // Any failure inside a command, such as a missing word, an unknown enum name or a
                // bad number, is printed, and the loop goes on to the next line.
                Console.WriteLine("error: " + e.Message);
            }
        }
    }

    static void Run(string[] words)
    {
        // Read once per command; it is the object GameManager.Awake loaded, so the round and alarm
        // commands write straight into the saved state.
        CommonInfo info = DataManager.GetData.commonInfo;
        switch (words[0])
        {
            case "open":
                // UIController handles View_UI by reading the PrefabName as its first value and
                // opening that popup if it is not already open.
                NJUtil.SendGameEvent(GameEventType.View_UI, null, Enum.Parse<PrefabName>(words[1]));
                break;
            case "send":
                // Every word after the event type goes through Value, so "send PlaySound Click"
                // passes the string "Click", which AudioManager reads as the clip name.
                NJUtil.SendGameEvent(Enum.Parse<GameEventType>(words[1]), null, words.Skip(2).Select(Value).ToArray());
                break;
            case "click":
                Click(words[1]);
                break;
            case "key":
                // The true argument ignores case, so "space" and "Space" both name KeyCode.Space.
                Input.PressKey(Enum.Parse<KeyCode>(words[1], true));
                Time.Run(0f);
                break;
            case "tap":
                // Integer division: on a 1080x1920 screen the tap lands at (540, 960).
                Input.Tap(new Vector3(Screen.width / 2, Screen.height / 2, 0f));
                Time.Run(0f);
                break;
            case "wait":
                // Invariant culture makes "0.5" parse with a dot whatever the machine's locale.
                Time.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            case "show":
                Show();
                break;
            case "round":   // what the stage sets when a round ends
                // Example: "round 120 35 7 win" sets lastScore 120, raises highScore to 120 if it
                // was lower, sets lastCoin 35, and sets the current city's food to 7 rather than
                // adding 7.
                info.lastScore = int.Parse(words[1]);
                info.highScore = Math.Max(info.highScore, info.lastScore);
                info.lastCoin = int.Parse(words[2]);
                info.UpdateCityFood(int.Parse(words[3]));
                // Victory needs a fifth word that is exactly "win"; a missing or different fifth
                // word counts as a loss, and the player goes back to Idle.
                info.isVictory = words.Length > 4 && words[4] == "win";
                EventSingleton<Player>.Instance.m_currentState = info.isVictory ? Player.PlayerState.Clear : Player.PlayerState.Idle;
                break;
            case "alarm":   // what the lobby's alarms set
                info.AlarmCity = int.Parse(words[1]);
                // One node is built and assigned to both fields, so the alarm and drone offers
                // share the same object until ResetAdReward clears them.
                info.TmpAlarmData = new TableContext_Alarm.Alarm_Node { value = int.Parse(words[2]) };
                info.TmpDroneData = info.TmpAlarmData;
                break;
            default:
                Console.WriteLine("unknown command: " + words[0]);
                break;
        }
    }

    // Type.Value, a number, true/false, or a word
    static object Value(string word)
    {
        int number;
        bool flag;
        // Example: "PrefabName.StageMap" splits at the last dot, finds PrefabName in the game's
        // assembly and returns that enum value; "1.5" finds no type named "1", fails the int and
        // bool parses and comes back as the string "1.5".
        int dot = word.LastIndexOf('.');
        if (dot > 0 && typeof(GameManager).Assembly.GetType(word.Substring(0, dot)) is Type type && type.IsEnum)
            return Enum.Parse(type, word.Substring(dot + 1));
        if (int.TryParse(word, out number))
            return number;
        // "true" becomes a bool and anything else stays a string.
        return bool.TryParse(word, out flag) ? flag : word;
    }

    static UIMaster[] Popups()
    {
        PrefabName name;
        // Only children whose names parse as a PrefabName count as popups; GetComponent gives null
        // for one without a UIMaster, which Click skips.
        return UnityEngine.Object.FindObjectOfType<UIController>().transform.children
            .Where(popup => Enum.TryParse(popup.name, out name))
            .Select(popup => popup.GetComponent<UIMaster>()).ToArray();
    }

    // as NGUI's button does: the newest open popup that has the method gets the click
    static void Click(string method)
    {
        // Walks the children from last to first and invokes the first public method of that name
        // it finds; Invoke with no arguments throws for a method that takes parameters, and Main
        // reports the error.
        foreach (UIMaster popup in Popups().Reverse())
        {
            MethodInfo handler = popup == null ? null : popup.GetType().GetMethod(method);
            if (handler != null)
            {
                handler.Invoke(popup, null);
                return;
            }
        }
        Console.WriteLine("no open popup has " + method);
    }

    // the open popups' widgets that are showing, then the standing state
    static void Show()
    {
        foreach (Transform popup in UnityEngine.Object.FindObjectOfType<UIController>().transform.children)
        {
            PrefabName name;
            // Children whose names are not PrefabNames are skipped; a popup without a UIMaster
            // still gets its header line.
            if (!Enum.TryParse(popup.name, out name))
                continue;
            Console.WriteLine("[" + popup.name + "]");
            UIMaster script = popup.GetComponent<UIMaster>();
            if (script == null)
                continue;
            // Only public instance fields are listed, in the order reflection returns them.
            foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                object value = field.GetValue(script);
                // A field holding a list prints each element under the field's name; a single
                // value, null included, is wrapped in a one-element array, and ShowWidget drops
                // the null.
                foreach (object widget in value as IList ?? new[] { value })
                    ShowWidget(field.Name, widget);
            }
        }
        CommonInfo info = DataManager.GetData.commonInfo;
        // Music reads on while the background source plays, and the debug panel reads on while
        // TestLocationService's panel object is active.
        Console.WriteLine("gold {0}, happy points {1}, city {2} pills {3}, music {4}, debug panel {5}",
            info.coin, info.curHappyPoint, info.curcityIndex, info.GET_curCityFood(),
            AudioManager.Instance.IsPlayingBGM ? "on" : "off", TestLocationService.inst.baseObject.activeSelf ? "on" : "off");
    }

    static void ShowWidget(string name, object widget)
    {
        // Only GameObjects and Components have a GameObject to check; anything else, and any
        // widget inactive in the hierarchy, prints nothing.
        GameObject go = widget as GameObject ?? (widget as Component)?.gameObject;
        if (go == null || !go.activeInHierarchy)
            return;
        string text;
        // The NGUI widgets are Behaviours too, so they must be tested before the Behaviour case or
        // they would print only enabled or disabled; a bar at 0.5 prints as 0.50.
        if (widget is UILabel)
            text = ((UILabel)widget).text;
        else if (widget is UISprite)
            text = ((UISprite)widget).spriteName + " " + ((UISprite)widget).color;
        else if (widget is UIProgressBar)
            text = ((UIProgressBar)widget).value.ToString("0.00", CultureInfo.InvariantCulture);
        else if (widget is UITexture)
            text = ((UITexture)widget).mainTexture == null ? "no texture" : ((UITexture)widget).mainTexture.width + "x" + ((UITexture)widget).mainTexture.height;
        else if (widget is UIAnchor)
            return;
        else if (widget is Animator)
            text = (((Animator)widget).enabled ? "" : "(stopped) ") + string.Join(", ", ((Animator)widget).states.Select(s => s.Key + ":" + s.Value));
        else if (widget is Behaviour)
            text = ((Behaviour)widget).enabled ? "enabled" : "disabled";
        else
            text = "shown";
        Console.WriteLine("  {0}: {1}", name, text);
    }
}
