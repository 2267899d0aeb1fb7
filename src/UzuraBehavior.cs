/*
 * Scripts a boss's entrance and death. Start takes control from the Ship object, places the body
 * out of frame, stops both halves and starts the boss music. Update eases the body in and, by
 * elapsed time, returns control, starts the fight and zooms the camera. Once EndingExplosion
 * arrives, DieExplosion runs every frame on its own deathTimer, staging explosions, lights, fades
 * and the level end before the object destroys itself.
 */
using UnityEngine;

public class UzuraBehavior : MonoBehaviour {
    /// <summary>
    /// Seconds since Start, counting unpaused frames only; the 13, 14 and 17 s cues read it.
    /// </summary>
    public float timer;
    /// <summary>
    /// Seconds since the first DieExplosion call; it paces the whole death sequence.
    /// </summary>
    public float deathTimer;
    private float deathDuration;
    private bool inFrame;
    private bool startpositioning;
    private bool catchEndingExplosion;
    private Vector3 OutOfFramePos = new Vector3(-0.121093f, -125.2577f, 194.7614f);
    private Quaternion OutOfFrameRot = Quaternion.Euler(0f, 0f, 0f);
    private Vector3 InFramePos1 = new Vector3(-0.121093f, -125.2577f, 30.02917f);
    private Vector3 StartPos = new Vector3(-0.121093f, -5.736891f, 10.84104f);
    private Vector3 DeathPos = new Vector3(-0.121093f, -300f, 10.841f);
    private Quaternion DeathRot = Quaternion.Euler(30f, 23.86961f, 60f);
    /// <summary>
    /// DieExplosion reaches indices 0 to 12, so this array needs at least 13 entries.
    /// </summary>
    public GameObject[] explosionSet1;
    public GameObject[] explosionSet2;
    private GameObject LowHalf;
    private GameObject UpperHalf;
    private GameObject RotatingTurret;
    private GameObject MainCameraPrefab;
    private GameObject player;
    public GameObject circularWipe;
    public GameObject genParticles;
    public GameObject fadeOutCard;
    public GameObject finalexplosion;
    public GameObject cameraFlare;
    public GameObject levelAdvanceObject;
    public Light spotLight1;
    public Light spotLight2;
    public Light spotLight3;
    // Use this for initialization
    void Start () {
        player = GameObject.Find("Ship");
        player.SendMessage("disableShipControl");
        transform.position = OutOfFramePos;
        transform.rotation = OutOfFrameRot;
        LowHalf = GameObject.Find("LowHalf");
        UpperHalf = GameObject.Find("UpperHalf");
        RotatingTurret = GameObject.Find("RotatingTurret");
        MainCameraPrefab = GameObject.Find("MainCameraPrefab");
        LowHalf.SendMessage("StopRotate");
        UpperHalf.SendMessage("StopRotate");
        MusicHandler mH = (MusicHandler)FindObjectOfType(typeof(MusicHandler));
        mH.PlayBossMusic();
	}
	
