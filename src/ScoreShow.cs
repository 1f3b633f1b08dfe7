/*
 * Animates a score label: when Global.Score changes, the shown number counts linearly to the new
 * value over 0.8 seconds, then snaps to the score.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreShow : MonoBehaviour
{
    int startNum;
    int endNum;
	int currentNum;
	float time;
    Text Info;
    // Use this for initialization
    void Start()
    {
        startNum = Global.Score;
        endNum = Global.Score;
		currentNum = Global.Score;
        Info = GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        //在0.8秒内让currentNum从startNum到endNum
        if (endNum != Global.Score)
        {
            // Restarting from the value on screen keeps the count smooth when the score changes
            // mid-animation.
            startNum = currentNum;
            endNum = Global.Score;
            time = 0;
        }

        time += Time.deltaTime;
        if (time < 0.8f)
        {
            // The step is truncated toward zero. For example, going from 100 to 180 at time 0.4
            // shows 100 + (int)(80 × 0.5) = 140.
            currentNum = startNum + (int)((endNum - startNum) * time / 0.8f);
        }
        else
        {
            currentNum = Global.Score;
        }

        Info.text = currentNum + "";
    }
}
