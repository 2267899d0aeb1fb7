/*
 * Drives the clamp's grab attack for one 20-second run, then disables itself. For the first 15
 * seconds it steers toward the player until within 5 units, then closes the upper and lower jaws
 * on its own position and reopens them to their saved positions before chasing again. A 2-second
 * cooldown after each close pauses the inward jaw motion. In the last 5 seconds it turns its
 * colliders off and eases back to its reset position and starting rotation, then turns the
 * colliders back on and resets its timer so it can be re-enabled for another run.
 */
using UnityEngine;

public class ClawBehavior : MonoBehaviour {
    public GameObject clamp;
    public GameObject player;


    public GameObject upperClamp;
    public GameObject lowerClamp;
    GameObject clampConnector;

    public GameObject upperPosSaved;
    public GameObject lowerPosSaved;

    /// <summary>
    /// stop is true while the clamp holds still and crushes, and closing is true while the jaws
    /// reopen after a pinch.
    /// </summary>
    bool stop = false;
    bool closing = false;

    Vector3 freeze;
    /// <summary>
    /// Forward speed per second used while chasing the player.
    /// </summary>
    public float smooth = 500000f;

    /// <summary>
    /// Elapsed time in the current run. The chase and crush use the first scriptDuration minus 5
    /// seconds, and the retreat uses the rest.
    /// </summary>
    public float scriptTimer = 0;
    public float scriptDuration = 20;

    public GameObject ClampResetPos;
    
    Quaternion initialRotation;
    // Use this for initialization
	void Start () {
        // Saved so the retreat can rotate the clamp back to how it faced at start.
        initialRotation = transform.rotation;
        // Located by its object name; the retreat and reset phases toggle its collider.
        clampConnector = GameObject.Find("clampConnecter");
	}


	
	// Update is called once per frame
	void Update () {

        if (ScoreTracker.pause)
        {
            return;
        }
        if (scriptTimer < scriptDuration - 5)
        {
            // Clears pinchCooldown 2 seconds (cooldownTimer) after a pinch has set it.
            if (pinchCooldown)
            {
                if (timer < cooldownTimer)
                {
                    timer += Time.deltaTime;
                }
                else
                {
                    timer = 0;
                    pinchCooldown = false;
                }
            }
            if (stop != true)
            {
                // Look up to see explanation for PositionChanging
                PositionChanging();
            }
            else
            {
                // Captures the current position and writes it back, so the clamp holds still while
                // Crush runs.
                position();
                transform.position = freeze;
                Crush();
            }
            scriptTimer += Time.deltaTime;
        }
        else if (scriptTimer < scriptDuration)
        {
            // Colliders are turned off so the clamp cannot hit anything while it retreats.
            collider.enabled = false;
            upperClamp.collider.enabled = false;
            lowerClamp.collider.enabled = false;
            clampConnector.collider.enabled = false;
            transform.position = Vector3.Lerp(transform.position, ClampResetPos.transform.position, Time.deltaTime * 5f);
            transform.rotation = Quaternion.Slerp(transform.rotation, initialRotation, 5 * Time.deltaTime);
            upperClamp.transform.position = Vector3.Lerp(upperClamp.transform.position, upperPosSaved.transform.position, Time.deltaTime * 3f);
            lowerClamp.transform.position = Vector3.Lerp(lowerClamp.transform.position, lowerPosSaved.transform.position, Time.deltaTime * 3f);
            scriptTimer += Time.deltaTime;
        }
        else
        {
            // Reached once the run time is up: colliders come back on and the timer resets for the
            // next time the script is enabled.
            collider.enabled = true;
            upperClamp.collider.enabled = true;
            lowerClamp.collider.enabled = true;
            clampConnector.collider.enabled = true;
            scriptTimer = 0;
            // The boss's phase 1 sets enabled back to true to start another run.
            this.enabled = false;
        }
	}

    public float timer;
    float cooldownTimer = 2f;
    public bool pinchCooldown = false;

    /// <summary>
    /// Turns toward the player and moves forward at smooth units per second. Closing within 5 units
    /// switches Update to the crush branch.
    /// </summary>
    void PositionChanging()
    {
        Vector3 follow = player.transform.position;
        transform.LookAt(player.transform.position);
        // The below line moves the transform in the forward direction at a speed of 'smooth'
        transform.Translate(Vector3.forward * Time.deltaTime * smooth);
        
        if (Vector3.Distance(transform.position, follow) < 5)
        {
            stop = true;
        }
    }


    /// <summary>
    /// Interpolates thisTransform from startPos toward endPos within one call, stopping once the
    /// fraction reaches 0.8.
    /// </summary>
    void MoveObject(Transform thisTransform, Vector3 startPos, Vector3 endPos, float time)
    {
        var i= 0.0f;
        var rate= 1.0f/time;
        while (i < 1.0)
        {
            i += Time.deltaTime * rate;
            thisTransform.position = Vector3.Lerp(startPos, endPos, i);
            if (i >= 0.8)
            {
                break;
            }
        }
    }

    /// <summary>
    /// Unless on cooldown, each jaw moves a fraction 5 × deltaTime of its remaining distance toward
    /// the clamp centre.
    /// </summary>
    void Crush()
    {
        if (!pinchCooldown)
        {
            upperClamp.transform.position = Vector3.Lerp(upperClamp.transform.position, transform.position, Time.deltaTime * 5);
            lowerClamp.transform.position = Vector3.Lerp(lowerClamp.transform.position, transform.position, Time.deltaTime * 5);
        }
        // When the upper jaw is within 1 unit of the centre, the pinch starts reopening and the
        // cooldown begins. closing keeps this branch running on later frames even after the jaws
        // move apart.
        if (closing || Vector3.Distance(upperClamp.transform.position, transform.position) < 1f)
        {
            pinchCooldown = true;
            closing = true;
            upperClamp.transform.position = Vector3.Lerp(upperClamp.transform.position, upperPosSaved.transform.position, Time.deltaTime * 3f);
            lowerClamp.transform.position = Vector3.Lerp(lowerClamp.transform.position, lowerPosSaved.transform.position, Time.deltaTime * 3f);
            // Once the upper jaw is back within 0.1 of its saved spot, both flags clear and Update
            // resumes the chase.
            if (Vector3.Distance(upperClamp.transform.position, upperPosSaved.transform.position) < 0.1f)
            {
                closing = false;
                stop = false;
            }
        }
    }

    void position()
    {
        freeze = transform.position;
    }



}
