using UnityEngine;
using UnityEngine.UI;

// The board drawn in the share picture
public static class ShareTextureGrid
{
    public static GameObject PREFAB;
    public static Transform Parent;
    public static float W;
    public static float H;

    static Image[,] cellImages;

    // Lays out n x n cells, centred on Parent
    public static void Reset(int n)
    {
        cellImages = new Image[n, n];
        for (int x = 0; x < n; x++)
        {
            for (int y = 0; y < n; y++)
            {
                GameObject cell = Object.Instantiate(PREFAB);
                cell.transform.SetParent(Parent, false);
                cell.transform.localPosition = new Vector3((x - (n - 1) / 2f) * W, ((n - 1) / 2f - y) * H, 0);
                cellImages[x, y] = cell.GetComponent<Image>();
            }
        }
    }

    // Filled cells show, empty ones are clear
    public static void Refresh()
    {
        for (int x = 0; x < cellImages.GetLength(0); x++)
        {
            for (int y = 0; y < cellImages.GetLength(1); y++)
            {
                cellImages[x, y].color = Grid.cells[x, y] != 0 ? Color.white : Color.clear;
            }
        }
    }
}
