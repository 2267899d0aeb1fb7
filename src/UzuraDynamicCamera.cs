/*
 * After a DynamicZoom message, the camera eases each unpaused frame toward a fixed pose until
 * ZoomOut clears the flag. ZoomOut itself takes only one small step back toward the pose saved in
 * Start, so a full return needs repeated calls.
 */
using UnityEngine;

public class UzuraDynamicCamera : MonoBehaviour 
{
	private Vector3 savedPos;
	private Quaternion savedRot;

	private Vector3 newPos = new Vector3 (-12.8f, 49.9f, 22.5f);
	private Quaternion newRot = Quaternion.Euler (80.9f, 129.03f, 128.8f);

	private bool catchDynamicZoom;

	void Start () 
	{
		savedPos = transform.position;
		savedRot = transform.rotation;
	}
	
	void Update () 
	{
		if (ScoreTracker.pause == true)
			return;

		if (catchDynamicZoom == true)
			DynamicZoomStart ();
	}

	void DynamicZoomStart()
	{
		// The factor is 0.2 times deltaTime; at 50 fps, that closes 0.4 percent of the remaining
		// gap per frame.
		transform.position = Vector3.Lerp (transform.position, newPos, Time.deltaTime * 0.2f);
		transform.rotation = Quaternion.Lerp (transform.rotation, newRot, Time.deltaTime * 0.2f);
	}

	/// <summary>
	/// Latches on until ZoomOut.
	/// </summary>
	void DynamicZoom()
	{
		catchDynamicZoom = true;
	}

	void ZoomOut()
	{
		catchDynamicZoom = false;
		transform.position = Vector3.Lerp (transform.position, savedPos, Time.deltaTime * 0.2f);
		transform.rotation = Quaternion.Lerp (transform.rotation, savedRot, Time.deltaTime * 0.2f);
	}

}
