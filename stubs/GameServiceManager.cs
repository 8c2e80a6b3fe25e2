// Stand-in for GameServiceManager, Play Games / Game Center: it shows what was reported to it, then calls back.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameServiceManager : EventSingleton<GameServiceManager>
{
    public long bestScore;
    public List<string> achievements = new List<string>();
    public string shown;

    public void ReportScore(long score) { bestScore = Math.Max(bestScore, score); }
    public void UnlockAchievement(string id) { achievements.Add(id); }

    public void ShowLeaderBoardUI(Action onClose) { Show("leaderboard: " + bestScore, onClose); }
    public void ShowAchievementUI(Action onClose) { Show("achievements: " + string.Join(", ", achievements), onClose); }

    void Show(string screen, Action onClose)
    {
        shown = screen;
        Debug.Log(screen);
        onClose();
    }
}
