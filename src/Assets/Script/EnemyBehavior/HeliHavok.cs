/*
 * Flies an enemy along its forward axis on every unpaused, unfrozen frame, and fires a three-shot
 * spread from its first gun position each time delay reaches shotDelay. While frozen it only
 * defrosts, and it resumes once frostStacks reach zero.
 */
using UnityEngine;
using Assets.Script.Weapons;

namespace Assets.Script.EnemyBehavior 
{
    class HeliHavok : Enemy
    {
        private float delay;
        public Transform[] gunPos;
        public EnemyGun gun;
        private GameObject player;
        public float shotDelay = 1f;   
        // Use this for initialization
        void Start()
        {
            delay = 0;
            player = GameObject.Find("Ship");
        }    

        // Update is called once per frame
        void Update()
        {
            if (ScoreTracker.pause)
            {
                return;
            }
            if (frozen == false)
            {
                transform.Translate(Vector3.forward * Time.deltaTime * moveSpeed * calculateSlowFactor());

                // The firing frame resets delay without adding that frame's time, so the period is
                // shotDelay plus about one frame.
                if (delay >= shotDelay)
                {
                    Quaternion q = new Quaternion();
                    // Setting eulerAngles fills all four components. Only x and z are overwritten
                    // between the three shots, so y and w still come from the gun position's
                    // rotation.
                    q.eulerAngles = gunPos[0].eulerAngles;
                    q.x = 0f;
                    q.z = 0f;
                    gun.fireInDir(gunPos[0], q);
                    q.x = 180f;
                    q.z = 45f;
                    gun.fireInDir(gunPos[0], q);
                    q.x = 180f;
                    q.z = -45f;
                    gun.fireInDir(gunPos[0], q);
                    delay = 0f;
                }
                else
                {
                    delay += Time.deltaTime;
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
}
