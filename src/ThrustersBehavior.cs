/*
 * Runs a thruster boss that heats up over time and periodically boosts. It waits, holding hp at 1,
 * until a Begin message arrives, then fills its health to 801 while reporting to the player ship.
 * Heat rises each second toward heatLimit. Frost stacks drain both heat and hp. At the limit, a
 * 20-second boost cycle charges an orb, fires the thruster particles and speeds up the terrain,
 * then resets heat. When hp falls below 1, it shuts the effects off, tells the BattleShip to start
 * phase two and runs the base checkHP death handling.
 */
using UnityEngine;

public class ThrustersBehavior : BossEnemy {

    /// <summary>
    /// Seconds of accumulated heat; boosting starts when it reaches heatLimit, and the end of the
    /// boost cycle resets it to 0.
    /// </summary>
    public float heatLevel;

    public float heatLimit = 20;
    public float shotTime = 3f; // Seconds per shot

    public float speed = 4f;
    public AudioClip healthLoad;
    /// <summary>
    /// Becomes true once health has finished filling, and stays true afterwards.
    /// </summary>
    bool loadhp = false;
    GameObject player;

    public int MaxHealth = 801;

    public GameObject BtSChargingOrb;
    public GameObject Afterburner;
    public GameObject model;
    public GameObject ChargingParticles;
    public GameObject thruster1;
    public GameObject subthruster1;
    public GameObject thruster2;
    public GameObject subthruster2;
    public GameObject thruster3;
    public GameObject subthruster3;
    public GameObject thruster4;
    public GameObject subthruster4;
    public GameObject thruster5;
    public GameObject subthruster5;
    /// <summary>
    /// Found by name in Start and sent MoveFaster and MoveSlower during the boost cycle.
    /// </summary>
    GameObject TerrainPrime;

    public int level;

    public string nextLevel;
    public string currentLevel;
    bool enginesPrimed;

    bool begin;
    public float timer;

    public float duration;

    void Start() {
        // Starting at 1 keeps the hp below 1 death check from firing before health loads.
        hp = 1;
        TerrainPrime = GameObject.Find("TerrainPrime");
        ScoreTracker.level = level;
        ScoreTracker.nextLevel = nextLevel;
        ScoreTracker.currentLevel = currentLevel;
        MaxHealth = 801;
        player = GameObject.Find("Ship");
        // Overrides the inspector value of heatLimit, so boosting starts after 10 seconds of heat.
        heatLimit = 10;
        heatLevel = 0f;
    }

