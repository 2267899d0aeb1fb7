/*
 * Camera that saves its starting pose in Awake. ZoomIn eases toward a low point beside the ship
 * while looking past the focus object, and ZoomOut eases back to the saved pose. Each call moves
 * only part of the way, so both are meant to be called repeatedly.
 */
using UnityEngine;

public class TractorBeamDynamicCamera : MonoBehaviour {

	public float smooth;
	public GameObject player;
	public GameObject focus;
	public Vector3 initialCameraPos;
	public Quaternion initialCameraRotation;
	private Vector3 relCameraPos;
	private float relCameraPosMag;
	
	
	void Awake () 
	{
		initialCameraRotation = transform.rotation;
		initialCameraPos = transform.position;
		player = GameObject.Find("Ship");
		relCameraPos = transform.position - player.transform.position;
		relCameraPosMag = relCameraPos.magnitude - 0.1f;
		SmoothLookAt ();
	}
	
	void FixedUpdate () 
	{
	}
	
	void ZoomIn()
	{
		// The target sits 8 units below the ship on x and z at a fixed height of 1, and the look
		// point is 8 units along +x from focus.
		Vector3 newPos = new Vector3 (player.transform.position.x - 8f, 1f, player.transform.position.z - 8f);
		transform.position = Vector3.Lerp (transform.position, newPos, 5f * Time.deltaTime);
		transform.LookAt (new Vector3 (focus.transform.position.x + 8f, focus.transform.position.y, focus.transform.position.z));
	}
	
	void ZoomOut()
	{
		transform.position = Vector3.Lerp (transform.position, initialCameraPos, Time.deltaTime);
		transform.rotation = Quaternion.Slerp (transform.rotation, initialCameraRotation, Time.deltaTime);
	}
	
	void SmoothLookAt ()
	{
		Vector3 relPlayerPos = player.transform.position - transform.position;
		Quaternion lookAtRotation = Quaternion.LookRotation (relPlayerPos, Vector3.up);
		transform.rotation = Quaternion.Lerp (transform.rotation, lookAtRotation, smooth * Time.deltaTime);
	}
}
