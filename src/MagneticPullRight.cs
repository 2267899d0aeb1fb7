/*
 * Runs one 20-second claw cycle while pinned in place. For 15 seconds it swings both joints open,
 * switching the magnet space on once the upper joint is within 1 degree of open. For the last 5
 * seconds it turns the magnet space off, sends normalize to the Ship once and swings the joints
 * back to the saved rotations. It then resets phaseTimer and disables itself, so something else
 * must re-enable it for another cycle.
 */
using UnityEngine;

public class MagneticPullRight : MonoBehaviour {
	public GameObject jointUpper;
	public GameObject jointLower;
	public Collider MagnetTriggerRight;
	public Collider MagnetClone;
	public GameObject MagnetSpace;
	public GameObject Clamp;
	public float speed = 1.0f;
	public float phaseTimer;
	private bool magnetOn = true;
	private float phaseDuration = 20;
	public GameObject upperPosSaved;
	public GameObject lowerPosSaved;
	private Vector3 posSaved;
	protected GameObject player;
	private bool normalized;
	
	// Use this for initialization
	void Start () {
		posSaved = transform.position;
		player = GameObject.Find ("Ship");
	}
	
	// Update is called once per frame
	void Update () {
		if(ScoreTracker.pause){
			return;
		}
		// Resetting the position every frame keeps the claw fixed where it started.
		transform.position = posSaved;
		if (phaseTimer < 5) {
						normalized = false;
						phaseTimer += Time.deltaTime;
						OpenClaw ();
				} else if (phaseTimer < phaseDuration - 5) {
						phaseTimer += Time.deltaTime;
						magnetOn = false;
						OpenClaw ();
				} else if (phaseTimer < phaseDuration) {
						phaseTimer += Time.deltaTime;
						magnetOn = false;
						MagnetSpace.SetActive (false);
						
						if(!normalized)
						{
							player.SendMessage("normalize");
							normalized = true;
						}
						//close claw
						jointLower.transform.rotation = Quaternion.Slerp(jointLower.transform.rotation, lowerPosSaved.transform.rotation, Time.deltaTime*5);
						jointUpper.transform.rotation = Quaternion.Slerp(jointUpper.transform.rotation, upperPosSaved.transform.rotation, Time.deltaTime*5);
				} else {
						phaseTimer=0;
						this.enabled=false;
				}
	}
	
	void OpenClaw() {
		Quaternion turnLeft=Quaternion.Euler(0.0f, 90.0f, 0.0f);
		Quaternion turnRight=Quaternion.Euler(0.0f, 270.0f, 0.0f);
		jointUpper.transform.rotation = Quaternion.Slerp(jointUpper.transform.rotation, turnLeft, Time.deltaTime*speed);
		jointLower.transform.rotation = Quaternion.Slerp(jointLower.transform.rotation, turnRight, Time.deltaTime*speed);
		// Slerping by a fraction each frame only approaches the target, hence the 1 degree
		// tolerance. In the second phase magnetOn is cleared each frame before this call, so the
		// activation repeats while the claw stays open.
		if(Quaternion.Angle(jointUpper.transform.rotation, turnLeft) <= 1 && magnetOn == false) {
			magnetOn = true;
			MagnetSpace.SetActive(true);
			MagnetClone = MagnetSpace.GetComponent<Collider> ();
		}
	}

	/// <summary>
	/// Returns the magnet collider captured on activation, or whatever MagnetClone held before
	/// that.
	/// </summary>
	public Collider GetPrefab() {
        return MagnetClone;
	}
}
