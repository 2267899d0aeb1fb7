/*
 * When a pickup is destroyed, it spawns an effect turned 180 degrees about y. The fader moves that
 * effect along moveDir on each unpaused frame.
 */
using UnityEngine;

public class PickUpFXSpawner : MonoBehaviour
{
	public GameObject FX;

	void OnDestroy()
	{
		Instantiate(FX, transform.position, Quaternion.Euler(Vector3.up * 180));
	}
}

public class PickupFXFader : DestroyAfterXseconds
{
	public Vector3 moveDir;
	private float fadeStart;
	private float alpha = 1.0f;
	// Use this for initialization
	void Start ()
	{
		// Fading applies only while killTime is below a quarter of its Start value. Alpha falls by
		// 4 per second, so it goes from 1 to 0 in 0.25 s.
		fadeStart = killTime/4;
	}
	
	// Update is called once per frame
	void Update ()
	{	
		if (ScoreTracker.pause)
		{
			return;
		}

		transform.Translate(moveDir * Time.deltaTime);		
		incrementDestroy();		
		
		if (killTime < fadeStart)
		{
			alpha -= Time.deltaTime * 4;
			renderer.material.color = new Color (1.0f, 1.0f, 1.0f, alpha);
		}
		
	}
}
