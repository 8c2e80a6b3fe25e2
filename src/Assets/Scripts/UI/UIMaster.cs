/*
 * Base for event receivers: one static map, shared by every instance, lists the receivers for each
 * event type. RegisterGameEvent adds the object, and OnDestroy removes it from every list.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIMaster : MonoBehaviour
{
    public static Dictionary<GameEventType, List<UIMaster>> listeners = new Dictionary<GameEventType, List<UIMaster>>();

    public virtual void Awake()
    {
    }

    public virtual void OnDestroy()
    {
        UnregisterGameEvent();
    }

    public virtual void HandleGameEvent(GameEvent ge)
    {
    }

    public void RegisterGameEvent(GameEventType type)
    {
        if (!listeners.ContainsKey(type))
            listeners[type] = new List<UIMaster>();
        // Registering the same type twice adds the object twice, and it then handles each send
        // twice.
        listeners[type].Add(this);
    }

    public void UnregisterGameEvent()
    {
        foreach (List<UIMaster> list in listeners.Values)
            list.Remove(this);
    }
}
