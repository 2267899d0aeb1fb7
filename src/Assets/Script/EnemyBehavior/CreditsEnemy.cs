/*
 * Enemy used in the credits that takes hits only while its z is below 45. On death it explodes,
 * scores and may drop a power-up, then swaps its texture and clears its tag rather than being
 * destroyed.
 */
using System;
using UnityEngine;

namespace Assets.Script.EnemyBehavior
{
	class CreditsEnemy : Enemy
	{
		public Texture2D postMortem;
		
		protected void OnCollisionEnter(Collision c) {

			if(hp < 1)
			{
				// Once dead, collisions with this collider are switched off so later hits pass
				// through the remains.
				Physics.IgnoreCollision(collider, c.collider);
				return;
			}

			if(transform.position.z < 45){
				base.OnCollisionEnter(c);
			}
		}
		
		public override void checkHP()
		{
			if(hp < 1)
			{
				if(frozen)
				{
					Instantiate(iceExplode, transform.position, Quaternion.identity);
					frozen = false;
					frostStacks = 0;
					Destroy(myIce);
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
				gameObject.GetComponentInChildren<Renderer>().material.mainTexture = postMortem;
				tag = "Untagged";
			}
		}
	}
}
