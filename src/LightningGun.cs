/*
 * Runs the lightning weapon's bursts of single bolts and the charge shot that follows them.
 * checkFire arms a burst and fires when shootTimer has run out, while update counts the timer down
 * and clears burstbegin when both keys are up. fire aims each bolt at the nearest enemy within
 * range of the front gun.
 */
using UnityEngine;

public class LightningGun : Weapon
{
	private int burstCt;
	private bool burstbegin;
	private float shootTimer;
	
	public GameObject lightbolt;
	private int burstLimit = 4;
	public float shootDelay = 0.1f;
	public float lightningRange = 5f;
	
	public override void checkFire(Transform[] guns){
		if(Input.GetKeyDown(KeyCode.Space) || (Input.GetKeyDown (KeyCode.W)  && charginShot == null)){
			burstbegin = true;
			burstCt = burstLimit;
		}
		//fire
		if(shootTimer <= 0){
			if(burstCt > 0){
				shootTimer = shootDelay;
				fire(guns);
			}else{
				//sparks
				if(burstbegin){
					charging = true;
					charginShot = ((GameObject)Instantiate(chargeBullet, guns[(int)Gun.Front].position, guns[(int)Gun.Front].rotation)).GetComponent<ChargeShot>();
					charginShot.tracker = guns[(int)Gun.Front];
					charginShot.setMotherGun(this);
					charginShot.level = ScoreTracker.weaponLevels[2];
					burstbegin = false;
				}
				shootTimer = 0;
			}
		}
	}
	public override void update(){
		if(shootTimer > 0)shootTimer -= Time.deltaTime;
		if(!Input.GetKey (KeyCode.Space) && !Input.GetKey(KeyCode.W)){
			burstbegin = false;
			if(shootTimer > shootDelay)shootTimer -= shootDelay;
		}
	}
	public override string getName(){
		return "Lightning Gun";
	}
	protected override void fire(Transform[] guns)
	{
		//find closest target
		Enemy[] enemyList = FindObjectsOfType(typeof(Enemy)) as Enemy[];
		// Range grows by 5 per weapon level from a base of 15 and replaces any inspector value, so
		// level 2 reaches 25.
		lightningRange = ScoreTracker.weaponLevels[2] * 5 + 15;
		
		Transform target = null;
		Transform source = guns[(int)Gun.Front];
		float bestLength = 10000;
		for(int i = 0; i < enemyList.Length; i++){
			float dist = Vector3.Distance(source.position, enemyList[i].transform.position);
			// Keeps the closest enemy strictly inside range; 10000 only serves as the first
			// distance to beat.
			if(dist < bestLength && dist < lightningRange && enemyList[i].transform != source){
				bestLength = dist;
				target = enemyList[i].transform;
			}
		}
		
		GameObject bolt = null;
		if(target == null){
			// With no enemy in range, the bolt ends at full range straight ahead of the front gun.
			bolt = (GameObject)Instantiate(bullet, source.position + source.forward * lightningRange, Quaternion.identity);
		}else{
			bolt = (GameObject)Instantiate(bullet, target.position, Quaternion.identity);
		}
		
		GameObject lt = (GameObject)Instantiate(lightbolt, source.position, Quaternion.identity);
		LightningBolt l = lt.GetComponent<LightningBolt>();
		l.setPoints(source, bolt.transform, 2 + 2 * ScoreTracker.weaponLevels[2]); 
		l.audio.Play();
		burstCt --;
		
		// After four bolts, holding W starts another burst after three delays; otherwise the pause
		// is four delays, and the next check may spawn the charge shot.
		if(burstCt == 0){
			if(Input.GetKey(KeyCode.W)){
				shootTimer = shootDelay * 3;
				burstCt = burstLimit;
			}else{
				shootTimer = shootDelay * 4;
			}
		}
	}
}
