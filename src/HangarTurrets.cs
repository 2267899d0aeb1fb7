using UnityEngine;

/// <summary>
/// Lets turret guns be switched off and on by message.
/// </summary>
public class HangarTurrets : MonoBehaviour {

	public GameObject gun; 		// To shoot or not to shoot, thats the question
	

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


    void ceaseFire()
    {
        gun.SetActive(false);
    }


    void resumeFire()
    {
        gun.SetActive(true);
    }
}
