/*
 * Defines the table shapes that JsonUtility fills from the JSON files TableManager loads. Each
 * outer class holds one list of nodes, and a JSON key is read only when it matches a public field
 * name. Callers index these lists by position, cities by curcityIndex, positions by
 * CurPositionIndex and interiors by a mission's interior value, so list order matters. The alarm
 * node has no table list; Program builds it directly.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class TableContext_Caption
{
    [Serializable]
    public class Caption_Node
    {
        public string key;
        public string text;
    }
    public List<Caption_Node> caption;
}

[Serializable]
public class TableContext_City
{
    [Serializable]
    public class City_Node
    {
        public int city_index;
        public string city_name;
        public double numtoton;         // tons a pill weighs
        public int happypoint_max;
        public double gold;             // gold a happy point brings in an hour
    }
    public List<City_Node> city;
}

[Serializable]
public class TableContext_Position
{
    [Serializable]
    public class Position_Node
    {
        public string name;
        public int happypoint;          // happy points that fill the bar
    }
    public List<Position_Node> position;
}

[Serializable]
public class TableContext_Interior
{
    [Serializable]
    public class Interior_Node
    {
        public int index;
        public InteriorType type;
        public string image;
        public float bonus;             // percent
    }
    public List<Interior_Node> interior;
}

[Serializable]
public class TableContext_Mission
{
    [Serializable]
    public class Mission_Node
    {
        public enum MissionType { combo, score, highscore, deliver, city, pill, getmoney, gameplay, watchads }

        public MissionType type;
        public int difficulty;
        /// <summary>
        /// CommonInfo.UpdateMission compares each reported value with this, as a threshold or, for
        /// city missions, as an exact match.
        /// </summary>
        public int target;
        /// <summary>
        /// The progress at which the mission counts as cleared; UpdateMission caps progress at it.
        /// </summary>
        public int clear;
        public bool item;               // the reward is the interior, else the money
        /// <summary>
        /// The item reward's position in the interior table.
        /// </summary>
        public int interior;
        public double money;
    }
    public List<Mission_Node> mission;
}

[Serializable]
public class TableContext_Achievement
{
    [Serializable]
    public class Achievement_Node
    {
        public string id;
        public AchievementType type;
        public int goal;
    }
    public List<Achievement_Node> achievement_list;
}

[Serializable]
public class TableContext_Alarm
{
    [Serializable]
    public class Alarm_Node
    {
        public int value;               // seconds
    }
}
