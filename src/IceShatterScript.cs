using UnityEngine;

public class IceShatterScript : MonoBehaviour {
	public GameObject iceshards;
	public int ct = 4;
	public float shatterforce = 500;
	
	// Use this for initialization
	void Start () {
		for(int i = 0; i < ct; i++){
			// Shards are spread evenly in yaw with integer steps, 90 degrees apart for ct = 4,
			// each tilted 0-40 degrees at random.
			GameObject shrd = (GameObject)Instantiate(iceshards, transform.position, Quaternion.Euler(Random.Range(0,40), 360/ct*i, 0));
			shrd.rigidbody.AddForce(shrd.transform.forward * shatterforce);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
