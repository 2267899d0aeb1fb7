/*
 * Runs camera cinematics by moving this object's transform. Awake records the starting pose and
 * looks up the battleship as the look-at focus and the player ship. OpeningCinematic advances a
 * timer through timed stages: a shaky approach, then a slow drift behind the player, then a return
 * to the starting pose. EndingCinematic and GameOverShift only set flags that FixedUpdate polls;
 * game over takes precedence over the ending.
 */
using UnityEngine;

public class BattleshipOpeningCinematic : MonoBehaviour {

	private bool catchSwarmCinematicBool;
	public float smooth;
	private GameObject focus;
	private GameObject player;
	public Vector3 initialCameraPos;
	public Quaternion initialCameraRotation;
	public float timer;
	public float timer2;
	bool end = false;
	public GameObject fadeOutBlock;
	public Light AdditiveScreenWipe;
	bool catchGameOver = false;
	/// <summary>
	/// Opening stages are measured against this: with 20, the drift stage lasts until the timer
	/// reaches 17 seconds.
	/// </summary>
	private float duration = 20;

	// Use this for initialization
	void Awake () {
		// The pose is captured before any cinematic moves the camera, so the final opening stage
		// and the ending shake can return to it.
		initialCameraRotation = transform.rotation;
		initialCameraPos = transform.position;
		focus = GameObject.Find ("BattleShip");
		player = GameObject.Find ("Ship");
	}
	
	
	void FixedUpdate () {
	
		if(catchGameOver){
			ExecuteGameOver();
		}
		
		// Once both flags are set, the !catchGameOver test leaves only the game-over branch
		// running.
		if(end && !catchGameOver) {
			EndingCinematicScene();
			
		}
	}
	
	void OpeningCinematic () {
		// Both targets are recomputed on every call from the player's current position, so they
		// follow the ship. SpinUp is 20 below and 16 ahead on z; backview is 4 above and 18
		// behind.
		Vector3 SpinUp = new Vector3(player.transform.position.x, player.transform.position.y - 20f, player.transform.position.z +16f);
		Vector3 backview = new Vector3(player.transform.position.x, player.transform.position.y + 4f, player.transform.position.z -18);
		if(timer<4) {
			GameObject.Find("Ship").SendMessage("disableShipControl");
			// Each call covers a fraction (2.5 × deltaTime) of the remaining distance toward a
			// target jittered by up to 10 units per axis, so the camera shakes while closing in.
			transform.position = Vector3.Lerp(transform.position, new Vector3(SpinUp.x+Random.Range(-10f,10f),SpinUp.y+Random.Range(-10f,10f),SpinUp.z+Random.Range(-10f,10f)), 2.5f*Time.deltaTime);
			transform.LookAt(focus.transform.position);
			timer+=Time.deltaTime;		
		}
		else if(timer<2) {
			GameObject.Find("Ship").SendMessage("disableShipControl");
			transform.position = Vector3.Lerp(transform.position, SpinUp, smooth*Time.deltaTime);
			transform.LookAt(focus.transform.position);
			timer+=Time.deltaTime;
		}
		else if(timer<duration-3) {
			GameObject.Find("Ship").SendMessage("disableShipControl");
			// The small 0.2 factor makes this a slow drift toward the view behind the player.
			transform.position = Vector3.Lerp(transform.position, backview, .2f*Time.deltaTime);
			transform.LookAt(focus.transform.position);
			timer+=Time.deltaTime;
		}
		else {	
			GameObject.Find("Ship").SendMessage("enableShipControl");
			transform.position = Vector3.Lerp(transform.position, initialCameraPos, smooth*Time.deltaTime);
			transform.rotation = Quaternion.Slerp(transform.rotation, initialCameraRotation , Time.deltaTime);
			timer+=Time.deltaTime;
		}
	}
	
	void EndingCinematicScene() {
			Debug.Log ("endingcaught");
			if (timer2 < 5){
				timer2 += Time.deltaTime;
			}
			else {
				// The position is set directly, not lerped, so every step jumps to a new spot
				// within ±3 units of the starting position.
				transform.position = new Vector3(initialCameraPos.x + Random.Range(-3f, 3f), initialCameraPos.y + Random.Range(-3f, 3f), initialCameraPos.z + Random.Range(-3f, 3f));
				AdditiveScreenWipe.intensity += 0.1f;
				if(AdditiveScreenWipe.intensity == 8) {
					fadeOutBlock.SendMessage("FadeOut");
				}
			}
			
	}
	
	void EndingCinematic() {
		end = true;
	}
	
	void GameOverShift() {
		catchGameOver = true;
	}
	
	void ExecuteGameOver() {
		// Runs on every physics step once the flag is set, so FadeIn is re-sent and the camera
		// stays pinned to this fixed pose.
		fadeOutBlock.SendMessage("FadeIn");
		transform.position = new Vector3(-123.8366f, -72.24876f, 200.9675f);
		transform.rotation = Quaternion.Euler(342.868f, 155f, 357.7807f);
	}
}
