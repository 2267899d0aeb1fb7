/*
 * Right hangar door: after UnleashTheSwarm, each unpaused frame eases it toward its open position
 * until it is within 0.05 units. The left door's script may disable it first.
 */
using UnityEngine;

public class HangarBayDoorRight : MonoBehaviour {
	
	
	private bool catchUnleashTheSwarm;

	// Use this for initialization
	void Start () {
		
	}

	// Update is called once per frame
	void Update () {
		if (ScoreTracker.pause == true)
			return;

		if (catchUnleashTheSwarm == true && Vector3.Distance (transform.position, new Vector3 (30f, -2f, 126.5f)) > 0.05f) 
		{
			DoorsOpen();
		}
	}

	void UnleashTheSwarm ()
	{
		catchUnleashTheSwarm = true;
	}

	void DoorsOpen ()
	{
		gameObject.transform.position = Vector3.Lerp (transform.position, new Vector3(30f, -2f, 126.5f), Time.deltaTime * 0.5f);
	}
}
