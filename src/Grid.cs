using System.Linq;
using UnityEngine;

// The board: cells[x, y], 0 = empty, else the block type
public static class Grid
{
    public const int Size = 7;
    public static int[,] cells = new int[Size, Size];

    // Loads the board and the score (fresh after a restart), then builds the panel's rewards
    public static void LoadAll()
    {
        string[] saved = PlayerPrefs.GetString("Grid").Split(',');
        cells = new int[Size, Size];
        if (!Launch.restart && saved.Length == Size * Size)
        {
            for (int i = 0; i < saved.Length; i++)
            {
                cells[i / Size, i % Size] = int.Parse(saved[i]);
            }
            Global.Score = PlayerPrefs.GetInt("Score");
        }
        else
        {
            Global.Score = 0;
        }
        Launch.restart = false;
        GamePanel.instance.AfterLoadAll();
    }

    public static void SaveAll()
    {
        PlayerPrefs.SetString("Grid", string.Join(",", cells.Cast<int>()));
        PlayerPrefs.SetInt("Score", Global.Score);
    }
}
