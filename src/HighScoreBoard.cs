using UnityEngine;

/// <summary>
/// Ten-slot high-score table in PlayerPrefs, with keys formed as slot index plus suffix, such as
/// "0HScore" and "0HScorename".
/// </summary>
public class HighScoreBoard : MonoBehaviour
{
	private string ScoreKey = "HScore";
	private string ScoreNameKey = "HScorename";
	
	private int[] scores;
	private string[] names;
	
	private bool enteringName;
	
	private string newName = "Anon";
	
	public bool demonstrate = false;
	
	GUISkin invisibleButton;
	
	public Texture leaderBoardBG;
	public Texture gameOverBG;
	public Texture2D confirmHighlight;
	public Texture2D mainMenuHighlight;
	public Texture2D clearHighlight;
	public Texture starField;
	public Texture frontStarField;
	private float frontStarFieldPos = -5f;

	// Use this for initialization
	void Start ()
	{
		scores = new int[ScoreTracker.maxHighScores];
		names = new string[ScoreTracker.maxHighScores];
		// No slot 0 means no table has been saved yet, so the defaults are written.
		if (!PlayerPrefs.HasKey (0 + ScoreKey))
		{
			this.generateDefaultHighScores();
		}
		
		loadHighScores ();
		
		if (demonstrate)
		{
			// Demonstration mode forces a score to show name entry.
			ScoreTracker.score = 2321;
		}
		
		// Slot 9 holds the lowest score; a score must beat it to qualify. A score of 0 never
		// qualifies.
		if (ScoreTracker.score != 0 && PlayerPrefs.GetInt (9 + ScoreKey) < ScoreTracker.score)
		{
			enteringName = true;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Swings the front star layer between -15 and 15 pixels.
		this.frontStarFieldPos = 15f * Mathf.Sin(Time.time);
		if (!enteringName && Input.GetKeyDown(KeyCode.P))
		{
			this.deleteHighScores();
		}
	}
	
	void OnGUI ()
	{
		GUI.DrawTexture (new Rect(0, 0, starField.width, starField.height), starField);
		GUI.DrawTexture (new Rect(this.frontStarFieldPos, 0, frontStarField.width / 1.2f, frontStarField.height / 1.2f), frontStarField);
		
		// Buttons have no fill and show only the hover texture, so the art drawn underneath forms
		// the buttons.
		GUI.skin.button.normal.background = null;
		GUI.skin.button.hover.background = confirmHighlight;
		GUI.skin.button.focused.background = null;
		
		GUI.skin.label.font = Resources.Load("UpgradeLevelFont") as Font;
		GUI.skin.label.fontSize = 20;
		
		GUI.DrawTexture (new Rect(0, 0, Screen.width, Screen.height), leaderBoardBG);
		
		GUILayout.BeginArea (new Rect(25, 85, 500, 560));
		GUILayout.BeginVertical();
		
		for (int i = 0; i < ScoreTracker.maxHighScores; ++i)
		{
			// Slots with no saved name are skipped.
			if (names[i] != null)
			{
				GUILayout.Label ((i + 1) + " " + names[i] + " " + scores[i]);
				GUILayout.Space (16.5f);
			}
		}
		
		GUILayout.EndVertical();
		GUILayout.EndArea();
		
		if (enteringName)
		{
			GUI.DrawTexture (new Rect(0, 0, Screen.width, Screen.height), gameOverBG);
			GUI.skin.textField.font = Resources.Load("UpgradeLevelFont") as Font;
			GUI.skin.textField.alignment = TextAnchor.MiddleCenter;
			GUI.skin.textField.fontSize = 17;
			
			// The name is limited to 12 characters.
			newName = GUI.TextField (new Rect (258, 260, 185, 33), newName, 12);
			
			if (GUI.Button (new Rect (181, 304, 173, 40), string.Empty) || Input.GetKeyDown(KeyCode.Return))
			{
				// An empty name is not accepted.
				if (newName.Length > 0)
				{
					addNewHighScore ();
				}
			}
		}
		else
		{
			GUI.skin.button.hover.background = mainMenuHighlight;
			if (GUI.Button (new Rect(370, 259, 117, 83), string.Empty))
			{
				Application.LoadLevel("title");
			}
			
			GUI.skin.button.hover.background = clearHighlight;
			if (GUI.Button (new Rect(370, 541, clearHighlight.width, clearHighlight.height), string.Empty))
			{
				deleteHighScores();
			}
		}
	}
	
	private void loadHighScores ()
	{
		for (int i = 0; i < ScoreTracker.maxHighScores; ++i)
		{
			if (PlayerPrefs.HasKey(i + ScoreKey))
			{
				this.scores[i] = PlayerPrefs.GetInt(i + ScoreKey);
			}
			if (PlayerPrefs.HasKey(i + ScoreNameKey))
			{
				this.names[i] = PlayerPrefs.GetString(i + ScoreNameKey);
			}
		}
	}
	
	/// <summary>
	/// Insertion by carrying down: at each slot a lower saved entry swaps with the carried one, so
	/// it pushes down. For example 8500 goes into slot 2, and 8000 then moves on to slot 3, and so
	/// on. The entry carried past slot 9 is dropped.
	/// </summary>
	private void addNewHighScore ()
	{
		int newScore = ScoreTracker.score;
		enteringName = false;
		
		for (int i = 0; i < 10; ++i)
		{
			//Carry out this loop for 10 positions in the high score board
			//If there is a high score saved in that position
			if (PlayerPrefs.HasKey(i + ScoreKey))
			{
				//Check if we have a higher score than it
				if (PlayerPrefs.GetInt(i + ScoreKey) < newScore) 
				{
					//If we do, save the current position's score/name
					int lowerScore = PlayerPrefs.GetInt(i + ScoreKey);
					string lowerName = PlayerPrefs.GetString(i + ScoreNameKey);
					
					//Replace the current score with our higher one
					PlayerPrefs.SetInt(i + ScoreKey, newScore);
					PlayerPrefs.SetString(i + ScoreNameKey, newName);
					
					//Set our new low score as ourselves, thus when
					//we move down the list we'll be putting our old low 
					//score back in the high score list again at the end
					
					newScore = lowerScore;
					newName = lowerName;
				}
				//If we're out of high scores then time to add our low score
			} else
			{
				// Fills an empty slot with the carried entry, then carries 0 and an empty name.
				PlayerPrefs.SetInt(i + ScoreKey, newScore);
				PlayerPrefs.SetString(i + ScoreNameKey, newName);
				//Once we've added it we set
				//our newScore and newName to something that can't matter going forward
				newScore = 0;
				newName = string.Empty;
			}
		}
		
		//Load high scores after they are updated
		//Set our score to 0, so if we come back we aren't rentering the same high score
		loadHighScores();
		// Reset so that reopening the board does not ask for the same score again.
		ScoreTracker.score = 0;
	}
	
	private void generateDefaultHighScores ()
	{
		PlayerPrefs.SetInt (0 + ScoreKey, 10000);
		PlayerPrefs.SetString (0 + ScoreNameKey, "Nova Ray");
		
		PlayerPrefs.SetInt (1 + ScoreKey, 9000);
		PlayerPrefs.SetString (1 + ScoreNameKey, "Rex Comet");
		
		PlayerPrefs.SetInt (2 + ScoreKey, 8000);
		PlayerPrefs.SetString (2 + ScoreNameKey, "Ida Quasar");
		
		PlayerPrefs.SetInt (3 + ScoreKey, 7000);
		PlayerPrefs.SetString (3 + ScoreNameKey, "Max Orbit");
		
		PlayerPrefs.SetInt (4 + ScoreKey, 6000);
		PlayerPrefs.SetString (4 + ScoreNameKey, "Lia Nebula");
		
		PlayerPrefs.SetInt (5 + ScoreKey, 5000);
		PlayerPrefs.SetString (5 + ScoreNameKey, "Tom Pulsar");
		
		PlayerPrefs.SetInt (6 + ScoreKey, 4000);
		PlayerPrefs.SetString (6 + ScoreNameKey, "Zed Meteor");
		
		PlayerPrefs.SetInt (7 + ScoreKey, 3000);
		PlayerPrefs.SetString (7 + ScoreNameKey, "Ana Vortex");
		
		PlayerPrefs.SetInt (8 + ScoreKey, 2000);
		PlayerPrefs.SetString (8 + ScoreNameKey, "Bo Stardust");
		
		PlayerPrefs.SetInt (9 + ScoreKey, 1000);
		PlayerPrefs.SetString (9 + ScoreNameKey, "Kit Photon");
	}
	
	/// <summary>
	/// Clearing restores the default table rather than leaving it empty.
	/// </summary>
	private void deleteHighScores()
	{
		for (int i = 0; i < ScoreTracker.maxHighScores; ++i)
		{
			PlayerPrefs.DeleteKey(i + ScoreKey);
			PlayerPrefs.DeleteKey(i + ScoreNameKey);
		}
		
		this.generateDefaultHighScores();
		this.loadHighScores();
	}
}
