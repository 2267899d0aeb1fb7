/*
 * Spins this object about its local up axis at speed degrees per second while unpaused. StopRotate
 * and StartRotate, sent by name, toggle the spin.
 */
using UnityEngine;

public class RotateLowHalf : MonoBehaviour {
    private bool stopRotation;
    public float speed = 20f;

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
            transform.Rotate(Vector3.up, Time.deltaTime * speed);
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
