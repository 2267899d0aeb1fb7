/*
 * Expanding collision sphere whose radius grows at scaleSpeed per second while its scale is held
 * at one. It stops colliding with anything except enemies and bosses, and as a respawn burst it
 * also removes enemy projectiles.
 */
using UnityEngine;
using System.Collections;

public class SplashDamage : DestroyAfterXseconds {

	public int dmg = 2;
	public float scaleSpeed = 15;
	private Vector3 scale = Vector3.one;
	public bool isRespawnBurst;
	private bool destroyColliderEarly;
	
	public ArrayList hitlist;
	// Use this for initialization
	new void Start () {
		hitlist = new ArrayList();
		// Only objects whose killTime is above 3 at Start switch their collider off once killTime
		// reads below 2.5.
		if(killTime > 3){
			destroyColliderEarly = true;
		}
	}
	
	// Update is called once per frame
	new void Update () {
		if(ScoreTracker.pause) return;
		incrementDestroy();
		if(collider.enabled){
			((SphereCollider)collider).radius += Time.deltaTime * scaleSpeed;
			if(killTime < 2.5 && destroyColliderEarly){
				collider.enabled = false;
			}
		}
		transform.localScale = scale;
	}
	
	void OnCollisionEnter(Collision c) {
		if(c.gameObject.tag != "Enemy" && c.gameObject.tag != "BossEnemy"){
			Physics.IgnoreCollision (c.collider, gameObject.collider);
		}
		if(isRespawnBurst && c.gameObject.tag == "eProjectile"){
			Destroy(c.gameObject);
		}
	}
}
