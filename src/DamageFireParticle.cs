using UnityEngine;

public class DamageFireParticle : MonoBehaviour {
	private GameObject player;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Damages only objects tagged Player, by sending them ParticleDamage.
	/// </summary>
	void OnParticleCollision(GameObject c){
		if(c.gameObject.tag == "Player"){
			player = c.gameObject;
			player.SendMessage("ParticleDamage");
		}
	}
}
