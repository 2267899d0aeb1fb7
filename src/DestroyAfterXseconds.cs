using UnityEngine;

/// <summary>
/// Removes its object once killTime runs out. The countdown pauses with the game.
/// </summary>
public class DestroyAfterXseconds : MonoBehaviour {

    public float killTime=0.5f;
	// Use this for initialization
	void Start () {
            
	}
	
	// Update is called once per frame
	void Update () {
        if (ScoreTracker.pause)
            return;
        incrementDestroy();
	}

    protected void incrementDestroy()
    {
        killTime-= Time.deltaTime;
        if (killTime < 0)
            Destroy (gameObject);
    }
}
