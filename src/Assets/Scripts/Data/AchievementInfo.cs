using System;
using System.Collections.Generic;

[Serializable]
public class AchievementInfo
{
    public List<string> done = new List<string>();

    // reports each achievement of the type whose goal the value reaches, once
    public void UpdateData(List<TableContext_Achievement.Achievement_Node> list, AchievementType type, int value)
    {
        foreach (var node in list)
        {
            if (node.type == type && value >= node.goal && !done.Contains(node.id))
            {
                done.Add(node.id);
                GameServiceManager.Instance.UnlockAchievement(node.id);
            }
        }
    }
}
