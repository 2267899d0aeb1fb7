/*
 * Spins around its z axis while advancing until z reaches 25. After that it adds 2 to moveSpeed
 * every frame, so at 60 frames per second its speed grows by 120 each second. It destroys itself
 * below z -40.
 */
using UnityEngine;
using Assets.Script.Weapons;

public class DiveBomber : Enemy {
	
	// Update is called once per frame
	void Update () {
		if(ScoreTracker.pause){
			return;
		}
		if(!frozen)
		{
			Vector3 position=transform.position;
			if (position.z > 25) {//move like normal
				transform.Rotate(new Vector3(0,0,Time.deltaTime*100));
				transform.Translate(new Vector3(0,0,Time.deltaTime*moveSpeed));				
			}
			else if(transform.position.z < -40)
			{
				Destroy(this.gameObject);
			}
			else {//move like it is sprinting
				moveSpeed += 2;
				transform.Translate(new Vector3(0,0,Time.deltaTime*moveSpeed));					
			}
			defrostSelf();
			checkEnemyHurtFlash();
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
