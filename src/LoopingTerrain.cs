using UnityEngine;

public class LoopingTerrain : MonoBehaviour
{
	public bool manualLooping;
	public Vector3 LoopingPos;
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	/// <summary>
	/// On touching the marker object the terrain jumps back to a start position so it can scroll
	/// again.
	/// </summary>
	void OnCollisionEnter(Collision c){
		if (c.collider.name == "LoopingTerrainObject"){
			
			if(manualLooping){
				transform.position = LoopingPos;
			}
			else
				transform.position = new Vector3(0,-150f,1682f);
			
		}
	}
}
