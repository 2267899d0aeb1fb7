using UnityEngine;

public class pincerShootScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Plays this object's animation when F is pressed.
		if(Input.GetKeyDown("f")) {
		    animation.Play();
		}
	}
}
