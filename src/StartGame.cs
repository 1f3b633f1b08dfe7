using UnityEngine;

public class StartGame : MonoBehaviour
{
    bool click = false;

    void Awake() { }

    // Use this for initialization
    void Start()
    {
        // Freezes gameplay until the first tap.
        Time.timeScale = 0;
    }

    // Update is called once per frame
    void Update()
    {
        // Needs both press and release, so a release left over from before this screen does not
        // start the game.
        if (Input.GetMouseButtonDown(0))
            click = true;

        if (Input.GetMouseButtonUp(0) && click)
        {
            Time.timeScale = 1;
            Destroy(gameObject);
            // The object is destroyed at the end of this frame, so the calls after Destroy still
            // run.
            Grid.LoadAll();
            Global.isGame = true;
        }
    }
}
