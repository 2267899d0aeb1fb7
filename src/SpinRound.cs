using UnityEngine;

public class SpinRound : MonoBehaviour {
    public float speed;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Turns speed degrees every frame, so the spin rate follows the frame rate.
        transform.Rotate(Vector3.forward * -speed);
	}
}
