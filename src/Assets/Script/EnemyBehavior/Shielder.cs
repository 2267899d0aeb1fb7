/*
 * Moves an enemy toward the first Enemy of a different type it finds, searching again whenever
 * that ally is gone. It stops when both its x and z distances are within radius. HasShield is the
 * flag Shield sets to claim it.
 */
using UnityEngine;
using System;

namespace Assets.Script.EnemyBehavior 
{
    class Shielder : Enemy
    {
        public float speed = 4;
        public int radius = 10;

        private Enemy ally;
        private bool hasShield;

        // Use this for initialization
        void Start()
        {
            findAnAlly();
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
                // Unity's null check also matches a destroyed ally, which triggers the new search.
                if (ally == null)
                {
                    findAnAlly();
                }
                if (ally != null)
                {
                    transform.LookAt(ally.transform.position);

                    // This is a square test, not a circle: with radius 10, an x gap of 12 and a z
                    // gap of 3 still moves it.
                    if ((Math.Abs(transform.position.x - ally.transform.position.x) > radius)
                        || (Math.Abs(transform.position.z - ally.transform.position.z) > radius))
                    {
                        transform.Translate(Vector3.forward * Time.deltaTime * speed * calculateSlowFactor());
                    }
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
        private void findAnAlly()
        {
            Enemy[] enemies = FindObjectsOfType(typeof(Enemy)) as Enemy[];
            for (int i = 0; ally == null && i < enemies.Length; i++)
            {
                // Comparing exact runtime types skips other Shielders but accepts any other Enemy
                // subclass.
                if (enemies[i].GetType() != GetType())
                {
                    ally = enemies[i];
                }

            }

        }
        public bool HasShield 
        {
            get { return hasShield; }
            set { this.hasShield = value; }
        }

    }
}
