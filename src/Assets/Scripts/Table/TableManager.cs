/*
 * Loads six JSON tables from Resources under "Table/" in Awake; because Instance creates the
 * object on first read, the first access to any table loads them all.
 */
using UnityEngine;

public class TableManager : MonoSingleton<TableManager>
{
    public TableContext_Caption caption_table;
    public TableContext_City city_table;
    public TableContext_Position position_table;
    public TableContext_Interior interior_table;
    public TableContext_Mission mission_table;
    public TableContext_Achievement achievement_table;

    void Awake()
    {
        caption_table = Load<TableContext_Caption>("caption");
        city_table = Load<TableContext_City>("city");
        position_table = Load<TableContext_Position>("position");
        interior_table = Load<TableContext_Interior>("interior");
        mission_table = Load<TableContext_Mission>("mission");
        achievement_table = Load<TableContext_Achievement>("achievement");
    }

    static T Load<T>(string name)
    {
        // A missing asset makes Resources.Load return null, and reading text from it throws.
        return JsonUtility.FromJson<T>(Resources.Load<TextAsset>("Table/" + name).text);
    }

    public string GetCaption(string key)
    {
        var node = caption_table.caption.Find(item => item.key == key);
        // Falls back to the key itself, so a missing caption shows the raw key.
        return node != null ? node.text : key;
    }
}
