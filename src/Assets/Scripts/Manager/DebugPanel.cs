/*
 * Passes messages straight to Unity's console log.
 */
using UnityEngine;

public static class DebugPanel
{
    public static void Log(string message)
    {
        Debug.Log(message);
    }
}
