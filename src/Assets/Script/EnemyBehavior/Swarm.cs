/*
 * Makes an enemy face the object named Ship and slide diagonally in world space, toward Ship's x
 * and toward lower z. Every ShotInterval seconds it fires through checkFire with all its gun
 * positions.
 */
using UnityEngine;
using Assets.Script.Weapons;

namespace Assets.Script.EnemyBehavior 
{
    class Swarm : Enemy
    {
        public float ShotInterval = 4f;
        private float timer;
        private GameObject player;
        public Transform[] gunPos;
        public EnemyGun gun;

        // Use this for initialization
        void Start()
        {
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
                transform.LookAt(player.transform.position);

                Vector3 pos = transform.position;
                // An equal x falls to the -x branch.
                if (pos.x - player.transform.position.x < 0)
                {
                    // The vector is not normalised, so the world-space speed is about 1.41 times
                    // moveSpeed.
                    transform.Translate(new Vector3(1, 0, -1) * Time.deltaTime * moveSpeed * calculateSlowFactor(), Space.World);
                }
                else
                {
                    transform.Translate(new Vector3(-1, 0, -1) * Time.deltaTime * moveSpeed * calculateSlowFactor(), Space.World);
                }

                // timer starts at 0, so the first volley comes after ShotInterval, and each reset
                // frame adds no time.
                if (timer < ShotInterval)
                {
                    timer += Time.deltaTime;
                }
                else
                {
                    timer = 0;
                    gun.checkFire(gunPos);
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
