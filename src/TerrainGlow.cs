/*
 * Makes the attached Light pulse, raising its intensity by 0.004 per frame until it passes 1, then
 * lowering it until it drops below 0.25. It then waits until timer reaches pause seconds before
 * rising again, and all of this halts while ScoreTracker.pause is set.
 */
using UnityEngine;

public class TerrainGlow : MonoBehaviour {

	
	private bool intensityUp = false, intensityDown = false;
	
	public float timer = 0.0f;
	private float pause = 0.0f;
	
	// Use this for initialization
	void Start () {
		intensityUp = true;
	}
	
	// Update is called once per frame
	void Update () {
	    
	    // don't update light on pause
	    if(ScoreTracker.pause)
		return;
	    
	    if(intensityUp)
	    {
		    light.intensity += 0.004f;
	    }
	    
	    else if(intensityDown)
	    {
		    intensityUp = false;
		    light.intensity -= 0.004f;
	    }
	    
	    if(light.intensity < 0.25f)
	    {
		    intensityDown = false;
		    if(!intensityUp && timer < pause)
		    {
			    timer += Time.deltaTime;
		    }
		    
		    else
		    {
			    intensityUp = true;
			    timer = 0.0f;
		    }
	    }
	    
	    if(light.intensity > 1)
	    {
		    intensityUp = false;
		    intensityDown = true;
	    }
	}
}
