/// <summary>
/// Names the events passed through NJUtil.SendGameEvent, and GameEvent wraps one delivery's values.
/// Each Read method casts the next value and advances a shared index, so a receiver must read in
/// the order and with the types the sender used, or the cast or the index throws.
/// </summary>
public enum GameEventType
{
    SetResultGray,
    Update_Coin,
    View_UnityAd,
    InGame_Result,
    Gold_Effect,
    Gold_Effect_End,
    Close_UI,
    View_UI,
    PlaySound,
    ChangeLanguage,
    ChangeAlarmPopup,
    AD_Reward_End,
    Update_Food,
}

// One event as a receiver reads it: the values sent, in order.
public class GameEvent
{
    public GameEventType event_type;
    private object[] values;
    private int index = 0;

    public GameEvent(GameEventType type, object[] values)
    {
        this.event_type = type;
        this.values = values;
    }

    public bool ReadBool() { return (bool)values[index++]; }
    public int ReadInt() { return (int)values[index++]; }
    public string ReadString() { return (string)values[index++]; }
    public T ReadEnum<T>() { return (T)values[index++]; }
}
