using UnityEngine;

public class LightningPoof : MonoBehaviour {
	public GameObject bolts;
	public int ct = 4;
	
	// Use this for initialization
	void Start () {
		for(int i = 0; i < ct; i++){
			// Spawns ct copies at the same spot, all unrotated.
			Instantiate(bolts, transform.position, Quaternion.identity);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
