/*
 * Moves the boss battleship through a scripted course. It starts with an opening sweep from out of
 * frame to the first phase position, then glides to the phase-two, phase-three and final positions
 * as commencePhaseTwo, commencePhaseThree and commencePhaseFinal messages arrive. Distance checks
 * in Update send messages to the missile wall, both hangar doors and the control tower. After a
 * GameOverScreen message, tearitdown latches and every later frame runs a timed explosion and fade
 * sequence that ends the level in ScoreTracker. Each move is a Lerp toward a fixed point, so the
 * ship eases in and never fully arrives, which is why arrivals use small distance tolerances.
 */
using UnityEngine;

public class BattleshipBoss : MonoBehaviour {
	
	/// <summary>
	/// Fixed world waypoints; the phase positions step down the z axis from 145 to -130 as the
	/// fight advances.
	/// </summary>
	private Vector3 outOfFramePos = new Vector3(75.6f, 36f, -145f);
	private Vector3 inFramePos = new Vector3(75.6f, 36f, 140f);
	private Vector3 overHeadPosOutofFrame = new Vector3(0, 35, -143);
	private Vector3 overHeadPosInFrame = new Vector3(0, 35f, 125f);
	private Vector3 phase1Pos = new Vector3(0, -13, 145);
	private Vector3 phase2Pos = new Vector3(0, -12, 75);
	private Vector3 phase3Pos = new Vector3(0, -12, 5);
	private Vector3 phaseFinalPos = new Vector3(0, -12, -130);
	/// <summary>
	/// Set by the commence handlers; each later phase clears the one before it, so only one glide
	/// runs per frame.
	/// </summary>
	private bool catchPhaseTwo;
	private bool catchPhaseThree;
	private bool catchPhaseFinal;
	private bool starting;
	private bool stopOutofFrame;
	private GameObject Camera;
	private GameObject MissileWall;
	public GameObject fadeOutCard;
	public GameObject dummyPlayer;
	public GameObject model;
	public GameObject thanks;
	public GameObject[] FinalExplosionSet;
	public GameObject[] Pieces;

	/// <summary>
	/// Once set, Update skips all phase logic and runs only the teardown.
	/// </summary>
	private bool tearitdown;

	
	/// <summary>
	/// Elapsed seconds of the teardown sequence; only GameOverScreen advances it.
	/// </summary>
	public float timer;


	public Light CameraLight;
	public GameObject blackFadeOut;
	
	private Color tempcolor;

	public GameObject TerrainPrime1;
	public GameObject TerrainPrime2;
	public GameObject TerrainPrime3;

	public int level;
	public string nextLevel;
	public string currentLevel;

	private bool fired;
	private bool fired2;

	void Start () {

		MissileWall = GameObject.Find ("MissleWall");

		MusicHandler music = (MusicHandler) FindObjectOfType(typeof(MusicHandler));
		music.PlayBossMusic ();

		//other level/scene empty game object information
		ScoreTracker.level = 6;
		ScoreTracker.currentLevel = "BattleshipBoss";
		ScoreTracker.nextLevel = "credits";

		// dummyPlayer stays hidden until the teardown timeline reaches 4 seconds.
		dummyPlayer.SetActive (false);
		starting = true;
		transform.position = overHeadPosOutofFrame;
		Camera = GameObject.Find ("MainCameraPrefab");
	}

	void Update () {
		if (ScoreTracker.pause == true)
			return;

		if (!tearitdown) {
			//transit to phase one first:

			if (starting && Vector3.Distance (transform.position, phase1Pos) > 2f) {
				// Runs while starting and still more than 2 units from phase1Pos, and the camera
				// is sent OpeningCinematic on each such frame.
				Opening ();
				Camera.SendMessage ("OpeningCinematic");
			}
			
			else if(!catchPhaseTwo && !catchPhaseThree && !catchPhaseFinal) {
				// Once the opening ends and no phase flag is set, this runs every frame, so Begin
				// is sent to the thruster port repeatedly.
				commencePhaseOne ();
			}
			
			// Each phase glide continues until the ship is within 0.05 units of its target.
			if(catchPhaseTwo && Vector3.Distance(transform.position, phase2Pos) > 0.05f){
				PhaseTwo();
			}
			
			if(catchPhaseThree && Vector3.Distance(transform.position, phase3Pos) > 0.05f){
				PhaseThree();
			}
			
			if(catchPhaseFinal && Vector3.Distance(transform.position, phaseFinalPos) > 0.05f){
				Ending();
			}

			//Support closing the missle wall once the ship passes the threshold
			if(!catchPhaseThree && Vector3.Distance(transform.position, phase2Pos) < 10f){
				// Sent on every frame the condition holds, not just once.
				MissileWall.SendMessage("PhaseTwoBegin");
			}

			//send unleashthehounds signal to the doors
			if(Vector3.Distance(transform.position, phase3Pos) <= 1f){
				// Both doors receive UnleashTheSwarm on each frame the ship is within 1 unit of
				// phase3Pos.
				GameObject.Find("HangarBayDoor1").SendMessage("UnleashTheSwarm");
				GameObject.Find("HangarBayDoor2").SendMessage("UnleashTheSwarm");
			}

			//meaning it caught it: send message to control tower.
			if(Vector3.Distance(transform.position, phaseFinalPos) <= 0.05f){
				// The tower's Protect handler starts its health refill and fight, and it keeps
				// being sent while the ship rests here.
				GameObject.Find ("ControlTower").SendMessage("Protect");
			}
		} else {
			// Runs every frame after the latch, which drives the teardown timeline.
			GameOverScreen();
		}
	}
	
