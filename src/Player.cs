/*
 * Exposes the player's saved progress as properties that read and write PlayerPrefs on every
 * access, with no cached copy. Flags are stored as 1 or 0; owned cloth ids live in one
 * semicolon-separated string.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// The player's saved state, kept in PlayerPrefs
public class Player
{
    public static readonly Player instance = new Player();

    // Saved as "10301;10303;"
    public List<int> allClothes
    {
        // Parsed afresh on each read; an unset key gives an empty list.
        get { return PlayerPrefs.GetString("allClothes").Split(';', System.StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToList(); }
    }

    public bool guiding
    {
        get { return PlayerPrefs.GetInt("guiding") == 1; }
        set { PlayerPrefs.SetInt("guiding", value ? 1 : 0); }
    }

    public bool NoAD
    {
        get { return PlayerPrefs.GetInt("NoAD") == 1; }
        set { PlayerPrefs.SetInt("NoAD", value ? 1 : 0); }
    }

    public int GameTimes
    {
        get { return PlayerPrefs.GetInt("GameTimes"); }
        set { PlayerPrefs.SetInt("GameTimes", value); }
    }

    public int MaxLevel
    {
        get { return PlayerPrefs.GetInt("MaxLevel"); }
        set { PlayerPrefs.SetInt("MaxLevel", value); }
    }

    // 0 = sound on
    public int SoundOpen
    {
        get { return PlayerPrefs.GetInt("SoundOpen"); }
        set { PlayerPrefs.SetInt("SoundOpen", value); }
    }

    public void GetCloth(int id)
    {
        // Duplicates are skipped, so each id appears once; a new id is appended with its trailing
        // semicolon.
        if (!allClothes.Contains(id))
        {
            PlayerPrefs.SetString("allClothes", PlayerPrefs.GetString("allClothes") + id + ";");
        }
    }

    public void GetCloth(ClothInfo info)
    {
        GetCloth(info.id);
    }

    public void AddCoin(int num)
    {
        // An unset Coin key reads as 0, so the first award starts from zero.
        PlayerPrefs.SetInt("Coin", PlayerPrefs.GetInt("Coin") + num);
    }

    public void SetHasPurchase(int value)
    {
        PlayerPrefs.SetInt("HasPurchase", value);
    }
}
