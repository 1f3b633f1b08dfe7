/*
 * Writes the best score into the Info label every frame and exposes itself through the static
 * instance field.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreBoard : MonoBehaviour
{
    public static ScoreBoard instance = null;

    public Text Info;
    void Awake()
    {
        instance = this;
    }

    // Update is called once per frame
    void Update()
    {
        Info.text = "" + Global.MaxScore;
    }

    public void ShowBoard() { }
}
