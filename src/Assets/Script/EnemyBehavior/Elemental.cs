using UnityEngine;
using Assets.Script.Weapons;

namespace Assets.Script.EnemyBehavior
{
	/// <summary>
	/// Strafes sideways while facing the ship, fires every shotDelay seconds and cycles red, cyan
	/// and yellow every colorChange seconds. It ignores player shots whose weapon index matches the
	/// current colour.
	/// </summary>
	class Elemental : Enemy
	{
		private float timer;
		public float turnTime = 7f;
		public float colorChange = 3f;
		public float shotDelay = 2f;
		private Vector3 dir;
		private int color;
		public EnemyGun gun;
		public Transform[] gunPos;
		private GameObject player;
		
		// Use this for initialization
		void Start () {
			// Starting halfway through turnTime makes the first strafe half as long, so the enemy
			// swings around its entry point.
			timer = turnTime/2;
			dir = Vector3.left;
			color = 0;
			player = GameObject.Find ("Ship");
		}
		
		// Update is called once per frame
		void Update () {
			if(ScoreTracker.pause){
				return;
			}
			// Above z 30 it only flies in at triple speed, without firing or thawing.
			if (transform.position.z > 30) { // Move into the playing area if not.
				transform.Translate(Vector3.forward * Time.deltaTime * moveSpeed * 3 * calculateSlowFactor());
				checkEnemyHurtFlash();
			} 
			else {		
				if(!frozen)
				{
			
					transform.LookAt(player.transform.position);
					transform.Translate(transform.InverseTransformDirection(dir) * Time.deltaTime * moveSpeed * calculateSlowFactor());
					defrostSelf();
					checkEnemyHurtFlash();
					// Change color.
					if (timer % colorChange >= colorChange - Time.deltaTime) {
						// Colour index stays in 0 to 2, matching the three switch cases and being
						// compared with the selected weapon.
						color = (color + 1) % 3;
					}
					
					// Fire gun.
					if (timer % shotDelay >= shotDelay - Time.deltaTime) {
                        gun.fire(gunPos[0]);		
					}
					// If turnTime elapsed, change directions of movement.
					if (timer >= turnTime) {
						timer = 0f;
						dir *= -1;
					}
					// Increment timer.
					else {
						timer += Time.deltaTime;
					}
					
					// Change and apply color to material.
					Material m = this.gameObject.GetComponentInChildren<Renderer>().material;
					switch (color) {
					case 0:
						m.color= Color.red;
						break; 
					case 1:
						m.color= Color.cyan;
						break;
					case 2:
						m.color = Color.yellow;
						break;
					}
				}

				if(frozen)
				{
					defrostSelf();
					if(frostStacks == 0)
					{
						frozen = false;
						Destroy(myIce);
						audio.Play();
					}
				}
			}
		}
		
		protected void OnCollisionEnter(Collision c) {
			// If projectile and the current color is invincible to the projectile, ignore damage subroutine.
			if ((c.gameObject.tag == "Projectile" || c.gameObject.tag == "IceShield") && player.GetComponent<WeaponSelection>().selectedWeapon == color) {
				c.gameObject.GetComponent<BulletControl>().DestroyBullet();
				return;
			}
			base.OnCollisionEnter(c);
		}
	}
}
