/*
 * Spins this object the opposite way to RotateLowHalf, about its local down axis at speed degrees
 * per second, while unpaused. StopRotate and StartRotate, sent by name, toggle the spin.
 */
using UnityEngine;

public class RotateUpperHalf : MonoBehaviour {
    private bool stopRotation;
    public float speed = 15f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (ScoreTracker.pause)
        {
            return;
        }
        if (stopRotation == false)
        {
            transform.Rotate(Vector3.down, Time.deltaTime * speed);
        }	
	}
    void StopRotate()
    {
        stopRotation = true;
    }
    void StartRotate()
    {
        stopRotation = false;
    }
}
