/*
 * Tumbles the object at a random fixed rate around each axis, picked once per instance. Each rate
 * is between -1 and 1 times speed in degrees per second.
 */
using UnityEngine;

public class RandomRotate : MonoBehaviour {

    private float x;
    private float y;
    private float z;
    public float speed;
	// Use this for initialization
	void Start () {
        x = Random.Range(-1f,1f);
        y = Random.Range(-1f,1f);
        z = Random.Range(-1f,1f);
        // Sets the global time scale back to 1 each time such an object starts, which affects
        // every object's deltaTime.
        Time.timeScale = 1;
	}
	
	// Update is called once per frame
	void Update () {
        if (ScoreTracker.pause)
            return;
        // An all-zero roll would not spin at all, so the three rates are drawn again.
        if (x==0&&y==0&&z==0)
        {
            x = Random.Range(-1f,1f);
            y = Random.Range(-1f,1f);
            z = Random.Range(-1f,1f);
        }
        transform.Rotate(x*speed*Time.deltaTime, y*speed*Time.deltaTime, z*speed*Time.deltaTime);
	}
}
