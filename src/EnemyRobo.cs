/*
 * Boss-style enemy whose inner model always faces the player. It flies forward until z reaches 25,
 * then sways sideways between x of -20 and 20 while four frame counters fire its guns. It declares
 * its own versions of the frost, collision, flash and death methods, and calls from its code go to
 * those versions. With them, damage is never doubled, hits add no score, and death gives only a 5%
 * power-up chance before destroying the object.
 */
using UnityEngine;
using Assets.Script.Weapons;

public class EnemyRobo : Enemy {
	public GameObject turret1;
	public GameObject turret2;
	public GameObject turret3;
	public GameObject fist;
	private Transform turret1Trans;
	private Transform turret2Trans;
	private Transform turret3Trans;
	private Transform fistTrans;
	private float flashTimer;
	private bool flashBool;
	/// <summary>
	/// Sign of the sideways step: -1 while isLeft, 1 otherwise.
	/// </summary>
	private float arc = 1f;
	private bool isLeft = true;
	public Transform[] gunPos = new Transform[4];
	public EnemyGun gun;
	public EnemyGun gunRand;
	public GameObject innerModel;
	protected GameObject player;
	private int timer1 = 0;
	public int timer1Limit = 50;
	private int timer2 = 0;
	public int timer2Limit = 70;
	private int timer3 = 0;
	public int timer3Limit = 90;
	private int timer4 = 0;
	public int timer4Limit = 120;
	public int fistLimit;

	// Use this for initialization
	void Start () {
		player = GameObject.Find ("Ship");
	}
	
	// Update is called once per frame
	void Update () {
		if(ScoreTracker.pause){
			return;
		}
		if(!frozen)
		{
			innerModel.transform.LookAt (player.transform.position);
			if (transform.position.z > 25) { // Move into the playing area if not.
					transform.Translate (Vector3.forward * Time.deltaTime * moveSpeed * calculateSlowFactor ());
			} else {
					wobble ();
			}
			defrostSelf();
			checkEnemyHurtFlash();
		}
	}
	
	/*
 * Method that will wobble the object from side to side.
 */
	protected void wobble() {
		if (isLeft) {
				arc = -1;
		} else {
				arc = 1;
		}
		// Translate uses local axes, so Vector3.left times -1 moves toward local +x while isLeft,
		// at 2 units per second.
		transform.Translate (Vector3.left * Time.deltaTime * 2 * arc);
		
		Vector3 pos = transform.position;
		// The bounds use world x; once the robot passes 20 or -20, the direction flips.
		if (pos.x > 20 || transform.position.x < -20) {
				swapArc ();
		}

		// The counters count wobble calls, not seconds, and fire on exact equality. timer1 first
		// reaches 50 on the 51st call and then fires every 50 calls after each reset. They run
		// only while the robot is wobbling and not frozen.
		if (timer1 == timer1Limit) {
            gun.fire(gunPos[0]);
				timer1 = 0;
		}
		
		if (timer2 == timer2Limit) {
            		gun.fire(gunPos[1]);
				timer2 = 0;
		}
		
		if (timer3 == timer3Limit) {
           		gun.fire(gunPos[2]);
				timer3 = 0;
		}
		
		// Ten calls in one frame fire the random gun ten times from the fourth gun position.
		if (timer4 == timer4Limit) {
			//add gun random
				gunRand.fire(gunPos[3]);
				gunRand.fire(gunPos[3]);
				gunRand.fire(gunPos[3]);
				gunRand.fire(gunPos[3]);
				gunRand.fire(gunPos[3]);
				gunRand.fire(gunPos[3]);
				gunRand.fire(gunPos[3]);
				gunRand.fire(gunPos[3]);
				gunRand.fire(gunPos[3]);
				gunRand.fire(gunPos[3]);	
				timer4 = 0;
		}
		
		timer1++;
		timer2++;
		timer3++;
		timer4++;
	}
	
	protected void swapArc() {

			if (isLeft) {
					isLeft = false;
			} else {
					isLeft = true;
			}
	}
	
	/// <summary>
	/// Same timed drain as Enemy.defrostSelf: one stack per defrostSpeed seconds.
	/// </summary>
	protected void defrostSelf()
	{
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
	
	/// <summary>
	/// Same formula as Enemy's: with threshold 4 and maxSlow 0.75, two stacks give 0.5.
	/// </summary>
	protected float calculateSlowFactor()
	{
		if(frostStacks == 0)
		{
			return 1.0f;
		}
		else
		{
			float threshold = freezeThreshold - 1.0f;//ensures never hit 0 baseSpeed
			return 1.0f - maxSlow * (frostStacks / threshold);
		}
	}
	
	protected void OnCollisionEnter(Collision c) {

		// Projectile damage is applied without the frozen doubling and without adding score.
		if (c.gameObject.tag == "Projectile") {
			BulletControl BC = c.gameObject.GetComponent<BulletControl>();
			hp-=BC.dmg;
			
			checkApplyIce(c.gameObject);

			startFlash ();
			checkHP ();
			BC.DestroyBullet();


		}
		
		if (c.gameObject.tag == "IceShield") {
			BulletControl BC = c.gameObject.GetComponent<BulletControl>();
			hp-=BC.dmg;
			
			checkApplyIce(c.gameObject);
			startFlash();
			checkHP();
		}
		
		if (c.gameObject.tag == "Player") {
			hp-=5;
			startFlash ();
			checkHP ();
		}
		
		if (c.gameObject.tag == "SplashDamage") {
			SplashDamage SD = c.gameObject.GetComponent<SplashDamage>();
			// Same once-per-splash rule as Enemy: a repeat hit from the same splash returns early.
			foreach (Object o in SD.hitlist) {
				if(this.Equals((Enemy)o))
				{
					Debug.Log("Already Hit");
					return;
				}
			}
			SD.hitlist.Add(this);
			hp-=SD.dmg;
			startFlash ();
			checkHP ();
		}
	}
	
	protected void checkApplyIce(GameObject g)
	{
	}
	
	public void startFlash() {
		if (!frozen) {
			flashBool = true;
			flashTimer = 0.05f;
			Renderer[] renderers = this.GetComponentsInChildren<Renderer>();
			foreach (Renderer c in renderers) {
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
	
	public void destroyEnemyBoom() {
		Instantiate (explode, transform.position, Quaternion.identity);
		Destroy (this.gameObject);
	}
	
	public virtual void checkHP()
	{
		// On death it picks the explosion by frozen state, adds score and rolls for a 5% power-up;
		// there is no kill record and no level-end check.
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
			
			
			if (UnityEngine.Random.value < 0.05)
			{
				Instantiate (powerUpDrop, transform.position, Quaternion.identity);
			}
			
			Destroy(this.gameObject);
		}
	}
}
