/*
 * Offers random block pieces and detects game over. Each Plan registers in the static Plans list,
 * draws one of seven shapes with a random type from 1 to 5, and lays out Block children 40 units
 * apart. CheckOver tests every registered piece against every board cell and opens the over window
 * only when none fits.
 */
using System.Collections.Generic;
using UnityEngine;

// One offered piece
public class Plan : MonoBehaviour
{
    public static List<Plan> Plans = new List<Plan>();

    // The pieces: cell offsets of each block
    static readonly int[][,] Shapes =
    {
        new int[,] { { 0, 0 } },
        new int[,] { { 0, 0 }, { 1, 0 } },
        new int[,] { { 0, 0 }, { 0, 1 } },
        new int[,] { { 0, 0 }, { 1, 0 }, { 2, 0 } },
        new int[,] { { 0, 0 }, { 0, 1 }, { 0, 2 } },
        new int[,] { { 0, 0 }, { 1, 0 }, { 0, 1 } },
        new int[,] { { 0, 0 }, { 1, 0 }, { 0, 1 }, { 1, 1 } }
    };
    const float BlockSize = 40;

    public int[,] node;
    public Block[] blocks;

    void Awake()
    {
        // Destroyed plans compare equal to null in Unity, so they are dropped before this one
        // joins.
        Plans.RemoveAll(p => p == null);
        Plans.Add(this);
        Reflash();
    }

    // A new random piece, with one active Block child per node row
    public void Reflash()
    {
        node = Shapes[Random.Range(0, Shapes.Length)];
        int n = node.GetLength(0);
        int type = Random.Range(1, 6);
        List<Block> list = new List<Block>(gameObject.GetComponentsInChildren<Block>(true));
        // Existing Block children, inactive ones too, are reused; only missing ones are made, and
        // extras are hidden.
        while (list.Count < n)
        {
            GameObject go = new GameObject("Block");
            go.transform.SetParent(transform, false);
            list.Add(go.AddComponent<Block>());
        }
        for (int i = 0; i < list.Count; i++)
        {
            list[i].gameObject.SetActive(i < n);
            if (i < n)
            {
                list[i].blockType = type;
                // Offsets scale by BlockSize, e.g. node row {1, 0} sits at (40, 0).
                list[i].transform.localPosition = new Vector3(node[i, 0] * BlockSize, node[i, 1] * BlockSize, 0);
            }
        }
        blocks = list.ToArray();
    }

    // Opens the over window when no piece fits anywhere on the board
    public static void CheckOver()
    {
        foreach (Plan plan in Plans)
        {
            if (plan.Fits())
            {
                return;
            }
        }
        OverInfoForm.Create();
    }

    bool Fits()
    {
        for (int x = 0; x < Grid.Size; x++)
        {
            for (int y = 0; y < Grid.Size; y++)
            {
                if (FitsAt(x, y))
                {
                    return true;
                }
            }
        }
        return false;
    }

    bool FitsAt(int x, int y)
    {
        for (int i = 0; i < node.GetLength(0); i++)
        {
            int cx = x + node[i, 0];
            int cy = y + node[i, 1];
            // Offsets are never negative, so only the upper bounds are checked; e.g. the pair
            // {0,0},{0,1} at (3, 6) needs (3, 7), which is off the board.
            if (cx >= Grid.Size || cy >= Grid.Size || Grid.cells[cx, cy] != 0)
            {
                return false;
            }
        }
        return true;
    }
}

public class Block : MonoBehaviour
{
    public int blockType;
}
