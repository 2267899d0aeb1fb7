/*
 * Faces the player every frame and moves along a fixed world direction: sideways at leftRightSpeed
 * and toward -z at moveSpeed. The sideways part flips every reverseTime seconds.
 */
using UnityEngine;
using Assets.Script.Weapons;

public class EnemyStrafer : Enemy {
	
	private Vector3 direction;
	private float timer;
	private GameObject player;
	public float leftRightSpeed = 5;
	public float reverseTime = 2;
	
	
	// Use this for initialization
	void Start () {
		direction = new Vector3 (-leftRightSpeed, 0, -1 * moveSpeed);
		// Starting halfway gives a half-length first leg so the sweep stays centred: with
		// reverseTime 2, the first flip comes after 1 second and then every 2 seconds.
		timer = reverseTime / 2;
		player = GameObject.Find ("Ship");
	}
	
	// Update is called once per frame
	void Update () {
		if(ScoreTracker.pause){
			return;
		}
		if(!frozen)
		{
			transform.LookAt(player.transform.position);
			// InverseTransformDirection undoes the LookAt rotation, so the self-space Translate
			// follows world axes.
			transform.Translate(transform.InverseTransformDirection(direction) * Time.deltaTime);
			// If reverseTime elapsed, change directions of movement.
			if (timer >= reverseTime) {
				direction.x *= -1;
				timer = 0f;
			}
			// Increment timer.
			else {
				timer += Time.deltaTime;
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
