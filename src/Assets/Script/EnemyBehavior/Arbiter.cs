/*
 * Drives an enemy that turns to face the player's ship each frame. It closes in until it is within
 * orbitRadius, then strafes sideways around the ship and fires its first gun position every
 * ShotInterval seconds. While frozen it only thaws, and once frostStacks reaches zero it removes
 * its ice and plays its sound.
 */
using UnityEngine;
using Assets.Script.Weapons;

namespace Assets.Script.EnemyBehavior{
	class Arbiter : Enemy {
		public float ShotInterval = 4f;
		public float orbitRadius = 20f;
		public EnemyGun gun;
		public Transform[] gunPos;

		private float timer;
		private Vector3 finalVector;
		private Vector3 playerPos;
		
		protected GameObject player;

		// Use this for initialization
		void Start () {
			timer = 0;
			player = GameObject.Find ("Ship");
		}
		
		// Update is called once per frame
		void Update () {
			if (ScoreTracker.pause == true)
				return;
			if(!frozen){
				playerPos=player.transform.position;
				transform.LookAt (playerPos);

				if(Vector3.Distance(transform.position,playerPos) > orbitRadius)
					finalVector = Vector3.forward;
				else
					finalVector = Vector3.left;
				// Movement is scaled by frame time, moveSpeed and the slow factor from Enemy.
				transform.Translate (finalVector * Time.deltaTime * moveSpeed * calculateSlowFactor ());
				
				if (timer < ShotInterval)
					timer += Time.deltaTime;
				else {
					timer = 0;
					gun.fire(gunPos[0]);
				}
				
				defrostSelf();
				checkEnemyHurtFlash();
			}
			if (frozen) {
				defrostSelf ();
				if(frostStacks == 0){
					frozen = false;
					Destroy(myIce);
					audio.Play();
				}
			}
		
		}
	}
}
