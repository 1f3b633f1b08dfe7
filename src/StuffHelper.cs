/*
 * Picks reward materials with weights taken from the cloth being collected. SetNecessary compares
 * the cloth's Materials recipe with the game panel's owned counts, RemoveNecessaryMa lowers what
 * is still needed, and RandomThreeMaterials favours needed ids five to one. SetSprite loads the
 * drawn icons by id.
 */
using System.Collections.Generic;
using UnityEngine;

// Draws the three rewarded materials of a score band
public static class StuffHelper
{
    // The cloth being collected
    public static int clothID = 10302;

    // Material id -> count clothID still needs; these are drawn more often
    static Dictionary<int, int> necessary = new Dictionary<int, int>();

    static int Weight(int index)
    {
        // Indexes convert to ids by adding 100, e.g. index 3 checks id 103.
        return necessary.ContainsKey(index + 100) ? 5 : 1;
    }

    // Three different material indexes (id - 100), drawn by weight
    public static int[] RandomThreeMaterials()
    {
        List<int> pool = new List<int>();
        for (int i = 0; i < TemplateManager.GetTemplateData<StuffInfoData>().rows.Count; i++)
        {
            pool.Add(i);
        }
        int[] result = new int[3];
        for (int n = 0; n < 3; n++)
        {
            int total = 0;
            foreach (int index in pool)
            {
                total += Weight(index);
            }
            // Walks the pool until r falls within a weight; e.g. weights [1, 5, 1] and r = 3: 3 ≥
            // 1 leaves r = 2 at k = 1, and 2 < 5 picks the second index.
            int r = Random.Range(0, total);
            int k = 0;
            while (r >= Weight(pool[k]))
            {
                r -= Weight(pool[k]);
                k++;
            }
            result[n] = pool[k];
            // Removing the pick keeps the three distinct; at least three rows must exist.
            pool.RemoveAt(k);
        }
        return result;
    }

    public static void ResetWeight()
    {
        necessary.Clear();
    }

    // Favours what clothID still needs beyond the owned materials
    public static void SetNecessary()
    {
        necessary.Clear();
        foreach (string part in TemplateManager.GetTemplateData<ClothInfoData>().GetTemplate(clothID).Materials.Split(';'))
        {
            string[] kv = part.Split(':');
            int id = int.Parse(kv[0]);
            GamePanel.instance.ownedMaterial.TryGetValue(id, out int have);
            // E.g. "101:3" with 1 owned records 2 still needed; needs already met are left out.
            if (int.Parse(kv[1]) > have)
            {
                necessary[id] = int.Parse(kv[1]) - have;
            }
        }
    }

    public static void RemoveNecessaryMa(int id, int num)
    {
        if (necessary.TryGetValue(id, out int left))
        {
            if (left > num)
            {
                necessary[id] = left - num;
            }
            else
            {
                necessary.Remove(id);
            }
        }
    }

    public static Sprite[] SetSprite(int[] indexes)
    {
        Sprite[] sprites = new Sprite[indexes.Length];
        for (int i = 0; i < indexes.Length; i++)
        {
            sprites[i] = Resources.Load<Sprite>("Image/Stuff/" + (indexes[i] + 100));
        }
        return sprites;
    }
}
