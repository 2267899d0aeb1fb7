/*
 * A homing missile for enemies. It creeps forward at speed 10 for seekTime seconds. It then aims
 * once at the object named "Ship" and speeds up to 40. After that it counts down its lifeTime and
 * is removed at the end of it, or as soon as it passes z = -20.
 */
using System;
using UnityEngine;

namespace Assets.Script.Weapons.Guns
{
    class EnemyMissile :BulletControl
    {
        private float timer;

        /// <summary>
        /// Doubles as a state flag: set to 500 at lock-on, which stops the timer and starts the
        /// lifetime countdown.
        /// </summary>
        public float seekTime = 2;
        private Vector3 playerLoc;

        private void Start()
        {
            moveSpeed = 10;
        }
        private void Update()
        {
            if (ScoreTracker.pause)
                return;
            // With the defaults, timer climbs from 0 until it passes 2 s.
            if (Math.Abs(timer) < seekTime)
                timer += Time.deltaTime;
            // Runs once only: timer becomes -500, so |timer| < seekTime is false, timer stops
            // changing and never exceeds seekTime again.
            if (timer > seekTime)
            {//once the stop seeking time, find the target location
                playerLoc = GameObject.Find("Ship").transform.position;
                seekTime = 500;
                timer = -seekTime;
                transform.LookAt(playerLoc);
                moveSpeed = 40;
            }
            if (transform.position.z < -20)
            {
                Destroy(gameObject);
            }
            // The lifeTime countdown (and DestroyBullet with its boomhit) applies only after
            // lock-on.
            if (seekTime == 500)
                incrementDestroy();
            transform.Translate(Vector3.forward * (Time.deltaTime * moveSpeed));
        }
    }
}
