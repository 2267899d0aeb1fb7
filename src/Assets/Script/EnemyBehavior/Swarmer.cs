/*
 * Approaches at triple speed until its z is no longer above 30, then faces the object named Ship
 * and strafes. On each reversal, every turnTime seconds, it fires its first gun and spawns a swarm
 * prefab. When its hp drops below 1 it spawns three more before the base handling runs.
 */
using UnityEngine;
using Assets.Script.Weapons;

namespace Assets.Script.EnemyBehavior 
{
    class Swarmer : Enemy
    {
        public float turnTime = 7f;
        private float timer;
        private Vector3 dir;
        public Transform[] gunPos;
        public EnemyGun gun;
        public GameObject swarm;
        private GameObject player;

        // Use this for initialization
        void Start()
        {
            dir = Vector3.left;
            // Starting at half of turnTime means the first reversal, shot and spawn come after 3.5
            // s with the default of 7.
            timer = turnTime / 2;
            player = GameObject.Find("Ship");
        }

        // Update is called once per frame
        void Update()
        {
            if (ScoreTracker.pause)
            {
                return;
            }
            if (transform.position.z > 30)
            {
                transform.Translate(Vector3.forward * Time.deltaTime * moveSpeed * 3 * calculateSlowFactor());
                checkEnemyHurtFlash();
            }
            else if (frozen == false)
            {
                transform.LookAt(player.transform.position);
                // The world dir is converted to local space so the strafe stays along world x as
                // the body turns.
                transform.Translate(transform.InverseTransformDirection(dir) * Time.deltaTime * moveSpeed * calculateSlowFactor());
                defrostSelf();
                checkEnemyHurtFlash();

                if (timer < turnTime)
                {
                    timer += Time.deltaTime;
                }
                else
                {
                    timer = 0;
                    dir = dir * -1;

                    gun.fire(gunPos[0]);
                    // Spawns 5 units toward lower z, with a random x offset from -5 to 5.
                    Instantiate(swarm, transform.position + new Vector3(Random.Range(-5f, 5f), 0, -5), transform.rotation);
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
        public override void checkHP()
        {
            // Runs before base.checkHP, so the spawns happen while this object still exists.
            if (hp < 1)
            {
                Instantiate(swarm, transform.position + new Vector3(Random.Range(-5f, 5f), 0, -5), transform.rotation);
                Instantiate(swarm, transform.position + new Vector3(Random.Range(-5f, 5f), 0, -5), transform.rotation);
                Instantiate(swarm, transform.position + new Vector3(Random.Range(-5f, 5f), 0, -5), transform.rotation);
            }
            base.checkHP();
        }
    }
}
