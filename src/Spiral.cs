using UnityEngine;

public class Spiral : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Spins about the vertical axis at 1000 degrees per second, independent of frame rate.
		transform.Rotate(Vector3.up * Time.deltaTime * 1000);	
	}
}
