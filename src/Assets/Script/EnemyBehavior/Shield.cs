/*
 * Keeps a shield object on the assigned ally or, failing that, on the first Shielder that has
 * none, and destroys it once neither target remains. It regrows from small back to its authored
 * size. Projectiles and ice shields that hit it far enough from its centre are destroyed; other
 * contacts are ignored.
 */
using UnityEngine;

namespace Assets.Script.EnemyBehavior 
{
    class Shield : MonoBehaviour
    {
        public MonoBehaviour ally;
        private Shielder shielder;
        private Vector3 finalPos;
        private Vector3 scale = new Vector3(2,2,2);
        /// <summary>
        /// Holds the authored x scale read in Start; growth from scale stops once scale.x reaches
        /// it.
        /// </summary>
        private float finalScale;
        // Use this for initialization
        void Start()
        {
            finalScale = transform.localScale.x;
            if (ally == null)
            {
                findAnAlly();
            }
        }

        // Update is called once per frame
        void Update()
        {
            if (ScoreTracker.pause)
            {
                return;
            }
            if (shielder != null || ally != null)
            {
                if (ally == null)
                {
                    finalPos = shielder.transform.position;
                }
                else
                {
                    finalPos = ally.transform.position;
                }
                if (transform.position != finalPos)
                {
                    transform.position = finalPos;
                }
                // Scale jumps to 3 on the first frame and grows by 1 per frame, so a finalScale of
                // 10 takes 8 frames. At 2 or below, the authored size is left as it is.
                if (scale.x < finalScale)
                {
                    scale = scale + new Vector3(1, 1, 1);
                    transform.localScale = scale;
                }
            }
            else
            {
                Destroy(gameObject);
            }
        }
        private void findAnAlly()
        {
            Shielder[] shielders = FindObjectsOfType(typeof(Shielder)) as Shielder[];
            // Stops at the first free Shielder and marks it, so other shields skip it.
            for (int i = 0; shielder == null && i < shielders.Length; i++)
            {
                if (!shielders[i].HasShield)
                {
                    shielder = shielders[i];
                    shielder.HasShield = true;
                }
            }

        }
        protected void OnCollisionEnter(Collision c)
        {
            // The other object's position must lie more than finalScale/2 - 3 from the centre,
            // which is 2 units for a finalScale of 10.
            if ((c.gameObject.tag == "Projectile"  || c.gameObject.tag == "IceShield") && Vector3.Distance(transform.position, c.transform.position) > finalScale/2 - 3)
            {

                BulletControl bit = c.gameObject.GetComponent<BulletControl>();
                bit.DestroyBullet();
            }
            else
            {
                Physics.IgnoreCollision(c.collider, gameObject.collider);
            }

        }
    }
}
