/*
 * Holds game-wide static values, raising scoreChange on each Score assignment and keeping the best
 * score in PlayerPrefs.
 */
using UnityEngine;

// Sits on the GamePanel object
public class Global : MonoBehaviour
{
    public static event System.Action<int> scoreChange;

    public static int Star;
    public static int Rate;
    public static string ShareImageName;
    public static bool HasRemoveAd;
    public static bool isGame;
    public static int gameLevel;

    static int score;

    public static int Score
    {
        get { return score; }
        set
        {
            // A beaten record lifts MaxScore, e.g. 120 over a saved 100 saves 120; listeners get
            // the new score even when it is unchanged.
            score = value;
            if (score > MaxScore)
            {
                MaxScore = score;
            }
            if (scoreChange != null)
            {
                scoreChange(score);
            }
        }
    }

    public static int MaxScore
    {
        get { return PlayerPrefs.GetInt("MaxScore"); }
        set { PlayerPrefs.SetInt("MaxScore", value); }
    }

    void Awake()
    {
        // A bought ad removal holds in later games
        if (Player.instance.NoAD)
        {
            HasRemoveAd = true;
        }
    }

    public void Back()
    {
        // Forwards to GamePanel.instance, which must exist.
        GamePanel.instance.Back();
    }
}
