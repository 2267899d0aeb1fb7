using System;
using UnityEngine;
using System.Collections;

/// <summary>
/// Friendly ally built on Enemy. Each lightning hit adds charge, and at chargeThreshold it chains
/// bolts to nearby enemies.
/// </summary>
public class FriendlyLightningRod : Enemy {
	public int charge;
	public int chargeThreshold;
	private int burstLimit = 4;
	private int burstCt;
	private bool burstbegin =false;
	public float shootDelay = 0.1f;
	private float shootTimer = 0f;
	public GameObject lightbolt;
	public float lightningRange = 20f;
	
	private float dist;
	public GameObject bullet;

	// Use this for initialization
	void Start () {
		this.renderer.light.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(ScoreTracker.pause){
			return;
		}
		checkEnemyHurtFlash();
		shootTimer += Time.deltaTime;
		
		// projectileType is set by the base collision handler; clearing it counts each lightning
		// hit once.
		if (projectileType == 1) { // If lightning.
			projectileType = 0;
			charge=charge+1;
		}

		if (charge >= chargeThreshold) {
			FullyCharged();
		}
		else{
			this.renderer.light.enabled = false;
		}
	}
	
	private void FullyCharged() {
		Enemy[] enemies = FindObjectsOfType(typeof(Enemy)) as Enemy[];
		System.Collections.ArrayList hitObjects = new System.Collections.ArrayList();
		
		Transform current = transform;
		bool fire = shootTimer >= shootDelay;

		// numHits is at most 2, so the chain reaches at most two enemies.
		int numHits = 1 + Mathf.Min(enemies.Length, 1);

		for (int i = 0; i < numHits; i++) {
		
			// Find index of closest that is still in range.
			Transform closest = null;

			float distance = 10000f;

			for (int j = 0; j < enemies.Length; j++) {
				// If enemy and j-th enemy isn't the same...
				if(enemies[j].tag == "Enemy" &&
				   enemies[j].name != "FriendlyLightningRod1" &&
				   enemies[j].name != "FriendlyLightningRod2" &&
				   enemies[j].name != "FriendlyLightningRod3")
				{
					dist = Vector3.Distance (current.position, enemies [j].transform.position);
						// Executes if distance b/w i-th and j-th object is closer than closest distance.
						//also makes sure target is actually within lightningRange
				
					if (dist < distance && 
						dist < lightningRange &&
					    enemies [j].transform != current &&
					    !hitObjects.Contains (enemies [j].transform)) {
							// Set current end point.
							closest = enemies [j].transform;
							distance = dist;
						}
				}
			}

			GameObject bulletTarget = null;

			// Light up at random range if nothing is in range, otherwise place a target on the closest enemy.
			if (closest == null) {
				this.renderer.light.enabled = true;
				this.renderer.light.range = UnityEngine.Random.Range(10,15);
			}
			else if (fire) {
				bulletTarget = Instantiate (bullet, closest.position, Quaternion.identity) as GameObject;
			}
			
			// Updates spark position and rotation if timer clock hits
			if (fire && bulletTarget != null) {
				shootTimer = 0f;

				// Spawn a lightbolt shooting at the bullet target.
				GameObject heldlight = Instantiate(lightbolt, transform.position, Quaternion.identity) as GameObject;
				LightningBolt lb = heldlight.GetComponent<LightningBolt>();
				lb.setPoints(current, bulletTarget.transform, (int)lightningRange);

				if (i == 0) {
					lb.audio.Play();
				}
				// Each bolt fired uses one charge, so firing stops once charge falls below the
				// threshold.
				charge--;
			}

			// Update current index.
			if (closest != null) {
				current = closest;
			}
		}
		
		burstCt--;
		if(burstCt==0)
		{
			shootTimer= shootDelay*4f;
		}
	}

	private void Kill() {
		hp = 0;
		checkHP ();
	}
}