    // Update is called once per frame
    void Update() {

        // Until Begin is received, and while paused, hp is pinned at 1 and only the hurt flash
        // keeps updating.
        if (!begin || ScoreTracker.pause)
        {
            hp = 1;
            checkEnemyHurtFlash();
            return;
        }

        // Adds 16 per frame, so from 1 it reaches 801 after 50 frames and then stops.
        if (hp < 800 && !loadhp)
        {
            hp = hp + 16;
            gameObject.audio.clip = healthLoad;
            gameObject.audio.Play();
        }
        else
        {
            loadhp = true;
        }
        // Sent every frame once the fight has begun.
        player.SendMessage("BossHealthLoadThrusters");



        if (hp < 1)
        {
            // Turns off the charging effects and every thruster emitter that the boost cycle
            // enables.
            while (ChargingParticles.activeSelf || thruster1.GetComponent<ParticleEmitter>().emit)
            {
                BtSChargingOrb.particleSystem.Clear();
                BtSChargingOrb.SetActive(false);
                ChargingParticles.particleSystem.Clear();
                ChargingParticles.SetActive(false);

                thruster1.GetComponent<ParticleEmitter>().emit = false;
                subthruster1.GetComponent<ParticleEmitter>().emit = false;
                thruster2.GetComponent<ParticleEmitter>().emit = false;
                thruster3.GetComponent<ParticleEmitter>().emit = false;
                thruster4.GetComponent<ParticleEmitter>().emit = false;
                thruster5.GetComponent<ParticleEmitter>().emit = false;
                subthruster5.GetComponent<ParticleEmitter>().emit = false;
            }

            // With the effects off, it signals the next boss phase and lets the base checkHP
            // explode the object, add score and maybe drop a power-up.
            if (!ChargingParticles.activeSelf && !thruster1.GetComponent<ParticleEmitter>().emit)
            {
                GameObject.Find("BattleShip").SendMessage("commencePhaseTwo");
                checkHP();
                return;
            }
        }


        // Ticks frost down one stack each defrostSpeed seconds. Within the frost block, heat drops
        // each frame by the fraction s/(s+1) of s stacks: one stack halves it, and three stacks
        // remove three quarters.
        defrostSelf();

        // Check if frozen
        if (frostStacks > 0)
        {

            // Mix to cyan if iced over
            model.renderer.material.color = Color.Lerp(
                model.renderer.material.color, Color.cyan, Time.deltaTime * 0.5f);

            // You can kill the freeze health recharge by killing it fast enough
            hp--;

            // Move back on the meter based on severity of the freeze
            heatLevel -= heatLevel *
                ((float)(frostStacks * frostStacks) / ((frostStacks * frostStacks) + frostStacks));
        }
        checkEnemyHurtFlash();

        // Heat grows by deltaTime per frame. The red tint is applied only while the whole-second
        // part of the heat is even, such as 0 to 1 and 2 to 3.
        if (heatLevel < heatLimit)
        {
            Afterburner.SetActive(true);
            heatLevel += Time.deltaTime;
            if ((int)heatLevel % 2 == 0)
            {
                visualHeatUp();
            }
        }
        else
        {
            // Called every frame while at the limit, because heatLevel stays at or above heatLimit
            // until the boost cycle resets it.
            EngageThrusters();
            model.renderer.material.color = Color.Lerp(
                model.renderer.material.color, Color.yellow, Time.deltaTime * 0.5f);
        }
    }

    void WarmTheEngines()
    {
    }

    void EngageThrusters()
    {
        // The cycle runs on timer: 0 to 10 seconds charges, 10 to 20 seconds boosts, and then it
        // resets.
        duration = 20;
        if (timer < 10)
        {
            enginesPrimed = true;
            BtSChargingOrb.SetActive(true);
            ChargingParticles.SetActive(true);

            timer += Time.deltaTime;
        }
        else if (timer < duration)
        {
            // Sent on every frame of the boost window, not once.
            TerrainPrime.SendMessage("MoveFaster");
            Afterburner.SetActive(false);

            BtSChargingOrb.particleSystem.Clear();
            BtSChargingOrb.SetActive(false);
            ChargingParticles.SetActive(false);

            thruster1.GetComponent<ParticleEmitter>().emit = true;
            subthruster1.GetComponent<ParticleEmitter>().emit = true;
            thruster2.GetComponent<ParticleEmitter>().emit = true;
            thruster3.GetComponent<ParticleEmitter>().emit = true;
            thruster4.GetComponent<ParticleEmitter>().emit = true;
            thruster5.GetComponent<ParticleEmitter>().emit = true;
            subthruster5.GetComponent<ParticleEmitter>().emit = true;

            timer += Time.deltaTime;
        }
        else
        {
            TerrainPrime.SendMessage("MoveSlower");
            thruster1.GetComponent<ParticleEmitter>().emit = false;
            subthruster1.GetComponent<ParticleEmitter>().emit = false;
            thruster2.GetComponent<ParticleEmitter>().emit = false;
            thruster3.GetComponent<ParticleEmitter>().emit = false;
            thruster4.GetComponent<ParticleEmitter>().emit = false;
            thruster5.GetComponent<ParticleEmitter>().emit = false;
            subthruster5.GetComponent<ParticleEmitter>().emit = false;
            // Zeroing heat sends Update back to heating, and the next boost begins once heat has
            // built up to heatLimit again.
            heatLevel = 0;
            timer = 0;
        }
    }


    void visualHeatUp()
    {
        model.renderer.material.color = Color.Lerp(
            model.renderer.material.color, Color.red, Time.deltaTime * 0.5f);
    }

    /// <summary>
    /// Received as a message; until it arrives, Update does nothing but pin hp and update the
    /// flash.
    /// </summary>
    void Begin()
    {
        begin = true;
    }
}
