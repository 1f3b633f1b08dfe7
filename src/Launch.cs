using UnityEngine;

// The game's start: opens the game panel
public class Launch : MonoBehaviour
{
    public static bool restart;

    void Start()
    {
        UIManager.CreatePanel<GamePanel>(true);
    }
}

public static class LevelPanel
{
    // The level played
    public static int level = 1;
}
