/*
 * Boss tower that stays idle until a Protect message arrives. It then refills hp by 2 per frame up
 * to 120 with a sound, reports to the player ship and thaws and flashes through BossEnemy. At hp
 * below 1 it cues the camera's ending cinematic and runs a timed chain of explosions and a fade.
 * After 8 seconds it sends the battleship GameOverScreen and destroys itself and the player ship.
 */
using UnityEngine;
using Assets.Script.Weapons;

public class ControlTowerBehavior : BossEnemy {

	public float timer;

	public GameObject explode1;

	public GameObject FadeOutBlock;

	public GameObject Fire1;
	public GameObject Fire2;
	public GameObject Fire3;
	public GameObject Fire4;
	public GameObject Smoke;

	public int MaxHealth = 120;

	private bool startTheEnd;
	private bool loadhp;

	private GameObject MainCameraPrefab;
	private GameObject Battleship;
	private GameObject player;

	public AudioClip healthLoad;

	void Start(){
		MainCameraPrefab = GameObject.Find ("MainCameraPrefab");
		Battleship = GameObject.Find ("BattleShip");

		player = GameObject.Find("Ship");
	}

	void Update(){
		// Checked before pause, so an inactive tower does nothing at all.
		if (!startTheEnd)
			return;

		if (ScoreTracker.pause == true)
			return;

		// loadhp latches on the first frame hp reaches 120, so later damage is never refilled;
		// from 0 the refill takes 60 frames.
		if (hp < 120 && !loadhp) {
			hp += 2;
			audio.clip = healthLoad;
			audio.Play ();
			}

		else {
			loadhp = true;
			}
			
		player.SendMessage ("BossHealthLoadControlTower");
		defrostSelf();
		checkEnemyHurtFlash ();
		// Runs every frame once hp is below 1, which is what advances BeginExplosion's timer.
		if(hp < 1) {
			MainCameraPrefab.SendMessage("EndingCinematic");
			BeginExplosion();
		}
	}

	void Protect()
	{
		startTheEnd = true;
	}

	void BeginExplosion()
	{
		// Fires and smoke start and an explosion spawns on every frame until 1 second. Explosions
		// then spawn at shifted offsets in one-second bands until 5 seconds, and the fade runs
		// until 8.
		if (timer < 1f) {

			Fire1.GetComponent<ParticleEmitter>().emit = true;
			Fire2.GetComponent<ParticleEmitter>().emit = true;
			Fire3.GetComponent<ParticleEmitter>().emit = true;
			Fire4.GetComponent<ParticleEmitter>().emit = true;
			Smoke.SetActive(true);

			Instantiate(explode1, new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z), Quaternion.identity);
			timer+= Time.deltaTime;
		}
		
		else if (timer < 2f) {
			Instantiate(explode1, new Vector3(this.transform.position.x + 10, this.transform.position.y, this.transform.position.z - 10), Quaternion.identity);
			timer+= Time.deltaTime;
		} 
		else if (timer < 3f) {
			Instantiate(explode1, new Vector3(this.transform.position.x - 10, this.transform.position.y, this.transform.position.z + 3), Quaternion.identity);
			timer+= Time.deltaTime;
		} 
		else if (timer < 4f) {
			Instantiate(explode1, new Vector3(this.transform.position.x - 5, this.transform.position.y, this.transform.position.z + 15), Quaternion.identity);
			timer+= Time.deltaTime;
		} 
		else if (timer < 5f) {
			Instantiate(explode1, new Vector3(this.transform.position.x + 10, this.transform.position.y, this.transform.position.z + 5), Quaternion.identity);
			timer+= Time.deltaTime;
		}
		else if (timer <= 8f) {
			FadeOutBlock.SendMessage("FadeOut");
			timer+= Time.deltaTime;
		}
		else if (timer > 8f){
			// The battleship's GameOverScreen latches its teardown, so one message is enough.
			Battleship.SendMessage ("GameOverScreen");
			Destroy(this.gameObject);
			Destroy (player);
		}
	}
}
