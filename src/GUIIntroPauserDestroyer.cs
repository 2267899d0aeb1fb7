/*
 * Plays an animated intro element and removes it after killTime seconds of unpaused time. While
 * paused, every animation state on it is frozen at speed 0, and it resumes at speed 1 when the
 * pause ends.
 */
using UnityEngine;

public class GUIIntroPauserDestroyer : MonoBehaviour {

    public float killTime = 0.5f;
	// Use this for initialization
	void Start ()
    {
	    
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (ScoreTracker.pause)
        {
            foreach (AnimationState anim in animation)
                anim.speed = 0;
            return;
        }
        foreach (AnimationState anim in animation)
            anim.speed = 1;
        incrementDestroy();
	}

    protected void incrementDestroy()
    {
        // Only unpaused frames reach this, so the pause extends the element's life.
        killTime-= Time.deltaTime;
        if (killTime < 0)
        {
            Destroy (gameObject);
        }
    }
}