	// Update is called once per frame
	void Update () {
        // Returning here also halts deathTimer, so a pause during the finale holds it.
        if (ScoreTracker.pause)
        {
            return;
        }
        timer += Time.deltaTime;

        if(catchEndingExplosion == true)
        {
            DieExplosion();
        }

        // The approach lerp eases in at 0.3 per second until within 30 units, then hands off to a
        // faster lerp to StartPos; inFrame keeps it from switching back. The death sequence stops
        // the lerp to StartPos, so only DieExplosion moves the body.
        if(inFrame == false && Vector3.Distance(transform.position, InFramePos1) > 30f)
        {
            transform.position = Vector3.Lerp(transform.position, InFramePos1, Time.deltaTime * 0.3f);
        }
        else if(catchEndingExplosion == false)
        {
            inFrame = true;
            transform.position = Vector3.Lerp(transform.position, StartPos, Time.deltaTime * 0.6f);
        }

        // Control returns once, on the frame the timer passes 13, so a later disable (the ship's
        // death, the level end) holds. The other messages repeat every frame until the finale.
        if (timer >= 13 && timer - Time.deltaTime < 13)
        {
            gameObject.SendMessage("StopRotate");
            player.SendMessage("enableShipControl");
        }
        if (timer >= 14 && catchEndingExplosion == false)
        {
            // Sent every frame from 14 s on until the finale, which enables every Turret found by
            // Enrage again on each frame.
            RotatingTurret.SendMessage("StartFight");
            LowHalf.SendMessage("StartRotate");
            UpperHalf.SendMessage("StartRotate");
        }
        if(timer >= 17 && catchEndingExplosion == false)
        {
            MainCameraPrefab.SendMessage("DynamicZoom");
        }



    }
    /// <summary>
    /// Only LowHalf is stopped. UpperHalf keeps its last state, spinning if the 14 s cue ran,
    /// because StartRotate is no longer sent.
    /// </summary>
    void EndingExplosion()
    {
        LowHalf.SendMessage("StopRotate");
        catchEndingExplosion = true;
    }
    void DieExplosion()
    {
        // Sent every frame for the rest of the sequence.
        MainCameraPrefab.SendMessage("ZoomOut");

        deathTimer += Time.deltaTime;
        if(deathTimer > 3.05f && deathTimer <= 3.7f)
        {
            // Each 0.05 s window from 3.05 s activates one element; at a deathTimer of 3.27, the
            // 3.25 to 3.30 window enables index 4. An element is only enabled if some frame lands
            // in its window.
            if(deathTimer < 3.1f)
            {
                explosionSet1[0].SetActive(true);
            }
            else if (deathTimer < 3.15f)
            {
                explosionSet1[1].SetActive(true);
            }
            else if (deathTimer < 3.20f)
            {
                explosionSet1[2].SetActive(true);
            }
            else if (deathTimer < 3.25f)
            {
                explosionSet1[3].SetActive(true);
            }
            else if (deathTimer < 3.30f)
            {
                explosionSet1[4].SetActive(true);
            }
            else if (deathTimer < 3.35f)
            {
                explosionSet1[5].SetActive(true);
            }
            else if (deathTimer < 3.4f)
            {
                explosionSet1[6].SetActive(true);
            }
            else if (deathTimer < 3.45f)
            {
                explosionSet1[7].SetActive(true);
            }
            else if (deathTimer < 3.5f)
            {
                explosionSet1[8].SetActive(true);
            }
            else if (deathTimer < 3.55f)
            {
                explosionSet1[9].SetActive(true);
            }
            else if (deathTimer < 3.6f)
            {
                explosionSet1[10].SetActive(true);
            }
            else if (deathTimer < 3.65f)
            {
                explosionSet1[11].SetActive(true);
            }
            else if (deathTimer < 3.7f)
            {
                explosionSet1[12].SetActive(true);
            }
            else if (deathTimer < 3.75f)
            {
                explosionSet1[1].SetActive(true);
            }
        }
        if(deathTimer >= 3.7f)
        {
            // From 0, spotLight1 climbs 0.05 per frame until it passes 2.8, about 57 frames.
            // spotLight2 rises only alongside it and stops after passing 0.5.
            if(spotLight1.intensity <= 2.8)
            {
                spotLight1.intensity += 0.05f;
                if(spotLight2.intensity <= 0.5)
                {
                    spotLight2.intensity += 0.05f;
                }
            }
            genParticles.SetActive(true);
            cameraFlare.SetActive(true);
        }
        // This block runs after the 3.7 s one, so from 9 s on its zeroing and flare shutdown win
        // each frame.
        if(deathTimer >= 9)
        {
            spotLight1.intensity = 0;
            spotLight2.intensity = 0;
            cameraFlare.SetActive(false);
            circularWipe.SetActive(true);
            fadeOutCard.SendMessage("FadeOut");
        }
        if(deathTimer >= 9.5)
        {
            finalexplosion.SetActive(true);
        }
        if(deathTimer >= 11)
        {
            // Destroy takes effect at the end of the frame, so these messages go out once and the
            // lerps below still run.
            player.SendMessage("disableShipControl");
            fadeOutCard.SendMessage("FadeIn");
            levelAdvanceObject.SendMessage("LevelEnd");
            Destroy(gameObject);
        }

        // Moves a fixed fraction of the remaining gap each frame, so the body eases toward
        // DeathPos and DeathRot without landing exactly.
        transform.position = Vector3.Lerp(transform.position, DeathPos, Time.deltaTime * 0.2f);
        transform.rotation = Quaternion.Lerp(transform.rotation, DeathRot, Time.deltaTime * 0.2f);
    }
}
