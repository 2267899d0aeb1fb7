/*
 * Sequences a swarm scene and two follow-up enemy waves, driven by messages from other objects.
 * catchSwarmCinematic spawns one cinematic wave. Repeated destroyCinematic messages remove it
 * after 2 seconds of calls and start the overwhelm stage. Overwhelm spawns two waves 10 seconds
 * apart. After both, a 30-second wait reactivates the control tower, starts the BattleShip's final
 * phase, kills the friendly lightning rods and removes this spawner.
 */
using UnityEngine;

public class WaveSpawner : MonoBehaviour {

    public GameObject GenericShip;
    public GameObject wave;
    public GameObject waveOne;
    public GameObject waveTwo;
    private GameObject waveCinematic;

    public GameObject ControlTower;
    public GameObject doors;

    private GameObject wave1;
    private GameObject wave2;

    public float timer = 0;
    public float timer1;
    public float timer2 = 0f;
    public float timer3;
    float duration = 2f;

    bool singleIteration = false;
    bool singleIteration1 = false;
    bool singleIteration2 = false;
    bool catchSwarmCinematicbool = false;
    bool beginOverwhelming = false;

    public GameObject FriendlyLightningRod1;
    public GameObject FriendlyLightningRod2;
    public GameObject FriendlyLightningRod3;

    float waveDuration = 10;
    /// <summary>
    /// Counts waves still to spawn. Each wave spawned subtracts 1, and reaching 0 starts the final
    /// countdown.
    /// </summary>
    int hp = 2;
    // Use this for initialization
    void Start () {
        // Both timers start at or above waveDuration, so Overwhelm runs on the first overwhelm
        // frame and the first wave appears immediately.
        timer1 = 30;
        timer3 = 10;
	}

    // Update is called once per frame
    void Update()
    {
        if (ScoreTracker.pause)
        {
            return;
        }

        if (hp < 1)
        {
            // waveDuration plus 20, so 30 seconds pass after the second wave before the final
            // phase starts.
            if (timer2 < waveDuration + 20)
            {
                timer2 += Time.deltaTime;
            }
            else
            {
                ControlTower.SetActive(true);
                GameObject.Find("BattleShip").SendMessage("commencePhaseFinal");
                FriendlyLightningRod1.SendMessage("Kill");
                FriendlyLightningRod2.SendMessage("Kill");
                FriendlyLightningRod3.SendMessage("Kill");
                Destroy(gameObject);
            }
        }
        
        if (catchSwarmCinematicbool)
        {
            SwarmCinematic();
        }

        if (beginOverwhelming)
        {
            if (timer1 < waveDuration)
            {
                timer1 += Time.deltaTime;
            }
            else
            {
                Overwhelm();
            }
        }
    }

    void SwarmCinematic()
    {
        if (singleIteration == false)
        {
            singleIteration = true;
            waveCinematic = (GameObject)Instantiate(wave, transform.position, Quaternion.identity);
        }
    }

    void catchSwarmCinematic()
    {
        catchSwarmCinematicbool = true;
    }

    /// <summary>
    /// The timer only advances when the message arrives, so the 2 seconds count frames on which it
    /// is sent.
    /// </summary>
    void destroyCinematic()
    {
        if (timer < duration)
        {
            timer += Time.deltaTime;
        }
        else
        {
            // Clears the cinematic, hides the tower and switches Update to the overwhelm stage.
            doors.animation.Rewind();
            Destroy(waveCinematic);
            ControlTower.SetActive(false);
            catchSwarmCinematicbool = false;
            beginOverwhelming = true;
        }
    }

    void Overwhelm()
    {
        Debug.Log("overwhelm");
        // timer3 spaces the waves 10 seconds apart. The flags make each wave spawn once, and
        // further calls do nothing after the second.
        if (timer3 < waveDuration)
        {
            timer3 += Time.deltaTime;
        }
        else if (singleIteration1 == false)
        {
            Debug.Log("wave1");
            singleIteration1 = true;
            // Each wave spawns 21 units above the spawner.
            wave1 = (GameObject)Instantiate(waveOne, new Vector3(transform.position.x, transform.position.y + 21, transform.position.z), Quaternion.identity);
            hp--;
            timer3 = 0;
        }
        else if (singleIteration2 == false)
        {
            Debug.Log("wave2");
            singleIteration2 = true;
            wave2 = (GameObject)Instantiate(waveTwo, new Vector3(transform.position.x, transform.position.y + 21, transform.position.z), Quaternion.identity);
            hp--;
            timer3 = 0;
        }
    }
}
