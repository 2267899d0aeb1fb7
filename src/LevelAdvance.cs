using UnityEngine;

/*
	This script is placed on the invisible object that is placed in the scene to mark the 
	ending of the level. This script will run the end of level sequence before advancing the
	player to the next scene
*/

public class LevelAdvance : MonoBehaviour {

	private bool catchNextLevel = false;
	public float timer = 0;
	public float pretimer = 0;
	public int level;
	public string nextLevel;
	public string currentLevel;
	private GameObject player;
	private bool fired = false;

	// Use this for initialization
	void Start()
	{
		// Marks the end of the level and plays the closing flight before flagging levelEnd.
		ScoreTracker.level = level;
		ScoreTracker.nextLevel = nextLevel;
		ScoreTracker.currentLevel = currentLevel;
		player = GameObject.Find ("Ship");
	}

	// Update is called once per frame
	void Update()
	{
		if (catchNextLevel) 
		{
			// Waits 4 s after LevelEnd arrives, then flies the ship off for about 4 s.
			if (pretimer < 4.0f) 
			{
				this.pretimer += Time.deltaTime;
			} 
			else if (this.timer <= 4.0f) 
			{
                MusicHandler handler = (MusicHandler)FindObjectOfType(typeof(MusicHandler));
				// Checking the clip keeps the victory song from restarting every frame.
				if (handler.audio.clip != handler.victorySong)
				{
					handler.PlayVictoryMusic();
				}
				
                // Each frame the ship pitches 2.5 degrees and moves 1.3 units forward.
                player.SendMessage("disableShipControl");
				player.transform.Rotate (Vector3.left * 2.5f);
				player.transform.Rotate (Vector3.forward * .1f);
				player.transform.Translate (Vector3.forward * 1.3f);
				timer += Time.deltaTime;			
			}
			else if (!ScoreTracker.levelEnd && !fired)
			{
				// fired makes sure levelEnd is set only once.
				ScoreTracker.levelEnd = true;
				fired = true;
			}
		}
	}

	// When LevelEnd is received catchNextLevel is set to true,
	// which starts to run the above code for the end of level sequence
	void LevelEnd()
	{
		// Invoked by name through SendMessage.
		this.catchNextLevel = true;
	}
}
