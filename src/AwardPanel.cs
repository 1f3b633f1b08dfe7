/*
 * Opens an award panel in one of two modes, chosen by the first show parameter. A ClothInfo just
 * shows its icon, sized to the sprite, and its name. Otherwise every parameter is read as a
 * "key:count" award: coins go to the player, material counts are added to the owned-material
 * dictionary, which is then saved to PlayerPrefs, and one line per award is listed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// Shows a cloth (its caller grants it), or grants and shows "coin:N" and "<material id>:N" awards
public class AwardPanel : PanelLogic
{
    public AwardPanel() : base("AwardPanel")
    {
    }

    protected override void OnInit()
    {
        // Closing runs HideSelf, which destroys the panel.
        BindButton("CloseBtn", HideSelf);
    }

    protected override void OnOpen(params object[] showParams)
    {
        base.Open(showParams);
        Text text = FindChild<Text>(gameObject, "AwardText");
        UGUISprite icon = FindChild<UGUISprite>(gameObject, "ClothIcon");
        // The as cast gives null for award strings, which selects the award path.
        ClothInfo cloth = showParams[0] as ClothInfo;
        icon.gameObject.SetActive(cloth != null);
        if (cloth != null)
        {
            BindAtlasSpriteFitSize(icon, AtlasManager.instance.GetAtlas((Gender)cloth.Gender, (ClothType)cloth.Type), cloth.IconPath);
            text.text = cloth.Name;
            return;
        }

        // The open game panel saves its own copy when a reward is reached, so awards go into it
        Dictionary<int, int> owned = GamePanel.instance != null ? GamePanel.instance.ownedMaterial : new Dictionary<int, int>();
        string json = PlayerPrefs.GetString("ownedMaterial");
        if (GamePanel.instance == null && !string.IsNullOrEmpty(json))
        {
            // Without an open game panel, the last saved counts are the base; with no save, an
            // empty dictionary is.
            owned = JsonUtility.FromJson<Serialization<int, int>>(json).ToDictionary();
        }
        List<string> lines = new List<string>();
        foreach (object award in showParams)
        {
            string[] parts = ((string)award).Split(':');
            // Each award must be a string of the form key:count, e.g. "101:2" adds 2 to material
            // id 101.
            int num = int.Parse(parts[1]);
            if (parts[0] == "coin")
            {
                Player.instance.AddCoin(num);
                lines.Add("金币 x" + num);
            }
            else
            {
                int id = int.Parse(parts[0]);
                owned.TryGetValue(id, out int have);
                owned[id] = have + num;
                lines.Add(TemplateManager.GetTemplateData<StuffInfoData>().GetTemplate(parts[0]).Name + " x" + num);
            }
        }
        PlayerPrefs.SetString("ownedMaterial", JsonUtility.ToJson(new Serialization<int, int>(owned)));
        text.text = string.Join("\n", lines);
    }
}
