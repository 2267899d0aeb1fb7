/*
 * Camera for the hangar swarm cutscene. Each SwarmCinematic message advances a three-stage
 * timeline while the camera looks at WaveSpawner. The last stage eases the camera back to its
 * starting pose and tells WaveSpawner to destroyCinematic. The start pose and the offset to the
 * focus are captured in Awake.
 */
using UnityEngine;
using Assets.Script.EnemyBehavior;

public class BattleshipPhase3Cinematic : MonoBehaviour
{
	private bool catchSwarmCinematicBool;
	public float smooth;
	public float timer;
	private float duration = 15f;
	private GameObject focus;
	public Vector3 initialCameraPos;
	public Quaternion initialCameraRotation;
	private Vector3 relCameraPos;
	private float relCameraPosMag;
	public bool tractorBeamCue;
	
	void Awake()
	{
		// Saved so that the final stage and ZoomOut can return to this pose.
		initialCameraRotation = transform.rotation;
		initialCameraPos = transform.position;
		focus = GameObject.Find("WaveSpawner");
		relCameraPos = transform.position - focus.transform.position;
		relCameraPosMag = relCameraPos.magnitude - 0.1f;
	}
	
	void FixedUpdate ()
	{
	}
	
	void SwarmCinematic ()
	{
		Vector3 CameraFinalView = new Vector3(15f, 16.5f, 7.6f);
		Vector3 HackerToChopper = new Vector3(3f, 8.5f, -16f);
		// With duration 15, the stages run until 7 seconds, then until 11, then from 11 on. timer
		// grows only when a SwarmCinematic message is received, by that frame's deltaTime.
		if (timer < (duration - 8f)) {
			transform.position = Vector3.Lerp (transform.position, CameraFinalView, 0f * Time.deltaTime);
			transform.LookAt (focus.transform.position);
			timer += Time.deltaTime;
		} else if (timer < (duration - 4f)) {
			transform.position = Vector3.Lerp (transform.position, HackerToChopper, 1f * Time.deltaTime);
			transform.LookAt (focus.transform.position);
			timer += Time.deltaTime;
		} else {
			transform.position = Vector3.Lerp (transform.position, initialCameraPos, 1f * Time.deltaTime);
			transform.rotation = Quaternion.Slerp (transform.rotation, initialCameraRotation, Time.deltaTime);
			timer += Time.deltaTime;
			// Sent on every call once the timeline is past 11 seconds.
			GameObject.Find ("WaveSpawner").SendMessage ("destroyCinematic");
		} 
	}
	
	/// <summary>
	/// Eases back to the saved pose at twice the rate of the final swarm stage.
	/// </summary>
	void ZoomOut ()
	{
		transform.position = Vector3.Lerp (transform.position, initialCameraPos, 2f * Time.deltaTime);
		transform.rotation = Quaternion.Slerp (transform.rotation, initialCameraRotation, 2f * Time.deltaTime);
	}
	
	void SmoothLookAt ()
	{
		Vector3 relPlayerPos = focus.transform.position - transform.position;
		Quaternion lookAtRotation = Quaternion.LookRotation (relPlayerPos, Vector3.up);
	}
	
	void catchSwarmCinematic ()
	{
		catchSwarmCinematicBool = true;
	}
}
