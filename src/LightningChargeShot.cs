/*
 * Lightning charge shot that sits on its gun while Space is held, sparking every 0.2 s and sizing
 * a target marker to its strike range. On release it strikes every enemy in that range at once.
 * fire spawns a hit object on each target and a LightningBolt from this shot to it, and Update
 * then releases the gun and destroys the shot.
 */
using UnityEngine;
using System.Collections;

public class LightningChargeShot : ChargeShot {
	public GameObject bullet;
	public GameObject lightbolt;
	public GameObject lightningsparks;
	public GameObject targetCube;
	
	private float sparkTimer;
	
	void Update () {
		if(ScoreTracker.pause) return;
		if(charging){
			sparkTimer += Time.deltaTime;
			if(sparkTimer > 0.2f){
				sparkTimer = 0;
				Instantiate(lightningsparks, transform.position, Quaternion.identity);
			}
			// The marker width is twice the strike radius: level 0 gives 30 for a 15-unit range.
			if(targetCube != null)targetCube.transform.localScale = new Vector3(2 * (level * 5+15), 0.01f, 2 * (level * 5+15));
			transform.position = tracker.position;
			transform.rotation = Quaternion.identity;
			if(!Input.GetKey(KeyCode.Space) && charging)
			{
				Debug.Log("FIRE");
				fire();
				releaseMotherGun();
				if(audio.isPlaying){
					// fire plays the launch sound only when an enemy was hit, so a shot with no
					// targets is destroyed at once, while a shot that hit waits 2 s for the sound.
					Destroy(gameObject, 2f);
				}else{
					Destroy(gameObject);	
				}
			}
		}
	}
	
	private void fire(){
		Enemy[] enemyList = FindObjectsOfType(typeof(Enemy)) as Enemy[];
		
		charging = false;
		float lightningRange = level * 5 + 15;

		ArrayList hitlist = new ArrayList();
		
		Transform target = null;
		Transform source = transform;
		
		light.enabled = false;
		
		Destroy(targetCube);
		
		for(int i = 0; i < enemyList.Length; i++){
			float dist = Vector3.Distance(source.position, enemyList[i].transform.position);
			// hitlist keeps each enemy from being struck twice, and the source check skips a match
			// on this object's own transform.
			if(dist < lightningRange && enemyList[i].transform != source && !hitlist.Contains(enemyList[i].transform)){
				target = enemyList[i].transform;
				// At level 2 the lightning weapon level is reset to 0 and each strike is a wide
				// overdrive burst.
				if(level > 1){
					ScoreTracker.weaponLevels[2] = 0;
				}
				GameObject bolt = null;
				hitlist.Add(target);
				if(level>1){
					bolt = (GameObject)Instantiate(overdriveBurst, target.position, Quaternion.identity);
					GameObject lt = (GameObject)Instantiate(lightbolt, transform.position, Quaternion.identity);
					LightningBolt l = lt.GetComponent<LightningBolt>();
					l.setPoints(transform, bolt.transform, 10); 
				}else{
					bolt = (GameObject)Instantiate(bullet, target.position, Quaternion.identity);
					GameObject lt = (GameObject)Instantiate(lightbolt, transform.position, Quaternion.identity);
					LightningBolt l = lt.GetComponent<LightningBolt>();
					l.setPoints(transform, bolt.transform, 4 + level * 2); 
					l.audio.Play();
				}
				audio.clip = chargeLaunchSound;
				audio.Play();
			}
		}
	}
}
