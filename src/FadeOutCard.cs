/*
 * Fades a renderer's material alpha. FadeIn and FadeOut messages pick a mode, and Update steps the
 * alpha each frame in that mode. Fade-in is on from the start.
 */
using UnityEngine;

public class FadeOutCard : MonoBehaviour {

	private Color temp;
	private bool catchFadeOut;
	private bool catchFadeIn = true;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		if (catchFadeIn) {
			FadeInExecute();
		}
		
		if (catchFadeOut) {
			FadeOutExecute ();
		}

	}

	void FadeIn () {
		catchFadeIn = true;
		catchFadeOut = false;
		temp = renderer.material.color;
		temp.a = 1f;
	}

	void FadeInExecute () {
		// temp holds the last written color, so stepping stops once alpha is below zero; from 1
		// that takes 86 frames at 3/256 per step.
		if (temp.a < 0f) {
			return;
		} else {
			temp = renderer.material.color;
			temp.a -= 0.01171875f;
			renderer.material.color = temp;
		}
	}

	void FadeOutExecute () {
		temp = renderer.material.color;
		// Raises alpha by 1/64 per frame, clamped at 1, so a full fade takes 64 frames.
		temp.a = Mathf.Clamp01(temp.a + 0.015625f);
		renderer.material.color = temp;
	}

	void FadeOut () {
		catchFadeOut = true;
		catchFadeIn = false;
		temp = renderer.material.color;
		temp.a = 0f;

	}
}
