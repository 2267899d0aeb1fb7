/*
 * Left hangar door. On UnleashTheSwarm it starts the swarm cutscene on WaveSpawner and the main
 * camera, plays the door animation once and eases the door toward its open position. Once within 1
 * unit, it disables both its own script and the right door's script.
 */
using UnityEngine;

public class HangarBayDoorLeft : MonoBehaviour {


	private bool catchUnleashTheSwarm;
	public GameObject door;
	private bool singleIteration;

	private float duration = 20f;

	private float timer;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (ScoreTracker.pause == true)
			return;

		if (catchUnleashTheSwarm == true && Vector3.Distance (transform.position, new Vector3 (-30f, -2f, 126.5f)) > 1f) 
		{
			// singleIteration makes the animation start only on the first opening frame.
			if (singleIteration == false) {
				door.animation.Play ();
				singleIteration = true;
			}
			DoorsOpen ();
			timer += Time.deltaTime;
		}

		else if (catchUnleashTheSwarm == true)
		{
			// This stops the right door even if it is not yet within its own 0.05 tolerance.
			GameObject.Find ("HangarBayDoor2").GetComponent<HangarBayDoorRight>().enabled = false;
			this.gameObject.GetComponent<HangarBayDoorLeft>().enabled = false;
		}
	}

	void UnleashTheSwarm ()
	{
		catchUnleashTheSwarm = true;
		GameObject.Find ("WaveSpawner").SendMessage ("catchSwarmCinematic");
		GameObject.Find ("MainCameraPrefab").SendMessage ("SwarmCinematic");
	}

	void DoorsOpen ()
	{
		gameObject.transform.position = Vector3.Lerp (transform.position, new Vector3 (-30f, -2f, 126.5f), Time.deltaTime * 0.5f);
	}
}
