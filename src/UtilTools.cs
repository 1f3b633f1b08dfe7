using UnityEngine;

public static class UtilTools
{
    // 0 when s is not a number
    public static int IntParse(string s)
    {
        int.TryParse(s, out int value);
        return value;
    }
}

public static class GameObjectExtension
{
    // The first descendant with that name, inactive ones too
    public static GameObject FindChild(this GameObject parent, string name)
    {
        Transform t = parent.transform;
        for (int i = 0; i < t.childCount; i++)
        {
            GameObject child = t.GetChild(i).gameObject;
            if (child.name == name)
            {
                return child;
            }
            GameObject found = child.FindChild(name);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }
}

// Timers are scene objects named after the timer
public static class TimerManager
{
    public static void Destroy(string name)
    {
        GameObject timer = GameObject.Find(name);
        if (timer != null)
        {
            Object.Destroy(timer);
        }
    }
}
