/*
 * Moves the object backward along its local z at speed units per second while unpaused. The
 * speedlowering flag gradually raises a speed below -5 up toward -5.
 */
using UnityEngine;

public class MoveDownScript : MonoBehaviour {
    public bool speedlowering;
    public float speed = 3;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (ScoreTracker.pause)
            return;
        transform.Translate(Vector3.back * speed * Time.deltaTime);
        // While speed is below -5 it rises by 0.3 each frame, not scaled by time; as soon as it is
        // at or above -5 the flag clears.
        if (speedlowering)
        {
            if (speed < -5)
                speed += .3f;
            else
                speedlowering = false;
        }
    }

    /// <summary>
    /// Raises speed by 0.5% per call, e.g. 3 becomes 3.015.
    /// </summary>
    private void MoveFaster()
    {
        speed *= 1.005f;
    }

    private void MoveSlower()
    {
        speedlowering = true;
    }
}
