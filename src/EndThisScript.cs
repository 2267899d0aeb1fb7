using UnityEngine;

public class EndThisScript : MonoBehaviour {


	private float timer;
	private float timeCt = 7f;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (timer > 0f) {
			timer -= Time.deltaTime;
			if (timer <= 0f) {
				ScoreTracker.level++;
				ScoreTracker.levelEnd = true;
			}
		}
	}

	/// <summary>
	/// Arms a 7 s countdown; Update then raises the level once and flags its end.
	/// </summary>
	void EndThis () {
		timer = timeCt;
	}
}
