using System.Collections.Generic;
using UnityEngine;

// Template tables, each read once from Resources "Template/<table type name>" (JSON: {"rows": [...]})
public static class TemplateManager
{
    static Dictionary<System.Type, object> tables = new Dictionary<System.Type, object>();

    public static T GetTemplateData<T>()
    {
        if (!tables.TryGetValue(typeof(T), out object table))
        {
            table = JsonUtility.FromJson<T>(Resources.Load<TextAsset>("Template/" + typeof(T).Name).text);
            tables[typeof(T)] = table;
        }
        return (T)table;
    }
}

// A score band and the thresholds of its three rewards
[System.Serializable]
public class GameScoreInfo
{
    public int Min;
    public int Max;
    public string Points;
    public int MCountBase;
    public int MCountChange;
}

public class GameScoreInfoData
{
    public List<GameScoreInfo> rows;

    public GameScoreInfo Query(System.Func<GameScoreInfo, bool> match)
    {
        return rows.Find(row => match(row));
    }
}

// A material; its key is its id (index + 100) and its sprite's name
[System.Serializable]
public class StuffInfo
{
    public string Key;
    public string Name;
    public string IconPath;
}

public class StuffInfoData
{
    public List<StuffInfo> rows;

    public StuffInfo GetTemplate(string key)
    {
        return rows.Find(row => row.Key == key);
    }
}

// A cloth; Materials ("id:count;...") is what collecting it takes
[System.Serializable]
public class ClothInfo
{
    public int id;
    public string Name;
    public int Gender;
    public int Type;
    public string IconPath;
    public string Materials;
}

public class ClothInfoData
{
    public List<ClothInfo> rows;

    public ClothInfo GetTemplate(int id)
    {
        return rows.Find(row => row.id == id);
    }
}

public enum Gender
{
    Female,
    Male
}

public enum ClothType
{
    Hair,
    Coat,
    Dress,
    Shoes,
    Hat,
    Necklace
}
