/*
 * Ice charge shot that grows while following its gun until Space is released, then flies forward
 * as a shield whose hit points are worn down by enemy bullets and enemies. Update switches from
 * tracking to flight once fire runs. Collisions subtract damage, and checkHP destroys the shield
 * at zero or below.
 */
using UnityEngine;

public class IceChargeShield : ChargeShot {
	public GameObject iceChargeShot;
	public int hp;
	// Use this for initialization
	void Start () {
		// Start runs before the first Update, after the gun has set level, so level 0 gives 6 hp
		// and level 2 gives 10.
		hp = 6 + 2 * level;
		charging = true;
		scale = Vector3.one * startScale;
		transform.localScale = scale;
	}
	
	// Update is called once per frame
	void Update () {
		if(ScoreTracker.pause) return;
		if(charging){
			transform.position = tracker.position;
			transform.rotation = Quaternion.Euler(0, tracker.eulerAngles.y, tracker.eulerAngles.z);
			if(transform.localScale.x < maxScale){
				transform.localScale += Vector3.one * Time.deltaTime * chargeRate;
			}
			if(!Input.GetKey(KeyCode.Space))
			{
				Debug.Log("FIRE");
				fire();
			}
			
		}else{
			transform.Translate(moveDir * Time.deltaTime * moveSpeed);
			incrementDestroy();
		}
	}

	public void fire(){
		// At level 2 this resets the ice weapon level to 0, spawns an IceDrill and destroys
		// this shield, spending the upgrade.
		if(level > 1){
			ScoreTracker.weaponLevels[1] = 0;
			this.level = 0;
			IceDrill tempBeam = (Instantiate(overdriveBurst, transform.position, Quaternion.identity) as GameObject).GetComponent<IceDrill>();
			tempBeam.tracker = tracker;
			DestroyBullet();
		}
		
		releaseMotherGun();
		
		charging = false;
		audio.clip = chargeLaunchSound;
		audio.Play();
		// The x component is dropped, so the flight keeps to the y and z axes of the shield's
		// facing.
		moveDir = new Vector3(0, transform.forward.y, transform.forward.z);
	
	}
	
	void OnCollisionEnter(Collision c) {
		//enemy bullets
		if(c.gameObject.tag == "eProjectile"){
			BulletControl enemyBullet = c.gameObject.GetComponent<BulletControl>();
			hp -= enemyBullet.dmg;
			checkHP();
			Debug.Log (hp);
			enemyBullet.DestroyBullet();
		}else if(c.gameObject.tag == "Enemy") {
			Enemy enemy = c.gameObject.GetComponent<Enemy>();
			hp -= enemy.hp;
			checkHP();
		}
	}
	public virtual void checkHP(){
		if(hp < 1){
			DestroyBullet();
		}
	}
}
