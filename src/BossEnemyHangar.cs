/*
 * Runs a hangar boss fight on top of the shared BossEnemy damage, frost and flash logic. The boss
 * arrives with empty health that fills over several frames while it bobs in place, and its phase
 * cycle only starts once health is full. About every 20 seconds it picks a random phase different
 * from the previous one: it switches on the clamp's ClawBehavior or MagneticPullRight script, or
 * it runs a tractor-beam charge whose speed depends on damage taken. When hp drops below 1, it
 * plays a timed sequence of lights and a fade, records the kill and signals the end of the level.
 */
using UnityEngine;
using System; //Used for initializing Random using TIME

using Assets.Script.Weapons; //Script is case sensitive in this case

/// <summary>
/// Defines its own Update, so the base Update's defrost and flash calls are replaced here; only
/// checkEnemyHurtFlash is called again.
/// </summary>
public class BossEnemyHangar: BossEnemy
{
    //Single pointers
    float timer;// timer for fire rate of the gun.
    public EnemyGun gun;// this controls the power of the bullet and the speed at which the bullet travels.
    /// <summary>
    /// Found by the name "Ship" in Start, and sent the health, normalize and disableShipControl
    /// messages.
    /// </summary>
    GameObject player; //Manipulates the main player's ship.
    public GameObject Clamp; //Clamp Game Object
    public GameObject TractorBeam; //Tractor Beam Game Object

	//Allows for theorized control/effects of the phases.
    public float phaseTimer = 0;//Phase timer.
    /// <summary>
    /// Charge progress during phase 3, compared against chargeDuration.
    /// </summary>
    public float chargeTimer = 0;//Clamp timer.
    public ClawBehavior clampScript; //Scriprt file that controls Clamp.
    public MagneticPullRight magnetScript; //Magnetic machine for Clamp.

    /// <summary>
    /// Keeps growing for the whole fight; Idle uses it modulo 4 to choose the bob direction.
    /// </summary>
    private float idleTimer; //Ship Leveling Idle time.
    public GameObject[] EMPTurret; //Array of the 4 Gun turret.
    public GameObject TurretSet; //Set of 4 Turrets
    public Light chargeLight; //Charging light for phase 3

    //Countdown timers for "Phases"
    private float phaseDuration = 20; //Max Duration of a phase.
    private float chargeDuration = 40;//Max duration of Phase 3 or EMP

    //Explosion/Victory lights
    public GameObject explosionLight1;
    public GameObject explosionLight2;
    public GameObject explosionLight3;
    public GameObject explosionLight4;
    public GameObject explosionLight5;
    public GameObject explosionLight6;

    //Victory timer
    public float explosionTimer;
    private float explosionDuration = 4;

    //Destoyed Gun
    public GameObject TractorCannonBarrel;

    public GameObject fadeOutCard;
    public GameObject levelAdvanceObject;

    //Color change to Victory
    Color fadeOutCardColor;

    //Save Ship Position
    Vector3 savedPosition;

    public bool lowergun;
    /// <summary>
    /// The hp value recorded when phase 3 started, used to measure damage taken during the charge.
    /// </summary>
    int healthcurrent;
    bool phase3;
    /// <summary>
    /// Ratio of the hp recorded at charge start to the current hp. It is 1 while nothing has been
    /// lost and rises as damage is taken.
    /// </summary>
    float letgo = 0;

    // Random Phase
    private static System.Random rand = new System.Random();

    public float shotTime = 3f; // Seconds per shot
    public float speed = 4f;
    public AudioClip healthLoad;
    /// <summary>
    /// Stays false while the health bar fills, and is set to true for the rest of the fight once hp
    /// reaches MaxHealth.
    /// </summary>
    public bool loadhp = false;

    public int MaxHealth = 600;

    public int phaseNumber;
    /// <summary>
    /// The previous phase number, which Phase refuses to pick again. It starts at 0, so the first
    /// pick is unrestricted.
    /// </summary>
    public int phasenumberSaved;

    void Start () {
        // Overrides the inspector values so the boss always starts empty and fills to 380.
        MaxHealth = 380;
        hp = 0;


        fadeOutCardColor = fadeOutCard.renderer.material.color;
        // The fade card starts fully transparent and is faded in by the death sequence.
        fadeOutCardColor.a = 0;
        // Reference height for LowerGuns and RaiseGuns.
        savedPosition = TurretSet.transform.position;
        player = GameObject.Find("Ship");
        phaseTimer = phaseDuration;
    }
	
