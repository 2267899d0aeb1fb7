/*
 * Halts this object's Enemy movement once it reaches z 14 or less. After waitTime seconds it loads
 * the high score scene with game-over music if the score is over 10000, and otherwise loads
 * levelToLoad.
 */
using UnityEngine;

public class EndCreditsScene : MonoBehaviour
{
	// Use this for initialization
	void Start () {
	
	}
	
	float timer = 0.0f;
	public float waitTime = 3f;
	public string levelToLoad = "title";
	
	// Update is called once per frame
	void Update () 
	{
		if (this.timer > 0) 
		{
			this.timer -= Time.deltaTime;
			if (this.timer <= 0) 
			{
				if (ScoreTracker.score > 10000)
				{
					MusicHandler handler = (MusicHandler)FindObjectOfType (typeof(MusicHandler));
					handler.PlayGameOverMusic();
					Application.LoadLevel ("HighScoreScene");
				}
				else
					Application.LoadLevel (levelToLoad);
			}
		} 
		else if (transform.position.z <= 14.0f)
		{
			timer = waitTime;
			GetComponent<Enemy>().moveSpeed = 0;
		}
	}
}
