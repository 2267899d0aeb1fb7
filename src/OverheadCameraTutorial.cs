/*
 * Follow camera for the ship. Each physics step it tests five positions, from the usual offset up
 * to a point straight above the ship. It takes the first one with a clear line of sight, eases
 * there and turns toward the ship.
 */
using UnityEngine;

public class OverheadCameraTutorial : MonoBehaviour {


	public float smooth;
	private Transform player;
	private Vector3 relCameraPos;
	private float relCameraPosMag;
	private Vector3 newPos;
	
	void Awake () 
	{
		player = GameObject.FindGameObjectWithTag ("Ship").transform;
		relCameraPos = transform.position - player.position;
		// Used both as the height of the overhead point and as the length of each visibility ray.
		relCameraPosMag = relCameraPos.magnitude - 0.5f;
	}
	
	void FixedUpdate () 
	{
		Vector3 standardPos = player.position + relCameraPos;
		Vector3 abovePos = player.position + Vector3.up * relCameraPosMag;
		
		Vector3[] checkPoints = new Vector3[5];
		checkPoints [0] = standardPos;
		// Points lie at 0, 25, 50, 75 and 100 percent of the way from the offset position to the
		// overhead one.
		checkPoints [1] = Vector3.Lerp (standardPos, abovePos, 0.25f);
		checkPoints [2] = Vector3.Lerp (standardPos, abovePos, 0.5f);
		checkPoints [3] = Vector3.Lerp (standardPos, abovePos, 0.75f);
		checkPoints [4] = abovePos;
		
		for (int i = 0; i < checkPoints.Length; i++) 
		{
			if(ViewingPosCheck(checkPoints[i]))
				break;
		}
		
		transform.position = Vector3.Lerp (transform.position, newPos, smooth * Time.deltaTime);
		
		SmoothLookAt ();
	}
	
	bool ViewingPosCheck (Vector3 checkPos)
	{
		RaycastHit hit;
		
		// A hit that is not the ship blocks the view. No hit, or a hit on the ship, counts as
		// clear and stores checkPos. If no point is clear, newPos keeps its last value.
		if (Physics.Raycast(checkPos, player.position - checkPos, out hit, relCameraPosMag))
		if (hit.transform != player)
			return false;
		
		newPos = checkPos;
		return true;
	}
	
	void SmoothLookAt ()
	{
		Vector3 relPlayerPos = player.position - transform.position;
		Quaternion lookAtRotation = Quaternion.LookRotation (relPlayerPos, Vector3.up);
		transform.rotation = Quaternion.Lerp (transform.rotation, lookAtRotation, smooth * Time.deltaTime);
	}
}
