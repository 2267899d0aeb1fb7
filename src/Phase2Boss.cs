/*
 * Missile turret boss that waits for PhaseTwoBegin. It then refills hp by 5 per frame up to 250
 * with a sound. While active, it reports to the player ship, thaws, flashes and fires a volley
 * from every gun every wait seconds. At hp below 1, it tells the battleship to commence phase
 * three and calls checkHP from BossEnemy.
 */
using UnityEngine;
using Assets.Script.Weapons;

public class Phase2Boss : BossEnemy {
	/// <summary>
	/// Static, so all instances draw from one random sequence.
	/// </summary>
	private static System.Random rand = new System.Random();
	private float timer;
	public float wait = 2f;
	public float speed = 4f;
	
	private bool phase2;
	
	private GameObject player;

	private bool loadhp;

	public int MaxHealth = 250;
	
	public Transform[] gunPos;
	
	public GameObject bullet;

	public GameObject model;
	
	public AudioClip healthLoad;
	
	void Start () {
		player = GameObject.Find ("Ship");
	}
	// Update is called once per frame
	void Update () {

		if (!phase2)
			return;

		if (ScoreTracker.pause == true)
			return;



		if (hp < 250 && !loadhp) {
			hp += 5;
			audio.clip = healthLoad;
			audio.Play ();
			}

		else {
			loadhp = true;
			}


		if (hp < 1) {
			GameObject.Find ("BattleShip").SendMessage("commencePhaseThree");
			checkHP();
		}
		checkEnemyHurtFlash ();

		if (!phase2)
			return;
		
		if (ScoreTracker.pause == true)
			return;

		player.SendMessage ("BossHealthLoadMissileTurret");
		defrostSelf();
		checkEnemyHurtFlash ();
		// The firing animation is rewound once more than 1 second has passed since the last
		// volley.
		if (timer > 1f)
			model.animation.Rewind();

		if(timer < wait)
			timer += Time.deltaTime;
		
		else {
			fireMissiles();
			model.animation.Play();
			timer = 0;
		}
	}

	void fireMissiles()
	{	
		Quaternion randomAngle = new Quaternion ();

		for (int i = 0; i < gunPos.Length; i++) {
			// Each barrel keeps its own pitch. Yaw is a random whole degree from 90 to 269 and
			// roll from -90 to 89, since Next excludes the upper bound.
			randomAngle.eulerAngles = new Vector3 (gunPos[i].eulerAngles.x, rand.Next (90, 270), rand.Next (-90, 90));
			fireInDir (gunPos[i], randomAngle);
		}
		
	}

	void fireInDir(Transform gun, Quaternion angle)
	{
		((GameObject)Instantiate (bullet, gun.position, angle)).audio.Play();
	}

	void PhaseTwoBegin()
	{
		phase2 = true;
	}

}
