/*
 * Builds sprite lookups for cloth icons from the cloth template table, loading each matching row's
 * icon from Resources; the award panel uses them to fit an icon to its sprite.
 */
using System.Collections.Generic;
using UnityEngine;

public class AtlasManager
{
    public static readonly AtlasManager instance = new AtlasManager();

    // The icons of one gender and cloth type, by sprite name, from Resources "Image/Cloth/<IconPath>"
    public Dictionary<string, Sprite> GetAtlas(Gender gender, ClothType type)
    {
        Dictionary<string, Sprite> atlas = new Dictionary<string, Sprite>();
        foreach (ClothInfo info in TemplateManager.GetTemplateData<ClothInfoData>().rows)
        {
            if ((Gender)info.Gender == gender && (ClothType)info.Type == type)
            {
                // Rows sharing an IconPath keep one entry; a missing resource is stored as null.
                atlas[info.IconPath] = Resources.Load<Sprite>("Image/Cloth/" + info.IconPath);
            }
        }
        return atlas;
    }
}

public class UGUISprite : UnityEngine.UI.Image
{
}
