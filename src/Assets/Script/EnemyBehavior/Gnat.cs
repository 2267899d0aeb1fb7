/*
 * Moves an enemy along its forward axis until its z is no longer above -2. It then faces the
 * object named Ship and fires for runTime seconds, turns toward +z and leaves at double speed,
 * destroying itself past z 50. Frozen handling runs after this each frame.
 */
using UnityEngine;
using Assets.Script.Weapons;

namespace Assets.Script.EnemyBehavior
{
    class Gnat : Enemy
    {
        /// <summary>
        /// Counts seconds spent in the firing phase only, and drives both the shot rhythm and the
        /// end of that phase.
        /// </summary>
        private float timer;
        public Transform[] gunPos;
        public EnemyGun gun;
        private GameObject player;
        public float shotDelay = 0.2f;
        public float runTime = 1f;
        
        // Use this for initialization
        void Start()
        {
            timer = 0;
            player = GameObject.Find("Ship");
        }   

        // Update is called once per frame
        void Update()
        {
            if(ScoreTracker.pause)
            {
                return;
            }
            if(frozen == false)
            {
                Vector3 pos = transform.position;
                if (pos.z > -2 && timer < runTime)
                {
                    transform.Translate(Vector3.forward * Time.deltaTime * moveSpeed * calculateSlowFactor());
                }
                else if (timer < runTime)
                {
                    transform.LookAt(player.transform.position);
                    // True on the frame that brings timer within one frame of a multiple of
                    // shotDelay. With shotDelay 0.2 and 0.016 s frames it fires once timer % 0.2
                    // reaches 0.184, which gives about five shots in a runTime of 1.
                    if (timer % shotDelay >= (shotDelay - Time.deltaTime))
                    {
                        gun.fire(gunPos[0]);
                    }
                    timer += Time.deltaTime;
                }
                else
                {
                    transform.LookAt(new Vector3(transform.position.x, transform.position.y, transform.position.z + 1));
                    transform.Translate(Vector3.forward * Time.deltaTime * moveSpeed * 2f * calculateSlowFactor());
                }
                defrostSelf();
                checkEnemyHurtFlash();

                if (transform.position.z > 50 && timer >= runTime)
                {
                    Destroy(gameObject);
                }
            }
            if (frozen == true)
                {
                    defrostSelf();
                    if (frostStacks == 0)
                    {
                        frozen = false;
                        Destroy(myIce);
                        audio.Play();
                    }
                }
        }

    }
}
