using UnityEngine;

public class RotateTractor : MonoBehaviour {
    public float speed;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Spins about local Y at speed degrees per second.
        transform.Rotate(Vector3.up, Time.deltaTime * speed);
	}
}