	// Update is called once per frame
	void Update () {

        if(ScoreTracker.pause)
        {
            return;
        }

        // Adds 7 per frame and caps at MaxHealth. From 0 the values run 7, 14, 21 and so on, and
        // the last step is clamped to 380.
        if (hp < MaxHealth && !loadhp)
        {
            hp = Mathf.Min(hp + 7, MaxHealth);
            gameObject.audio.clip = healthLoad;
            // Plays the loading clip only on frames where hp is a multiple of 3; for example, 21
            // plays and 14 does not.
            if (hp % 3 == 0)
            {
                gameObject.audio.Play();
            }
        }
        else
        {
            loadhp = true;
        }
        idleTimer += Time.deltaTime;
        Idle(idleTimer);
        // Sent every frame, including during loading.
        player.SendMessage("BossHealthLoad");

        // Death sequence. It runs over successive frames until the fade completes and the object
        // destroys itself.
        if (hp < 1)
        {
            player.SendMessage("normalize");
            Destroy(Clamp);
            for (int i = 0; i < EMPTurret.Length; i++)
            {
                Destroy(EMPTurret[i]);
            }
            Destroy(TractorCannonBarrel);
            // With explosionDuration 4, each slice lasts about 0.667 s, and lights 1 to 4 switch
            // on at the start of the first four slices.
            if (explosionTimer < explosionDuration / 6)
            {
                explosionLight1.SetActive(true);
                explosionTimer += Time.deltaTime;
            }
            else if (explosionTimer < explosionDuration / 3)
            {
                explosionLight2.SetActive(true);
                explosionTimer += Time.deltaTime;
            }
            else if (explosionTimer < explosionDuration / 2)
            {
                explosionLight3.SetActive(true);
                explosionTimer += Time.deltaTime;
            }
            else if (explosionTimer < (2f / 3f) * explosionDuration)
            {
                explosionLight4.SetActive(true);
                explosionTimer += Time.deltaTime;
            }
            else if (explosionTimer < (5f / 6f) * explosionDuration)
            {
                // The audio check keeps the score award and the kill record from repeating on
                // every frame of this slice while the clip plays.
                if (!fadeOutCard.audio.isPlaying)
                {
                    fadeOutCard.audio.Play();

                    Enemy whatKilledMe = new Enemy();
                    whatKilledMe.name = "Claw Wing";
                    whatKilledMe.scoreValue = 10000;
                    ScoreTracker.score += 10000; 
                    ScoreTracker.enemiesKilled.Add(whatKilledMe);
                }
                explosionLight5.SetActive(true);
                // Raises alpha by 1/128 per frame, so the fade speed here depends on the frame
                // rate.
                fadeOutCardColor.a += 1f/128f;
                fadeOutCard.renderer.material.color = fadeOutCardColor;
                explosionTimer += Time.deltaTime;
            }
            else
            {
                explosionLight6.SetActive(true);
                // In the last slice the fade becomes time-based, at half of full opacity per
                // second.
                fadeOutCardColor.a += Time.deltaTime / 2f;
                fadeOutCard.renderer.material.color = fadeOutCardColor;
                // 0.99609375 is 255/256, so the level ends once the card is effectively opaque.
                if (fadeOutCardColor.a > 0.99609375f)
                {
                    player.SendMessage("disableShipControl");
                    fadeOutCard.SendMessage("FadeIn");
                    levelAdvanceObject.SendMessage("LevelEnd");
                    Destroy(gameObject);
                }
                
            }
        }
        checkEnemyHurtFlash();
        // Phase scheduling. A new phase starts only after phaseDuration has elapsed, health has
        // loaded and the boss is alive.
        if (phaseTimer < phaseDuration)
        {
            phaseTimer += Time.deltaTime;
        }
        else if (loadhp && hp > 0)
        {
            phase3 = false;
            phaseTimer = 0;
            Phase(hp);
        }
        Debug.Log(loadhp);
        if (loadhp)
        {
            // For example, with 300 hp at charge start and 240 now, letgo is 1.25.
            letgo = (float)healthcurrent / hp;
        }
        else
        {
            letgo = 1;
        }
        if (phase3)
        {
            // Holding phaseTimer at 0 stops a new phase from starting while the charge runs.
            if (chargeTimer < (chargeDuration) && hp > 0)
            {
                phaseTimer = 0f;
                // Each frame adds deltaTime plus 8 times the excess of letgo over 1. With letgo
                // 1.25 that is 2 extra per frame, so taking damage makes the charge finish sooner.
                chargeTimer += Time.deltaTime + (8 * (letgo - 1));
                // Grows the light range by 18/40 per second, reaching about 18 if the charge runs
                // the full 40 seconds.
                chargeLight.range += (Time.deltaTime * (18f / chargeDuration));
                TractorBeam.SetActive(true);
            }
            else
            {
                phase3 = false;
                TractorBeam.SetActive(false);
                player.SendMessage("normalize");
                chargeTimer = 0;
                // Setting the timer to phaseDuration minus 2 makes the next phase start 2 seconds
                // after the charge ends.
                phaseTimer = phaseDuration - 2;
            }
        }

    }

