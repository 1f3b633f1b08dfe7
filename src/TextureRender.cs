/*
 * Sends the ParticleCamera's output into a screen-sized RenderTexture that the RawImage displays,
 * then starts four firework particle systems under that camera after a short delay.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

using DG.Tweening;

public class TextureRender : MonoBehaviour {
	public RawImage iawImage;
	private GameObject cameraObj;

	// Use this for initialization
	void Start () {
		cameraObj = GameObject.Find("ParticleCamera");
		
		Camera camera = cameraObj.GetComponent<Camera>();
		// Sized to the current screen with a 16-bit depth buffer; the same texture serves as the
		// camera's target and the RawImage's source.
		RenderTexture renderTexture = new RenderTexture(Screen.width,Screen.height,16);
		renderTexture.isPowerOfTwo = true; 
		renderTexture.antiAliasing = 1;
		renderTexture.filterMode = FilterMode.Trilinear;
		renderTexture.wrapMode = TextureWrapMode.Clamp;
		renderTexture.anisoLevel = 1;
		camera.targetTexture = renderTexture;
		iawImage.texture = renderTexture;
		StartCoroutine (Play ());
	}

	IEnumerator Play()
	{
		// WaitForSeconds uses scaled time, so this delay does not end while Time.timeScale is 0.
		yield return new WaitForSeconds (0.3f);
		cameraObj.FindChild("Firework01").GetComponent<ParticleSystem>().Play();
		cameraObj.FindChild("Firework02").GetComponent<ParticleSystem>().Play();
		cameraObj.FindChild("Firework03").GetComponent<ParticleSystem>().Play();
		cameraObj.FindChild("Firework04").GetComponent<ParticleSystem>().Play();
	}
}
