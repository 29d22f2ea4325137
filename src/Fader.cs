using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Fader : MonoBehaviour {
	private static Fader instance = null;
	public static Fader Instance{
		get {
			// Made on first use in the current scene; a scene load destroys it with the scene.
			if (instance == null) {
				instance = new GameObject ("Fader").AddComponent<Fader> ();
			}
			return instance;
		}
	}

	// A full-screen black image over the scene.
	Image image;

	void Awake(){
		image = gameObject.AddComponent<Image> ();
		image.color = new Color (0f, 0f, 0f, 0f);
	}

	// Covers the screen: alpha 0 to 1 over time seconds of game time.
	public void FadeIn(float time){
		StopAllCoroutines ();
		StartCoroutine (Fade (0f, 1f, time));
	}

	// Reveals the screen: alpha 1 to 0.
	public void FadeOut(float time){
		StopAllCoroutines ();
		StartCoroutine (Fade (1f, 0f, time));
	}

	IEnumerator Fade(float from, float to, float time){
		for (float t = 0; t < time; t += Time.deltaTime) {
			image.color = new Color (0f, 0f, 0f, from + (to - from) * t / time);
			yield return null;
		}
		image.color = new Color (0f, 0f, 0f, to);
	}
}