    /// <summary>
    /// phaseHealth is the boss's hp at the moment of the call, and only phase 3 stores it.
    /// </summary>
    void Phase(int phaseHealth)
    {
        do
        {
            Debug.Log("phase");
            // The integer Random.Range excludes its upper bound, so the loop yields 1, 2 or 3,
            // redrawing while it equals the saved phase.
            phaseNumber = UnityEngine.Random.Range(1, 4);
        }
        while (phaseNumber == phasenumberSaved);

        if (phaseNumber == 1)
        {
            TurretSet.SetActive(true);
            chargeLight.range = 0;
            phasenumberSaved = 1;
            lowergun = false;
            TractorBeam.SetActive(false);
            player.SendMessage("normalize");
            // Enables the claw chase; ClawBehavior disables itself once its 20-second run
            // finishes.
            Clamp.GetComponent<ClawBehavior>().enabled = true;
        }
        if (phaseNumber == 2)
        {
            TurretSet.SetActive(true);
            chargeLight.range = 0;
            phasenumberSaved = 2;
            lowergun = false;
            TractorBeam.SetActive(false);
            player.SendMessage("normalize");
            // Same reset as phase 1, but it enables the magnetic pull script on the clamp instead
            // of the claw.
            Clamp.GetComponent<MagneticPullRight>().enabled = true;
            
        }
        //Phase 3 charges at a slower speed depending on how much health the boss loses.
        if (phaseNumber == 3)//Save Health pull from it.
        {
            // Hides the turrets during the charge; phases 1 and 2 show them again.
            TurretSet.SetActive(false);
            letgo = phaseHealth - hp;
            phasenumberSaved = 3;
            // Records the starting hp that Update divides by the current hp to get letgo.
            healthcurrent = phaseHealth;
            phase3 = true;
        }
    }


    /// <summary>
    /// Slides TurretSet down at 0.9 units per second until it is within 1 unit of a point 10 below
    /// the saved height. It deactivates the set once it is more than 2 units from the saved
    /// position.
    /// </summary>
    void LowerGuns()
    {
        if (Vector3.Distance(TurretSet.transform.position, new Vector3(TurretSet.transform.position.x,savedPosition.y - 10,TurretSet.transform.position.z)) > 1f)
        {
            TurretSet.transform.Translate(Vector3.down * Time.deltaTime * (0.9f));
        }
        if (Vector3.Distance(TurretSet.transform.position, savedPosition) > 2f)
        {
            TurretSet.SetActive(false);
        }
    }

    /// <summary>
    /// Reverse of LowerGuns: climbs at 0.9 units per second until within 0.1 of the saved height,
    /// and reactivates the set within 2 units of it.
    /// </summary>
    void RaiseGuns()
    {
        if (Vector3.Distance(TurretSet.transform.position, new Vector3(TurretSet.transform.position.x, savedPosition.y, TurretSet.transform.position.z)) > .1f)
        {
            TurretSet.transform.Translate(Vector3.up * Time.deltaTime * (0.9f));
        }
        if (Vector3.Distance(TurretSet.transform.position, savedPosition) < 2f)
        {
            TurretSet.SetActive(true);
        }
    }

    void Idle(float time)
    {
        // Moves 0.2 × deltaTime units toward y + 2 for two seconds, then the same amount downward
        // for two seconds, which gives a slow bob.
        if (time % 4 < 2)
        {
            transform.position = Vector3.Lerp(transform.position, new Vector3(transform.position.x, transform.position.y + 2, transform.position.z), Time.deltaTime * 0.1f);
        }
        else
        {
            transform.position = Vector3.Lerp(transform.position, new Vector3(transform.position.x, transform.position.y - 2, transform.position.z), Time.deltaTime * 0.1f);
        }
    }
}
