/*
 * Drives an enemy that fires at the player on a fixed cadence and periodically teleports near
 * them. Update runs a two-phase cycle on warpTimer. While it counts up from 0 the gun fires. When
 * it reaches warpTime it is set to -1, findLoc picks a destination, and the warp effect grows
 * there until warp moves the ship and restarts the count. While frozen, none of this runs and the
 * object only defrosts until frostStacks is zero.
 */
using UnityEngine;
using Assets.Script.Weapons;

namespace Assets.Script.EnemyBehavior
{
    class Warper : Enemy
    {
        public Transform[] gunPos;
        public float shotTime = 2;
        public EnemyGun gun;
        protected float warpTimer = 0;
        public float warpTime = 3;
        public GameObject warpEffect;
        protected float scale;
        protected float finalScale;
        protected GameObject player;
        protected Vector3 newPos;
        
        void Start()
        {
            // Starting at 3 means that, with the default warpTime of 3, the first frame picks a
            // destination at once instead of shooting first.
            warpTimer = 3;
            player = GameObject.Find("Ship");
            // The effect's authored size becomes the target it grows to, and it starts hidden at
            // scale 0.
            finalScale = warpEffect.transform.localScale.x;
            scale = 0;
            warpEffect.transform.localScale = new Vector3(scale,scale,scale);
        }

        // Update is called once per frame
        void Update()
        {
            if (ScoreTracker.pause)
            {
                return;
            }

            if (!frozen)
            {
                transform.LookAt(player.transform.position);

                // Keeps the effect parked at the chosen destination while it grows.
                warpEffect.transform.position = newPos;
                defrostSelf();

                checkEnemyHurtFlash();

                // True on the frame warpTimer comes within one frame of a multiple of shotTime:
                // with shotTime 2 and a 0.02 s frame, it fires when warpTimer % 2 is at least
                // 1.98. At -1 the remainder is -1, so the gun stays silent during a warp.
                if (warpTimer % shotTime >= shotTime - Time.deltaTime)
                {
                    gun.fire(gunPos[0]);
                }

                if (warpTimer >= 0)
                {
                    if (warpTimer < warpTime)
                        warpTimer += Time.deltaTime;
                    else
                    {
                        warpTimer = -1;
                        findLoc();
                    }
                }
                else
                {
                    // Grows 7 units per second, so a finalScale of 3.5 takes about half a second
                    // before warp runs.
                    if (scale < finalScale)
                    {
                        warpEffect.transform.localScale = new Vector3(scale, scale, scale);
                        scale += 7 * Time.deltaTime;
                    }
                    else
                    {
                        warp();
                    }
                }
            }

            if (frozen)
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

        protected void findLoc()
        {
            int dir = 0;

            if (player.transform.position.z < 0)
            {
                // Random.Range with ints excludes the upper bound, so this yields 1 or 2. When the
                // player is at negative z, only the two spots 10 units ahead in z are used;
                // otherwise all four diagonal corners are possible.
                dir = Random.Range(1, 3);
            }
            else
            {
                dir = Random.Range(1, 5);
            }

            if (dir == 1)
            {
                newPos = new Vector3(player.transform.position.x + 10f, player.transform.position.y, player.transform.position.z + 10f);
            }

            if (dir == 2)
            {
                newPos = new Vector3(player.transform.position.x - 10f, player.transform.position.y, player.transform.position.z + 10f);
            }

            if (dir == 3)
            {
                newPos = new Vector3(player.transform.position.x + 10f, player.transform.position.y, player.transform.position.z - 10);
            }

            if (dir == 4)
            {
                newPos = new Vector3(player.transform.position.x - 10f, player.transform.position.y, player.transform.position.z - 10);
            }
        }

        protected void warp()
        {
            scale = 0;
            warpEffect.transform.localScale = new Vector3(scale, scale, scale);
            warpTimer = 0;
            gameObject.transform.position = newPos;
        }
    }
}
