using UnityEngine;

/// <summary>
/// Spins the object around the world up axis at speed degrees per second.
/// </summary>
public class Rotate : MonoBehaviour {
	public float speed;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		transform.Rotate (Vector3.up, Time.deltaTime * speed);
	}
}