	void commencePhaseOne()
	{
		starting = false;
		GameObject.Find ("ThrusterPort").SendMessage ("Begin");
	}

	/// <summary>
	/// Message handlers that set the flags Update reads to start the next glide.
	/// </summary>
	void commencePhaseTwo()
	{
		catchPhaseTwo = true;
	}
	
	void commencePhaseThree()
	{	
		Debug.Log ("phase3 caught");
		catchPhaseTwo = false;
		catchPhaseThree = true;
	}
	
	void commencePhaseFinal()
	{
		Debug.Log ("phasefinal caught");
		catchPhaseThree = false;
		catchPhaseFinal = true;
	}

	void Opening()
	{

		// The opening has two stages. The ship first eases toward overHeadPosInFrame at 0.2 per
		// second of frame time until it is within 20 units. Then stopOutofFrame latches and it
		// eases toward phase1Pos at 0.5.
		if (stopOutofFrame == false && Vector3.Distance(transform.position, overHeadPosInFrame) > 20f) 
			gameObject.transform.position = Vector3.Lerp (transform.position, overHeadPosInFrame, Time.deltaTime * 0.2f);

		else
		{
			stopOutofFrame = true;
			gameObject.transform.position = Vector3.Lerp (transform.position, phase1Pos, Time.deltaTime * 0.5f);
		}
	}
	
	void PhaseTwo()
	{
		starting = false;
		gameObject.transform.position = Vector3.Lerp (transform.position, phase2Pos, Time.deltaTime);
	}

	void PhaseThree()
	{
		catchPhaseTwo = false;
		gameObject.transform.position = Vector3.Lerp (transform.position, phase3Pos, Time.deltaTime);
        }
	
	void Ending()
	{
		catchPhaseThree = false;
		gameObject.transform.position = Vector3.Lerp (transform.position, phaseFinalPos, Time.deltaTime);
	}

	void GameOverScreen()
	{
		// Latched here, so later frames skip the phase logic.
		tearitdown = true;

		Camera.SendMessage ("GameOverShift");
		if (dummyPlayer.activeSelf == true) {
			dummyPlayer.transform.position = Vector3.Lerp (dummyPlayer.transform.position, new Vector3(-120f, -72f, 192.75f), Time.deltaTime * 1.4f);
				}

		// Shows the broken pieces and hides the intact model; Pieces[0] is active after one pass,
		// so the loop ends there.
		while(Pieces[0].activeSelf == false){
			Pieces[5].SetActive(true);
			Pieces[4].SetActive(true);
			Pieces[3].SetActive(true);
			Pieces[2].SetActive(true);
			Pieces[1].SetActive(true);
			model.SetActive(false);
			Pieces[0].SetActive(true);
			}

		fadeOutCard.SendMessage("FadeIn");
		CameraLight.range = 0f;
		// Timeline in seconds: explosion pairs at 0, 1 and 1.5; single ones at 4, 4.5, 4.75 and 5,
		// with dummyPlayer shown at 4.5. It holds until 9, then stops terrain and explosions 6–9
		// and starts victory music until 17, runs the black fade until 20, then ends the level.
		if (timer < 1f) {
			timer+= Time.deltaTime;
			FinalExplosionSet [0].SetActive (true);
			FinalExplosionSet [1].SetActive (true);
		} 
		
		else if (timer < 1.5f) {
			timer+= Time.deltaTime;
			FinalExplosionSet [2].SetActive (true);
			FinalExplosionSet [3].SetActive (true);
		} 
		else if (timer < 3f) {
			FinalExplosionSet [4].SetActive (true);
			FinalExplosionSet [5].SetActive (true);
			timer+= Time.deltaTime;
		}
		else if (timer < 4f) {
			timer+= Time.deltaTime;
			FinalExplosionSet [6].SetActive (true);
		}
		else if (timer < 4.5f) {
			timer+= Time.deltaTime;
			FinalExplosionSet [7].SetActive (true);
			dummyPlayer.SetActive(true);
		}
		else if (timer < 4.75f) {
			timer+= Time.deltaTime;
			FinalExplosionSet [8].SetActive (true);
		}
		else if (timer < 5f) {
			timer+= Time.deltaTime;
			FinalExplosionSet [9].SetActive (true);
		}
		else if (timer < 9f) {
			timer+=Time.deltaTime;
		}
		else if (timer < 17f) {
			timer+= Time.deltaTime;
			for(int i = 6; i<10; i++){
				GameObject.Find("TerrainPrime").GetComponent<MoveDownScript>().enabled = false;
				FinalExplosionSet[i].GetComponent<ParticleSystem>().Pause();
			}

			thanks.SendMessage("FadeOut");
			MusicHandler music = (MusicHandler) FindObjectOfType(typeof(MusicHandler));
			// fired stops the victory track from being restarted on each frame of this band.
			if(music.audio.clip != music.victorySong && fired==false){
				music.PlayVictoryMusic();
				fired = true;
			}

		}	
		else if (timer < 20f) {
				timer+= Time.deltaTime;
				 blackFadeOut.SendMessage("FadeOut");
				}

		else {
			// fired2 makes the level-end write happen once, though this branch runs every frame
			// after 20 seconds.
			if(fired2==false){
			       ScoreTracker.level = 7;
			       ScoreTracker.levelEnd = true;
			       fired2=true;
			}
		}
	}
}
