/*
 * An enemy bullet that moves along its local forward axis and is scheduled for removal after
 * lifeTime seconds.
 */
using UnityEngine;
namespace Assets.Script.Weapons
{
    class EnemyBullet : BulletControl
    {
         private void Start()
        {
            moveDir = Vector3.forward;
            Destroy(gameObject, lifeTime);
        }
    }
}
