using UnityEngine;
public class ShipWobble : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Pitch and yaw stay fixed. Only roll swings between -20 and 20 degrees at a rate set by
        // speed.
        transform.rotation = Quaternion.Euler(343, 270, Mathf.Sin(Time.time * speed) * 20);
	}
    public float speed = 1;
    float xrot;
    float yrot;



}
