/*
 * A gun for enemies: it spawns the inherited bullet prefab at a gun transform and plays the audio
 * on the new clone.
 */
using UnityEngine;
namespace Assets.Script.Weapons
{
    public class EnemyGun : FireGun
    {

        /// <summary>
        /// Fires only from the first entry of guns, so the array must hold at least one transform.
        /// </summary>
        public override void checkFire(Transform[] guns)
        {
            fire(guns[0]);
        }

        public void fire(Transform gun)
        {
            GameObject firedBullet = Instantiate(bullet, gun.position, gun.rotation) as GameObject;
            firedBullet.audio.Play();
        }

        /// <summary>
        /// Same as fire, but uses the given rotation in place of the gun's own rotation.
        /// </summary>
        public void fireInDir(Transform gun, Quaternion angle)
        {
            GameObject firedBullet = Instantiate(bullet, gun.position, angle) as GameObject;
            firedBullet.audio.Play();
        }

    }
}
