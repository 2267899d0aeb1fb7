/*
 * Base enemy holding health, score, drops and a frost model. A collision lowers hp by tag,
 * doubling damage while frozen, and may add frost stacks, start a hit flash and call checkHP. On
 * death, checkHP spawns an explosion, adds score, rolls a drop, records the kill and destroys the
 * object. Subclass Update methods repeat the pause check and call defrostSelf and
 * checkEnemyHurtFlash each frame, which drain frost and end the flash.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{
	public int hp=5;
	public int scoreValue;
	public GameObject explode;
	public GameObject iceExplode;
	public GameObject powerUpDrop;
	public GameObject healthDrop;
	public GameObject scoreDrop;
	public GameObject lifeDrop;

	public float moveSpeed = 3;
	public float maxSlow = 0.75f;
	public int freezeThreshold = 4;
	/// <summary>
	/// Frost stacks slow movement; reaching freezeThreshold freezes the enemy, after which the
	/// stacks count down to thawing.
	/// </summary>
	protected int frostStacks=0;
	protected bool frozen = false;
	protected float defrostCtr;
	public float defrostSpeed = 2.0f;
	public GameObject iceblock;
	protected GameObject myIce;
	public AudioClip freezeSnd;
	
	private float flashTimer;
	private bool flashBool;
	/// <summary>
	/// Set to 1 by a lightning hit and to 2 by a fire hit; FriendlyLightningRod reads a 1 and
	/// clears it.
	/// </summary>
	protected int projectileType;

	public bool finalEnemy = false;
	public string name;

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(ScoreTracker.pause){
			return;
		}
		if(!frozen)
		{
			transform.Translate(Vector3.forward * Time.deltaTime * moveSpeed * calculateSlowFactor());
			defrostSelf();
			checkEnemyHurtFlash();
		}
		
		if(frozen)
		{
			defrostSelf();
			// The stacks have drained, so the ice block is removed and the enemy moves again.
			if(frostStacks == 0)
			{
				frozen = false;
				Destroy(myIce);
				audio.Play();
			}
		}
	}
	
	protected void defrostSelf()
	{
		// Removes one stack every defrostSpeed seconds: with 3 stacks and defrostSpeed 2, thawing
		// takes about 6 seconds. The counter is not reset once stacks reach zero.
		if(defrostCtr > 0)
		{
			defrostCtr -= Time.deltaTime;
		}
		else if(frostStacks > 0)
		{
			frostStacks--;
			if(frostStacks != 0)
			{
				defrostCtr = defrostSpeed;
			}
		}
	}
	
	protected float calculateSlowFactor()
	{
		if(frostStacks == 0)
		{
			return 1.0f;
		}
		else
		{
			float threshold = freezeThreshold - 1.0f;//ensures never hit 0 baseSpeed
			// Dividing by freezeThreshold - 1 slows the enemy linearly: with threshold 4 and
			// maxSlow 0.75, one stack gives 0.75 and three give 0.25.
			return 1.0f - maxSlow * (frostStacks / threshold);
		}
	}
	
	
	
	protected void OnCollisionEnter(Collision c) {

		if (c.gameObject.tag == "Projectile") {
			BulletControl BC = c.gameObject.GetComponent<BulletControl>();
			if(frozen)
			{
				hp-=2*BC.dmg;
			}
			else
			{
				hp-=BC.dmg;
			}
			
			if(BC.boomhit.name == "LightningPoof")
			{
				projectileType = 1;
			}
			else if(BC.boomhit.name == "FireShotPoof")
			{
				projectileType = 2;
			}
			checkApplyIce(c.gameObject);

			ScoreTracker.score+=1;
			ScoreTracker.bulletsHit+=1;
			startFlash ();
			checkHP ();
			BC.DestroyBullet();


		}

		if (c.gameObject.tag == "IceShield") {
			IceChargeShield ICS = c.gameObject.GetComponent<IceChargeShield>();
			// The shield loses the enemy's current hp before the enemy takes damage, so the shield
			// pays what the enemy had left.
			ICS.hp -= hp;
			if(frozen)
			{
				hp-=2*ICS.dmg;
			}
			else
			{
				hp-=ICS.dmg;
			}
			checkApplyIce(c.gameObject);
			ICS.checkHP();
			ScoreTracker.score+=10;
			startFlash();
			checkHP();
		}
		
		if (c.gameObject.tag == "IceDrill") {
			hp=0;
			checkHP();
		}
		
		if (c.gameObject.tag == "Player") {
			if(frozen)
			{
				hp-=10;
			}
			else
			{
				hp-=5;
			}
			
			startFlash ();
			checkHP ();
		}
		
		if (c.gameObject.tag == "SplashDamage") {
			SplashDamage SD = c.gameObject.GetComponent<SplashDamage>();
			// Each splash object damages a given enemy only once; hitlist records which enemies it
			// has already hit.
			foreach (Object o in SD.hitlist) {
				if(this.Equals((Enemy)o))
				{
					Debug.Log("Already Hit");
					return;
				}
			}
			SD.hitlist.Add(this);
			
			if(frozen)
			{
				hp-=2*SD.dmg;
			}
			else
			{
				hp-=SD.dmg;
			}
			ScoreTracker.score+=10;
			startFlash ();
			checkHP ();
		}
	}
	
	protected void checkApplyIce(GameObject g)
	{
		FrostComponent FC = g.GetComponent<FrostComponent>();
		if(FC!=null)
		{
			// Frost only builds up while the enemy is not frozen.
			if(!frozen)
			{
				frostStacks+=FC.frostStr;
				defrostCtr = defrostSpeed;
			}
			if(frostStacks >= freezeThreshold && !frozen)
			{
				frozen = true;
				myIce = (GameObject)Instantiate(iceblock, transform.position, iceblock.transform.rotation);
				myIce.GetComponent<IceHandler>().myPrisoner = this.gameObject;
				// After freezing, stacks become a third of the threshold with a minimum of 2, so
				// threshold 4 gives 2 stacks to thaw.
				frostStacks = freezeThreshold/3;
				if(frostStacks < 2)
				{
					frostStacks = 2;
				}
				audio.Play();
			}
		}
	}
	
	public void startFlash() {
		if (!frozen) {
			flashBool = true;
			flashTimer = 0.05f;
			Renderer[] renderers = this.GetComponentsInChildren<Renderer>();
			foreach (Renderer c in renderers) {
				// Particle renderers stay visible during the flash, though checkEnemyHurtFlash
				// later enables every renderer.
				if(!(c is ParticleRenderer))
				{
					c.enabled = false;
				}
			}
		}
	}
	
	protected void checkEnemyHurtFlash() {
		if (flashBool) {
			if (flashTimer > 0) {
				flashTimer -= Time.deltaTime;
			} else {
				Renderer[] renderers = this.GetComponentsInChildren<Renderer>();
				foreach (Renderer c in renderers) {
					 c.enabled = true;
				}
				flashBool = false;
			}
		}
	}
	
	/// <summary>
	/// Removes the enemy with an explosion but gives no score, no drop and no kill record.
	/// </summary>
	public void destroyEnemyBoom() {
		Instantiate(explode, transform.position, Quaternion.identity);
		Destroy(this.gameObject);
	}
	
	public virtual void checkHP()
	{
		if(hp < 1)
		{
			if(frozen)
			{
				Instantiate(iceExplode, transform.position, Quaternion.identity);
			}
			else
			{
				Instantiate (explode, transform.position, Quaternion.identity);
			}
			ScoreTracker.score+=scoreValue;
			
			float chance = UnityEngine.Random.value;
			
			// A single roll decides the drop: 6% power-up, 5% health, 3% score, 1% life.
			if(chance < 0.15)
			{
				if (chance < 0.06)
				{
					Instantiate (powerUpDrop, transform.position, Quaternion.identity);	
				}
				else if(chance < 0.11)
				{
					Instantiate (healthDrop, transform.position, Quaternion.identity);	
				}
				else if(chance < 0.14)
				{
					Instantiate (scoreDrop, transform.position, Quaternion.identity);	
				}
				else
				{
					Instantiate (lifeDrop, transform.position, Quaternion.identity);	
				}
			}

			if (finalEnemy == true){
					ScoreTracker.levelEnd = true; 
			}
			ScoreTracker.enemiesKilled.Add(this);
			Destroy(this.gameObject);
		}
	}
}
