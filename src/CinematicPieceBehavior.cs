/*
 * Each frame eases this object's position and rotation toward a fixed pose at 0.2 per second of
 * frame time, so it slows as it nears.
 */
using UnityEngine;

public class CinematicPieceBehavior : MonoBehaviour {

	public Vector3 newPos = new Vector3 (0.1786892f, -21.11344f, 19.43927f);
	public Quaternion newRot = Quaternion.Euler (13.92969f, 2.170441f, -5.626404f);
	
	void Start () {
	
	}
	
	void Update () {
		gameObject.transform.position = Vector3.Lerp (transform.position, newPos, Time.deltaTime * 0.2f);
		gameObject.transform.rotation = Quaternion.Slerp (transform.rotation, newRot, Time.deltaTime * 0.2f);
	}
}
