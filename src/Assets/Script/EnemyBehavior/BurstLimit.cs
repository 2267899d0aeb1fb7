using UnityEngine;
using Assets.Script.Weapons;

namespace Assets.Script.EnemyBehavior
{
	/// <summary>
	/// Flies toward negative z, waits burstTime seconds, turns to the ship and fires numOfShots
	/// shots, then heads off toward lower z.
	/// </summary>
	class BurstLimit : Enemy
	{
		public EnemyGun gun;
		public Transform[] gunPos;
		public int numOfShots = 5;
		public float shotDelay = 0.2f;
		public float burstTime = 10f;
		private int bullets;
		private float timer;
		protected GameObject player;
		
		// Use this for initialization
		void Start () {
			bullets = 0;
			timer = 0f;
			player = GameObject.Find("Ship");
		}
		
		// Update is called once per frame
		void Update ()
		{
			if(ScoreTracker.pause){
				return;
			}
			if (!frozen)
			{
				transform.Translate(new Vector3(0, 0, -1)* Time.deltaTime * moveSpeed * calculateSlowFactor(), Space.World);

				// Burst timer for initial movement.
				if (timer < burstTime) {
					timer += Time.deltaTime;
				}
				// Fire burst of shots.
				else if (bullets < numOfShots) {
					transform.LookAt (player.transform.position);
					// True only on the frame where timer crosses a multiple of shotDelay, so one
					// shot per shotDelay. With 0.2 and a 0.016 frame, timer 0.39 gives a remainder
					// of 0.19, which is at least 0.184, so it fires.
					if (timer % shotDelay >= shotDelay - Time.deltaTime) {
                        gun.fire(gunPos[0]);
						bullets++;
					}
					timer += Time.deltaTime;
				}
				// After the burst, the enemy will fly away.
				else {
					transform.LookAt (new Vector3(transform.position.x, 0f, transform.position.z-10f));
				}
				defrostSelf();
				checkEnemyHurtFlash();
			}
			
			if(frozen)
			{
				defrostSelf();
				// Thawing is complete only when frost stacks reach zero; then the ice block is
				// removed.
				if(frostStacks == 0)
				{
					frozen = false;
					Destroy(myIce);
					audio.Play();
				}
			}
		}
	}
}
