/*
 * Runs an enemy that approaches at triple speed until its z is no longer above 30, then faces the
 * object named Ship and strafes sideways, reversing every turnTime seconds. Its animation acts as
 * the fire clock: while the clip plays, an energy ball grows, and when it stops, the gun fires,
 * the clip restarts and the ball shrinks to zero. Pausing stops the clip and resuming plays it
 * again.
 */
using UnityEngine;
using Assets.Script.Weapons;

namespace Assets.Script.EnemyBehavior 
{
    public class Pincer : Enemy
    {
        public float turnTime = 7f;
        private float timer;
        private Vector3 dir;
        private bool setUp;
        private bool paused;
        protected GameObject player;
        public Transform[] gunPos;
        public EnemyGun gun;
        public GameObject energyBall;

        // Use this for initialization
        void Start()
        {
            dir = Vector3.left;
            // Starting halfway means the first reversal comes after 3.5 s with the default
            // turnTime of 7, and later ones every 7 s.
            timer = turnTime / 2;
            player = GameObject.Find("Ship");
            energyBall.transform.localScale = new Vector3(0f, 0f, 0f);
        }

        // Update is called once per frame
        void Update()
        {
            if (ScoreTracker.pause)
            {
                if (animation.isPlaying)
                {
                    animation.Stop();
                }
                paused = true;
                return;
            }
            if (paused)
            {
                animation.Play();
                paused = false;
            }
            Vector3 pos = transform.position;
            if (pos.z > 30)
            {
                transform.Translate(Vector3.forward * Time.deltaTime * moveSpeed * 3 * calculateSlowFactor());
                checkEnemyHurtFlash();
            }
            else if (frozen == true)
            {
                // Stopping the clip while frozen makes the first unfrozen frame take the firing
                // branch at once.
                animation.Stop();
            }
            else
            {
                transform.LookAt(player.transform.position);
                // InverseTransformDirection turns the world-space dir into local space, so
                // Translate's local move stays along world x while the body turns to face Ship.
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
                }
                if (animation.isPlaying)
                {
                    // Grows 0.0001 per axis per frame, so the size depends on frame rate: 100
                    // frames add 0.01.
                    energyBall.transform.localScale = new Vector3(
                        energyBall.transform.localScale.x + 0.0001f, 
                        energyBall.transform.localScale.y + 0.0001f,
                        energyBall.transform.localScale.z + 0.0001f);
                }
                else
                {
                    gun.fire(gunPos[0]);
                    animation.Play();
                    energyBall.transform.localScale = new Vector3(0f, 0f, 0f);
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
