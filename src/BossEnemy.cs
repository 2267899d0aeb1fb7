using UnityEngine;

/// <summary>
/// Shared boss base: hp, damage from projectiles, splash, shield, drill and player contact, frost
/// stacks with timed decay, and the hurt flash.
/// </summary>
public class BossEnemy : MonoBehaviour {

	// Prefabs for explosions
	public GameObject explode; 		// The explosion prefab to instantiate
    public GameObject iceExplode;   // The ice explosion prefab to instantiate
	public GameObject powerUpDrop;	// The power up to drop, you know, sometimes

    // Freezing
    protected int frostStacks;
    protected bool frozen;
    protected float defrostCtr;
    public GameObject iceblock;
    protected GameObject myIce;
    public AudioClip freezeSnd;

    // Hurt flash
    private float flashTimer;
    private bool flashBool;
    public bool canFlash;

    public AudioClip drillNoise;
    protected int projectileType;

	public int hp = 10000; // Health of the Boss Enemy bat
	public float moveSpeed = 3f; // The speed at which bat moves
	public int scoreValue = 10000; // The score given for destroying bat
    public float maxSlow = 0.75f;
    public int freezeThreshold = 4;
    public float defrostSpeed = 2f;

	void Start () {
		

	}
	
	// Update is called once per frame
	void Update () {

        if (ScoreTracker.pause)
        {
            return;
        }

        // Make sure the enemy isn't frozen
        if (!frozen)
        {
            // Check to see if defrosting is needed
            defrostSelf();
            // Check the flash of enemy hurt
            checkEnemyHurtFlash();
        }
		
	}

    // Check if defrost is needed, and do defrost accordingle
    protected void defrostSelf()
    {
        // There is a defrost timer active, tick down
        if (defrostCtr > 0)
        {
            defrostCtr -= Time.deltaTime;
        }
        // Time is up and there is still frost, defrost mechanically by -1
        else if (frostStacks > 0)
        {
            // Melt that glacier, assuming it's there
            frostStacks--;
            // Have defrost tick till another defrost needed, leave if 0
            if (frostStacks != 0)
            {
                defrostCtr = defrostSpeed;
            }
        }
    }

    /// <summary>
    /// Speed multiplier: 1 with no frost; with defaults maxSlow 0.75 and threshold 4, 2 stacks give
    /// 1 - 0.75*2/3 = 0.5 and 3 stacks give 0.25.
    /// </summary>
    protected float calculateSlowFactor()
    {
        if (frostStacks == 0)
        {
            return 1.0f;
        }

        float denominator = freezeThreshold -1.0f;
        return 1f-(maxSlow * (frostStacks / denominator));
    }
    protected void OnCollisionStay(Collision c)
    {
        if(c.gameObject.tag == "IceDrill")
        {
                IceDrill id = c.gameObject.GetComponent<IceDrill>();
                // Contact drains the drill's life and deals 1 hp per physics step while touching.
                id.lifeTime = id.lifeTime - 0.015f;
                hp -= 1;
        }
    }

    protected void OnCollisionExit(Collision c)
    {
        if (c.gameObject.tag == "IceDrill")
        {
            audio.clip = drillNoise;
            audio.Stop();
        }
    }

    protected void OnCollisionEnter(Collision c)
    {
    	// Use the power up to control the projectile type

        if (c.gameObject.tag == "IceDrill" && canFlash)
        {
            audio.clip = drillNoise;
            audio.Play();
        }
        if (c.gameObject.tag == "Projectile")
        {
            // Second section filters when there is only the ice, no change for fire and lightning
            BulletControl b = c.gameObject.GetComponent<BulletControl>();
            hp -= b.dmg;


            if (b.boomhit.name == "LightningPoof")
            {
                projectileType = 1;
            }
            else if (b.boomhit.name == "FireShotPoof")
            {
                projectileType = 2;
            }

            checkApplyIce(c.gameObject);
            if (canFlash)
            {
                startFlash();
            }
            b.DestroyBullet();
        }
        else if (c.gameObject.tag == "SplashDamage")
        {
            SplashDamage b = c.gameObject.GetComponent<SplashDamage>();
            // The hit list makes one splash damage each boss only once.
            foreach (BossEnemy be in b.hitlist)
            {
                if (this.Equals(be))
                {
                    Debug.Log("Already Hit");
                    return;
                }
            }
            b.hitlist.Add(this);
            // 2 Is a flat multiplier for when hitting a frozen enemy.
            if (frozen)
            {
                // Frozen targets take double splash damage.
                hp -= 2 * b.dmg;
            }
            else
            {
                hp -= b.dmg;
            }
            ScoreTracker.score += 10;
            startFlash();
        }
        else if (c.gameObject.tag == "IceShield")
        {
            IceChargeShield ics = c.gameObject.GetComponent<IceChargeShield>();
            // Shield and boss trade damage: the shield loses the boss's current hp before the boss
            // takes the shield's damage.
            ics.hp -= hp;
            hp -= ics.dmg;
            ics.checkHP();
            startFlash();
            checkApplyIce(c.gameObject);
        }
        if (c.gameObject.tag == "Player")
        {
            hp -= 5;
            if (canFlash)
            {
                startFlash();
            }
        }
    }

    // Check the enemy and if it needs to "Flash", call for it
    public void startFlash()
    {
        // Frozen bosses do not flash; otherwise all non-particle renderers hide for 0.05 seconds.
        if (!frozen)
        {
            flashBool = true;
            flashTimer = 0.05f;
            Renderer[] rs = GetComponentsInChildren<Renderer>();
            foreach (Renderer r in rs)
            {
                if (!(r is ParticleRenderer))
                {
                    r.enabled = false;
                }
            }
        }
    }

    // Check the "flash" of the enemy hurt
    protected void checkEnemyHurtFlash()
    {
        if (flashBool)
        {
            if (flashTimer > 0)
            {
                flashTimer -= Time.deltaTime;
            }
            else
            {
                // Re-enables every child renderer, including ones that were off before the flash.
                Renderer[] rs = GetComponentsInChildren<Renderer>();
                foreach (Renderer r in rs)
                {
                    r.enabled = true;
                }
                flashBool = false;
            }
        }
    }

    // Check if the collision included ice, and apply frostiness if it does
    protected void checkApplyIce(GameObject g)
    {
        FrostComponent fc = g.GetComponent<FrostComponent>();
        if (fc != null)
        {
            // Stacks add up with no cap, and each icy hit restarts the defrost timer.
            frostStacks += fc.frostStr;
            defrostCtr = defrostSpeed;
        }
    }

	public void destroyEnemyBoom()
	{
		Instantiate(explode, transform.position, Quaternion.identity);
		Destroy(gameObject);
	}

    public virtual void checkHP()
    {
        if (hp < 1)
        {
            Instantiate(explode, transform.position, Quaternion.identity);
            ScoreTracker.score += scoreValue;

            // 5% chance of a power-up drop.
            if (Random.value < 0.05)
            {
                Instantiate(powerUpDrop, transform.position, Quaternion.identity);
            }

            Destroy(gameObject);
        }
    }
}
