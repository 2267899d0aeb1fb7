/*
 * Controls the player ship. Each unpaused frame it first runs any death countdown and respawns.
 * Unless the ship is disabled, it then applies EMP lockout, speed caps, steering with tilt, barrel
 * rolls and bounds. Finally it moves the ship, fires through WeaponSelection and runs the
 * invincibility blink. Trigger and collision callbacks share state with Update (velocities,
 * maxVel, slowed, invincible, timer, untagged). They also change health, score, lives and weapon
 * levels in the static ScoreTracker. checkHP begins a death that the deathTimer block in Update
 * completes.
 */
using UnityEngine;

public class ShipControl : MonoBehaviour
    {
        #region Native
            #region Variables
            //Movement
            public Transform shipTransform;
            /// <summary>
            /// Start copies this into hp, and respawns and Health pickups cap hp at it.
            /// </summary>
            public int START_HEALTH = 10;
            public int hp = 10;
            //Invincibility
            public float invincibilityTime = 1;
            /// <summary>
            /// Flipped every frame during the blink so the mesh shows on alternate frames.
            /// </summary>
            private bool visible = true;
            //VFX
            public ParticleEmitter flameJet;
            public GameObject explode;
            public GameObject barrelRollShield;
            /// <summary>
            /// Seconds left before S can start another roll; set to 0.2 when a roll ends.
            /// </summary>
            private float barrelRollCD;
            public GameObject respawnBurst;
            private bool invincible;
            /// <summary>
            /// Seconds of blinking left; when it runs out while invincible is set, invincibility
            /// ends.
            /// </summary>
            private float timer;
            //Core
            private bool disable;
            //Normal Movement
            private float moveAccel = 2.5f;
            /// <summary>
            /// Update sets this to 25, or to 10 when slowed, at the start of every frame.
            /// </summary>
            private float maxVel = 25;
            /// <summary>
            /// Velocity along local x in units per second; yVel drives local z, not y.
            /// </summary>
            private float xVel;
            private float yVel;
            private float turnSpeedZ;
            private float turnSpeedY;
            private float maxRotateZ = 25;
            private float maxRotateY = 15;
            //Barrel Roll
            private bool barrelRoll;
            /// <summary>
            /// Counts up during a roll and is reused as a 0.2 s countdown for the prep window.
            /// </summary>
            private float barrelRollTime;
            /// <summary>
            /// A roll lasts 0.5 s and spins 360 / 0.5 = 720 degrees per second, so exactly one full
            /// turn.
            /// </summary>
            private float barrelRollLimit = .5f;
            private bool barrelRollingRight = true;
            private bool barrelRollPrep;
            /// <summary>
            /// The last horizontal steer direction, -1 or 1, or 0 once the stick has been neutral
            /// for a frame.
            /// </summary>
            private float prevDir;
            private float prepDir; //-1 for left, 1 for right
            //EMP
            private bool EMPed;
            /// <summary>
            /// Counts up from 0 after an EMP hit; Start sets it to EMPLimit so the ship begins
            /// unlocked.
            /// </summary>
            private float EMPTimer;
            public float EMPLimit = 1.5f;
            private bool slowed;
            public bool tractorBeamCue;
            public bool fixedCamera;
            public AudioClip powerupSnd;
            public AudioClip pickupSnd;
            public AudioClip hurtSnd;
            /// <summary>
            /// Set on a hit; the next Update sets the tag to "Untagged", and "Player" is restored
            /// when invincibility ends.
            /// </summary>
            private bool untagged;
            /// <summary>
            /// Set to 3 by checkHP on death; 0 means alive, and a negative value means the last
            /// life is gone.
            /// </summary>
            private float deathTimer;

            //Weapons
            private WeaponSelection wp;
            #endregion

            #region Unity
            /// <summary>
            /// Start runs once and sets up health, the WeaponSelection link and the tilt rates.
            /// </summary>
            void Start ()
            {
                hp = START_HEALTH;
                wp = GetComponent<WeaponSelection>();
                // Velocity reaches maxVel in 25 / 2.5 = 10 frames, so the tilt steps are 15 / 10 =
                // 1.5 and 25 / 10 = 2.5 degrees per frame. The ship thus reaches full tilt in the
                // same frames as full speed.
                turnSpeedY = maxRotateY / (maxVel / moveAccel);
                turnSpeedZ = maxRotateZ / (maxVel / moveAccel);
                EMPed = false;
                EMPTimer = EMPLimit;
                deathTimer = 0;
            }

            void Update ()
            {
                if (ScoreTracker.pause)
                    return;

                // Holding left shift, O and P together sets all three weapon levels to 2 and plays
                // powerupSnd unless audio is already playing.
                if (Input.GetKey("left shift") && Input.GetKey("o") && Input.GetKey("p"))
                {
                    if (!audio.isPlaying)
                    {
                        audio.clip = powerupSnd;
                        audio.Play();
                    }
                    ScoreTracker.weaponLevels[0] = 2;
                    ScoreTracker.weaponLevels[1] = 2;
                    ScoreTracker.weaponLevels[2] = 2;
                }
                // Placed before the disable check so the death countdown still runs while controls
                // are off.
                if (deathTimer > 0)
                {
                    deathTimer -= Time.deltaTime;
                    if (deathTimer < 0)
                    {
                        // A life is spent when the countdown crosses zero. With lives left, the
                        // ship gets controls, collider and renderers back, weapon levels are
                        // reset, the shield is shown, 3 s of blinking invincibility starts and hp
                        // is refilled. With none left, deathTimer stays negative and the ship
                        // remains disabled.
                        ScoreTracker.lives--;
                        if (ScoreTracker.lives > 0)
                        {
                            deathTimer = 0;
                            enableShipControl();
                            collider.enabled = true;
                            foreach (Renderer r in GetComponentsInChildren<Renderer>()) r.enabled = true;
                            GetComponent<WeaponSelection>().resetWeapons();
                            Instantiate(respawnBurst, transform.position, Quaternion.identity);
                            barrelRollShield.SetActive(true);
                            invincible = true;
                            timer = 3;
                            hp = START_HEALTH;
                        }
                    }
                }
                if (disable)
                    return;
                // Sends ZoomOut to the camera every frame while fixedCamera is set.
                if (fixedCamera)
                    GameObject.Find("MainCameraPrefab").SendMessage("ZoomOut");
                // With EMPLimit 1.5, the lockout ends on the first frame after the counter exceeds
                // 1.5 s. Until then the input branch below is skipped.
                if (EMPTimer > EMPLimit && EMPed)
                    EMPed = false;
                else if (EMPed)
                    EMPTimer += Time.deltaTime;
                if (!slowed)
                    maxVel = 25;
                else
                    maxVel = 10;
                // Euler angles come back in 0..360; values above 180 are shifted to signed tilt,
                // e.g. 350 becomes -10.
                float tiltY = shipTransform.rotation.eulerAngles.y;
                float tiltZ = shipTransform.rotation.eulerAngles.z;
                if (tiltY > 180 )
                    tiltY-= 360;
                if (tiltZ > 180)
                    tiltZ-= 360;

                //decrement barrel roll cd
                if (barrelRollCD > 0)
                    barrelRollCD -= Time.deltaTime;
				else if (Input.GetKeyDown ("s") && !barrelRoll)
					{
						// S is only read once the cooldown has run out and no roll is active.
						barrelRoll = true;
                        barrelRollShield.SetActive(true);
						barrelRollPrep = false;
						barrelRollTime = 0f;
						prepDir = 0f;
                        //small boost
                        if (Input.GetAxisRaw("Horizontal") < 0)
                        {
							// Steering left boosts to -25 * 2.75 = -68.75 and spins the positive-z
							// way. Steering right gives +68.75 and the opposite spin. With no
							// input there is no boost.
							xVel = -maxVel * 2.75f;
							barrelRollingRight = true;
						}
                        else
                        {
							barrelRollingRight = false;
							if (Input.GetAxisRaw("Horizontal") != 0)
								xVel = maxVel * 2.75f;
						}
					}
                if (!EMPed)
                {
                    if (Input.GetAxisRaw("Horizontal") < 0)
                    { //left
                        // Acceleration is 2.5 per frame and is not scaled by time. A speed beyond
                        // -maxVel, such as after a boost or when maxVel drops to 10, is pulled
                        // back by 2.5 per frame instead.
                        if (xVel > -maxVel)
                            xVel -= moveAccel;
                        else
                            xVel+= moveAccel;
                        // Yaws toward the turn in world space until the signed yaw reaches
                        // maxRotateY.
                        if (tiltY > -maxRotateY)
                            shipTransform.Rotate(new Vector3(0,-turnSpeedY,0), Space.World);
                        // Roll tilt is skipped during a barrel roll so it does not fight the spin.
                        if (!barrelRoll)
                        {
                            if (tiltZ < maxRotateZ)
                                shipTransform.Rotate(new Vector3(0, 0, turnSpeedZ), Space.World);//roll left
                            prevDir = -1f;
                        }
                    }
                    else if (Input.GetAxisRaw("Horizontal") > 0)
                    {//right
                        if (xVel < maxVel)
                            xVel += moveAccel;
                        else
                            xVel-= moveAccel;
                        if (tiltY < maxRotateY)
                            shipTransform.Rotate(new Vector3(0, turnSpeedY, 0), Space.World);
                        if (!barrelRoll)
                        {
                            if (tiltZ > -maxRotateZ)
                                shipTransform.Rotate(new Vector3(0, 0, -turnSpeedZ), Space.World);//roll right
                            prevDir = 1f;
                        }
                    }
                    else
                    {
                        // With no horizontal input, speed steps 2.5 toward zero each frame, e.g.
                        // 25 reaches 0 in 10 frames. Yaw steps back and snaps to 0 once within one
                        // step.
                        if (xVel < 0)//left
                            xVel+= moveAccel;
                        else if (xVel > 0)//right
                            xVel-= moveAccel;
                        //return tilt to 0
                        if (tiltY > turnSpeedY)
                            shipTransform.Rotate(new Vector3(0,-turnSpeedY,0), Space.World);
                        else if (tiltY < -turnSpeedY)
                            shipTransform.Rotate(new Vector3(0,turnSpeedY,0), Space.World);
                        else
                            shipTransform.rotation = Quaternion.Euler(0,0,shipTransform.eulerAngles.z);
                        //preparing for barrel roll
                        if (!barrelRoll)
                        {
                            // Letting go after steering opens a 0.2 s prep window and stores the
                            // direction in prepDir.
                            if (!barrelRollPrep && prevDir != 0)
                            {
                                barrelRollPrep = true;
                                prepDir = prevDir;
                                barrelRollTime = .2f;
                            }
                            if (tiltZ > turnSpeedZ)
                                shipTransform.Rotate(new Vector3(0, 0, -turnSpeedZ));
                            else if (tiltZ < -turnSpeedZ)
                                shipTransform.Rotate(new Vector3(0, 0, turnSpeedZ));
                            else
                                shipTransform.rotation = Quaternion.Euler(0, shipTransform.eulerAngles.y, 0);
                            prevDir = 0f;
                        }
                    }
                    // The prep window counts down only while no roll is active and clears itself
                    // at zero.
                    if (!barrelRoll && barrelRollPrep && barrelRollTime > 0)
                    {
                        barrelRollTime-= Time.deltaTime;
                        if (barrelRollTime <= 0)
                        {
                            barrelRollPrep = false;
                        }
                    }
                    // Unlike horizontal speed, vertical speed is only kept from growing past
                    // maxVel and is not pulled back toward it.
                    if (Input.GetAxisRaw("Vertical") < 0)
                    { //down
                        if (yVel > -maxVel)
                            yVel -= moveAccel;
                    }
                    else if (Input.GetAxisRaw("Vertical") > 0)
                    {//up
                        if (yVel < maxVel)
                            yVel += moveAccel;
                    }
                    else
                    {
                        if (yVel < 0)
                            yVel+= moveAccel;
                        else if (yVel > 0)
                            yVel-= moveAccel;
                    }              
                }
                else
                {
                    // During EMP lockout, input is ignored: both speeds decay by 2.5 per frame and
                    // tilts return to level.
                    if (xVel < 0)
                        xVel += moveAccel;
                    else if (xVel > 0)
                        xVel -= moveAccel;
                    //return tilt to 0
                    if (tiltY > turnSpeedY)
                        shipTransform.Rotate(new Vector3(0,-turnSpeedY,0), Space.World);
                    else if (tiltY < -turnSpeedY)
                        shipTransform.Rotate(new Vector3(0,turnSpeedY,0), Space.World);
                    else
                        shipTransform.rotation = Quaternion.Euler(0,0,shipTransform.eulerAngles.z);
                    if (!barrelRoll)
                    {
                        if (tiltZ > turnSpeedZ)
                            shipTransform.Rotate(new Vector3(0, 0, -turnSpeedZ));
                        else if (tiltZ < -turnSpeedZ)
                            shipTransform.Rotate(new Vector3(0, 0, turnSpeedZ));
                        else
                            shipTransform.rotation = Quaternion.Euler(0, shipTransform.eulerAngles.y, 0);
                    }
                    if (yVel < 0)   
                        yVel += moveAccel;
                    else if (yVel > 0)
                        yVel -= moveAccel;

                }
                // Zeroes any x rotation so the ship only ever yaws and rolls.
                shipTransform.rotation = Quaternion.Euler(0,shipTransform.eulerAngles.y,shipTransform.eulerAngles.z);
                //set bounds 
                if (xVel < 0)
                {
                    if (transform.position.x < -23.9)
                        xVel = 0;
                }
                if (xVel > 0)
                {
                    if (transform.position.x > 23.9)
                        xVel = 0;
                }
                if (yVel < 0)
                {
                    if (transform.position.z < -17.9)
                        yVel = 0;
                }
                if (yVel > 0)
                {
                    if (transform.position.z > 36.9)
                        yVel = 0;
                }
                transform.Translate(xVel * Time.deltaTime,0,yVel*Time.deltaTime);
                
                // Spins 720 degrees per second. Once the 0.5 s limit passes, the roll ends: shield
                // off, 0.2 s cooldown, x rotation cleared.
                if (barrelRoll)
                {
                    barrelRollTime+= Time.deltaTime;
                    if (barrelRollingRight)
                        shipTransform.Rotate(new Vector3(0,0,360 / barrelRollLimit * Time.deltaTime));
                    else
                        shipTransform.Rotate(new Vector3(0,0,-360 / barrelRollLimit * Time.deltaTime));
                    if (barrelRollTime > barrelRollLimit)
                    {
                        barrelRollShield.SetActive(false);
						barrelRollTime = 0;
						barrelRoll = false;
                        barrelRollCD = .2f;
                        prepDir = 0f;
                        shipTransform.rotation = Quaternion.Euler(0,shipTransform.eulerAngles.y,shipTransform.eulerAngles.z);
					}
				}
                //weaponfire
                if (Input.GetKey("space") || Input.GetKey("w"))
                {
                    wp.weaponFireCheck();
                }
                //reset tag after shield if necessary
                if (untagged)
                {
                    gameObject.tag = "Untagged";
                    untagged = false;
                }
                // Hides or shows the first child mesh renderer each frame, e.g. invincibilityTime
                // 1 gives about 60 toggles at 60 fps.
                if (timer > 0)
                {
                    timer-= Time.deltaTime;
                    if (visible)
                    {//disappear and appear
                        shipTransform.GetComponentInChildren<MeshRenderer>().enabled = false;
                        visible = false;
                    }
                    else
                    {
                        shipTransform.GetComponentInChildren<MeshRenderer>().enabled = true;
                        visible = true;
                    }
                }
                else if (invincible)
                {
                    invincible = false;
                    if (barrelRollShield.activeInHierarchy)
                        barrelRollShield.SetActive(false);
                    shipTransform.GetComponentInChildren<MeshRenderer>().enabled = true;
                    visible = true;
                    gameObject.tag = "Player";
                }
            }

            /// <summary>
            /// Runs every physics step while inside a trigger.
            /// </summary>
            void OnTriggerStay (Collider c)
            {
                // In the tractor beam, yVel is forced to 5 each step, the camera zooms in and the
                // ship is marked slowed.
                if (c.name == "TractorBeam")
                {
                    fixedCamera = false;
                    GameObject.Find("MainCameraPrefab").SendMessage("ZoomIn");
                    yVel = 5;
                    maxVel = 5;
                    slowed = true;
                }
                // Each physics step inside a rigidbody tagged Magnet adds 2.6 to both velocities.
                if (c.attachedRigidbody && c.gameObject.CompareTag("Magnet"))
                {
                    xVel += 2.6f;
                    yVel += 2.6f;
                    maxVel = 20;
                    slowed = true;
                }
            }

            /// <summary>
            /// Leaving any trigger that has a rigidbody resets velocities and slowdown and zooms
            /// the camera back out, the same resets as normalize.
            /// </summary>
            void OnTriggerExit (Collider c)
            {
                if (c.attachedRigidbody)
                {
                    xVel = 0f;
                    yVel = 0f;
                    slowed = false;
                    fixedCamera = true;
                    GameObject.Find("MainCameraPrefab").SendMessage("ZoomOut");
                }
            }

            /// <summary>
            /// Costs 2 hp and starts the blink. Unlike collision damage, it does not check
            /// barrelRoll and plays no hurt sound.
            /// </summary>
            private void ParticleDamage()
            {
                if (!invincible)
                {
                    hp -= 2;
                    checkHP();
                    timer = invincibilityTime;
                    invincible = true;
                    untagged = true;
                }
            }

            /// <summary>
            /// Dispatches on the other object's tag: pickups are consumed and scored, while hits
            /// cost hp unless the ship is invincible or rolling. Any other tag makes physics ignore
            /// collisions between these two colliders from then on.
            /// </summary>
            private void OnCollisionEnter(Collision c)
            {
                if (c.gameObject.tag == "PowerUp")
                {
                    Enemy p = new Enemy();
                    // Records a 500-point "Power Up" entry in enemiesKilled, while the score
                    // itself rises by 100.
                    p.name = "Power Up";
                    p.scoreValue = 500;
                    ScoreTracker.enemiesKilled.Add(p);
                    Debug.Log("powerup");
                    audio.clip = powerupSnd;
                    audio.Play();
                    wp.upgradeWeapon();
                    ScoreTracker.score += 100;
                    Destroy (c.gameObject);
                }
                else if (c.gameObject.tag == "Health")
                {
                    audio.clip = pickupSnd;
                    audio.Play();
                    // Healing is capped, e.g. hp 9 gains 2 to 11 and is cut back to 10.
                    hp+=2;
                    if (hp>START_HEALTH)
                        hp = START_HEALTH;
                    Destroy(c.gameObject);
                }
                else if (c.gameObject.tag == "Score")
                {
                    Enemy p = new Enemy();
                    p.name = "Medals";
                    p.scoreValue = 1000;
                    ScoreTracker.enemiesKilled.Add(p);
                    audio.clip = pickupSnd;
                    audio.Play();
                    ScoreTracker.score += 1000;
                    Destroy(c.gameObject);
                }
                else if (c.gameObject.tag == "Life")
                {
                    audio.clip = powerupSnd;
                    audio.Play();
                    ScoreTracker.lives++;
                    ScoreTracker.score += 100;
                    Destroy (c.gameObject);
                }
                else if (c.gameObject.tag == "BossEnemy")
                {
                    Debug.Log("BossCollision");
                    if (yVel < 0)
                    {
                        Debug.Log("hit up");
                        transform.TransformDirection(Vector3.up*300);}
                    else if (yVel > 0)
                    {
                        Debug.Log("hit down");
                        transform.TransformDirection(Vector3.down*300);}
                    else if (xVel > 0)
                    {
                        Debug.Log("hit left");
                        transform.TransformDirection(Vector3.left*300);}
                    else if (xVel < 0)
                    {
                        Debug.Log("hit right");
                        transform.TransformDirection(Vector3.right*300);}
                    // A boss hit costs 3 hp, then sets up the same blink and tag swap as other
                    // damage.
                    if (!invincible && !barrelRoll)
                    {
                        Debug.Log("Boss Collision");
                        hp -= 3;
                        checkHP();
                        timer = invincibilityTime;
                        invincible = true;
                        untagged = true;
                        audio.clip = hurtSnd;
                        audio.Play();
                    }
                }
                else if (c.gameObject.tag == "eProjectile")
                {
                    Debug.Log("projectile collision");
                    BulletControl b = c.gameObject.GetComponent<BulletControl>();
                    // Damage comes from the bullet's dmg. The bullet is destroyed whether or not
                    // it hurt the ship.
                    if (!invincible && !barrelRoll)
                    {
                        hp -= b.dmg;
                        checkHP();
                        timer = invincibilityTime;
                        invincible = true;
                        audio.clip = hurtSnd;
                        audio.Play();
                        untagged = true;
                    }
                    b.DestroyBullet();
                }
                else if (c.gameObject.tag == "Enemy")
                {
                    Debug.Log("enemy collision");
                    if (!invincible && !barrelRoll)
                    {
                        hp -= 2;
                        checkHP();
                        timer = invincibilityTime;
                        invincible = true;
                        audio.clip = hurtSnd;
                        audio.Play();
                        untagged = true;
                    }
                }
                else if (c.gameObject.tag == "EMPBullet")
                {
                    Debug.Log("emp collision");
                    BulletControl b = c.gameObject.GetComponent<BulletControl>();
                    b.DestroyBullet();
                    EMPTimer = 0;
                    EMPed = true;
                }
                else
                {
                    Physics.IgnoreCollision(collider,c.collider);
                }
                Debug.Log("reset velocity");
            }

            /// <summary>
            /// At hp below 1, spawns the explosion, disables controls and the collider, moves the
            /// ship to the origin and hides every renderer. It then starts the 3 s countdown that
            /// Update uses to respawn.
            /// </summary>
            protected virtual void checkHP()
            {
                if (hp < 1)
                {
                    Instantiate(explode, transform.position, Quaternion.identity);
                    disableShipControl();
                    collider.enabled = false;
                    deathTimer = 3;
                    Renderer[] rends = GetComponentsInChildren<Renderer>();
                    transform.position = new Vector3(0,0,0);
                    for (int i = 0; i < rends.Length; i++)
                        rends[i].enabled = false;
                }
            }

            private void disableShipControl()
            {
                disable = true;
            }
            
            private void enableShipControl()
            {
                disable = false;
            }
            #endregion

        #endregion

        #region Custom

            /// <summary>
            /// Clears velocities and slowdown and has the camera zoom out.
            /// </summary>
            private void normalize()
            {
                xVel = 0;
                yVel = 0;
                slowed = false;
                fixedCamera = true;
                GameObject.Find("MainCameraPrefab").SendMessage("ZoomOut");
            }
        #endregion
    }
