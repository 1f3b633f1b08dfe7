using UnityEngine;
using UnityEngine.UI;

public class StarBoard : MonoBehaviour {
	public Text Info;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Refreshed every frame from Global.Star.
		Info.text = "" + Global.Star ;
	}
}
