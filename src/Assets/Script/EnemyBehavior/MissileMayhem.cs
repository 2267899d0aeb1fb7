/*
 * Brings an enemy forward until its z is no longer above 38, then faces the object named Ship and
 * waits wait seconds. It fires one randomised missile volley from every gun position, then backs
 * away until it destroys itself past z 45. The approach ignores frozen; freeze and thaw are only
 * handled after it.
 */
using UnityEngine;
using Assets.Script.Weapons;

namespace Assets.Script.EnemyBehavior 
{
    class MissileMayhem : Enemy
    {
        private float timer;
        public float wait = 2.0f;
        /// <summary>
        /// Set once the volley fires. It also keeps the approach branch from running again if the
        /// enemy backs out past z 38.
        /// </summary>
        private bool missileShot;
        private GameObject player;
        public Transform[] gunPos;
        public EnemyGun gun;

        // Use this for initialization
        void Start()
        {
            timer = 0;
            player = GameObject.Find("Ship");
        }

        // Update is called once per frame
        void Update()
        {
            if (ScoreTracker.pause)
            {
                return;
            }
            Vector3 pos = transform.position;
            if (pos.z > 38f && missileShot == false)
            {
                transform.Translate(Vector3.forward * Time.deltaTime * moveSpeed * calculateSlowFactor());
                checkEnemyHurtFlash();
            }
            else
            {
                if (frozen == false)
                {
                    transform.LookAt(player.transform.position);
                    if (timer < wait)
                    {
                        timer += Time.deltaTime;
                    }
                    else if (missileShot == false)
                    {
                        missileShot = true;
                        fireMissiles();
                        timer = 0;

                    }
                    else
                    {
                        if (transform.position.z > 45)
                        {
                            Destroy(gameObject);
                        }

                        // Moves along its local back axis while still turned toward Ship, so it
                        // retreats directly away from it.
                        transform.Translate(-Vector3.forward * Time.deltaTime * moveSpeed * calculateSlowFactor());
                    }

                    defrostSelf();
                    checkEnemyHurtFlash();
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
        void fireMissiles()
        {
            Quaternion q = new Quaternion();
            for (int i = 0; i < gunPos.Length; i++)
            {
                // Keeps the gun's pitch and draws whole-degree yaw from 90 to 269 and roll from
                // -90 to 89, because the int overload of Random.Range excludes its maximum.
                q.eulerAngles = new Vector3(gunPos[i].eulerAngles.x, Random.Range(90, 270), Random.Range(-90, 90));
                gun.fireInDir(gunPos[i], q);
            }
        }
    }
}
