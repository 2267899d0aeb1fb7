/*
 * A charged player shot. While charging it stays on the tracker transform and grows in scale. When
 * space is released it fires forward and behaves like a normal bullet. The owning Weapon must be
 * set through setMotherGun before fire or DestroyBullet runs, because both call releaseMotherGun
 * on it. Shots above level 1 reset the first weapon level to 0 and burst with overdriveBurst
 * instead of boomhit.
 */
using UnityEngine;

public class ChargeShot : BulletControl
    {
        public float startScale = 1;
        public float maxScale = 3;
        public float chargeRate = 4;
        protected Vector3 direction;
        protected Vector3 scale;
        public int level;
        public bool charging;
        public Transform tracker;
        /// <summary>
        /// The Weapon that spawned this shot; it is told when the charge ends.
        /// </summary>
        protected Weapon motherGun;
        public AudioClip chargeLaunchSound;
        public GameObject overdriveBurst;

        // Use this for initialization
        void Start()
        {
            charging = true;
            // Start replaces the base Start, so moveDir stays unset until fire and no y flattening
            // happens.
            scale = Vector3.one * startScale;
            transform.localScale = scale;
        }

        // Update is called once per frame
        void Update()
        {
            if (ScoreTracker.pause)
                return;
            if (charging)
            {
                transform.position = tracker.position;
                transform.rotation = Quaternion.Euler(0, tracker.eulerAngles.y, tracker.eulerAngles.z);
                // Growth stops once x scale reaches maxScale, which may overshoot by one frame's
                // step. With startScale 1, maxScale 3 and chargeRate 4, it takes about 0.5 s.
                if (transform.localScale.x < maxScale)
                {
                    transform.localScale += Vector3.one*Time.deltaTime*chargeRate;
                }
                // Releasing space is what launches the shot; while charging, lifeTime does not
                // count down.
                if (!Input.GetKey("space"))
                {
                    Debug.Log("FIRE");
                    fire();
                }
            }
            else
            {
                transform.Translate(moveDir*Time.deltaTime*moveSpeed);
                incrementDestroy();
            }
        }

        public void fire()
        {
            charging = false;
            releaseMotherGun();
            // Firing a shot above level 1 uses up the first weapon's upgrades.
            if (level > 1)
                ScoreTracker.weaponLevels[0] = 0;
            audio.clip = chargeLaunchSound;
            audio.Play();
            // Keeps the y and z of the world forward and drops x; Translate reads these in local
            // space.
            moveDir = new Vector3(0,transform.forward.y,transform.forward.z);
        }

        public void setMotherGun(Weapon w)
        {
            motherGun = w;
        }

        public void releaseMotherGun()
        {
            motherGun.releaseCharge();
        }

        /// <summary>
        /// If the shot is destroyed while still charging, the gun is released first so it is not
        /// left holding a charge.
        /// </summary>
        public override void DestroyBullet()
        {
            if (charging)
                releaseMotherGun();
            if (level > 1)
            {
                Instantiate(overdriveBurst, transform.position, Quaternion.identity);
                ScoreTracker.weaponLevels[0] = 0;
            }
            else
            {
                Instantiate(boomhit, transform.position, Quaternion.identity);
            }
            
            Destroy(gameObject);
        }

    }
