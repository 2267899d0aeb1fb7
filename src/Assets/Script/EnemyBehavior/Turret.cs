/*
 * Fires in cycles. timer waits shotTime seconds, then a volley from every gun position comes each
 * time timer nears a multiple of shotDelay until numOfShots volleys are out, and then timer and
 * count reset. Enrage's StartFight enables this component.
 */
using UnityEngine;
using Assets.Script.Weapons;

namespace Assets.Script.EnemyBehavior 
{
    public class Turret : Enemy
    {
        public float timer;
        public float shotDelay = 0.2f;
        private int bullets;
        public float shotTime = 2f;
        public int numOfShots = 5;
        public Transform[] gunPos;
        public EnemyGun gun;
        private GameObject player;

        // Use this for initialization
        void Start()
        {
            bullets = 0;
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
                if (timer < shotTime)
                {
                    timer += Time.deltaTime;
                }
                else if (bullets < numOfShots)
                {
                    // With the defaults of 2, 0.2 and 5, volleys fall near 2.2, 2.4, 2.6, 2.8 and
                    // 3.0 s before the cycle restarts.
                    if (timer % shotDelay >= (shotDelay - Time.deltaTime))
                    {
                        for (int i = 0; i < gunPos.Length; i++)
                        {
                            gun.fire(gunPos[i]);
                        }
                        bullets++;
                    }
                    timer += Time.deltaTime;
                }
                else
                {
                    // The reset frame adds no time, so each cycle starts from exactly 0.
                    timer = 0;
                    bullets = 0;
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
