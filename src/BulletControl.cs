/*
 * A straight-flying projectile base class. Start flattens the bullet onto the y = 0 plane. Each
 * unpaused frame it moves by moveDir and counts lifeTime down, and DestroyBullet spawns the hit
 * effect and removes it once lifeTime drops below zero. Subclasses replace Start and Update and
 * reuse incrementDestroy and DestroyBullet.
 */
using UnityEngine;

public class BulletControl : MonoBehaviour
{
    public float moveSpeed = 50;
    public int dmg = 1;
    /// <summary>
    /// Keeps only the z part of the world forward, and Translate reads it in local space, e.g.
    /// forward.z = 1 moves along local z at moveSpeed.
    /// </summary>
    protected Vector3 moveDir;
    public float lifeTime = 1;
    public GameObject boomhit;

    // Use this for initialization
    void Start()
    {
        moveDir = new Vector3(0, 0, transform.forward.z);
        transform.position = new Vector3(transform.position.x, 0, transform.position.z);
    }

    // Update is called once per frame
    void Update()
    {
        if (ScoreTracker.pause)
            return;
        incrementDestroy();
        transform.Translate(moveDir * Time.deltaTime * moveSpeed);
    }

    /// <summary>
    /// Collision code also calls this directly, so a hit shows the same boomhit as an expired
    /// bullet.
    /// </summary>
    public virtual void DestroyBullet()
    {
        Instantiate(boomhit, transform.position, Quaternion.identity);
        Destroy(gameObject);
    }

    /// <summary>
    /// With lifeTime 1 at 60 fps, the bullet is destroyed after about 61 frames; frames spent
    /// paused do not count.
    /// </summary>
    protected void incrementDestroy()
    {
        lifeTime-= Time.deltaTime;
        if (lifeTime < 0)
        {
            DestroyBullet();
        }
    }
}
