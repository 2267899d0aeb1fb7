/*
 * Runs the title screen. Start loads the saved unlocked level into ScoreTracker.maxLevel, makes
 * sure the title music is playing, resets the game state and builds a skin with no button
 * backgrounds. Update circles this object around the ship, and OnGUI turns three full-width
 * 44-pixel bands into play, credits and high score buttons.
 */
using UnityEngine;

public class TitleScript : MonoBehaviour {

	private Texture menu;
	private GUISkin invisibleButton;
	public Texture2D highlight;
	public Texture logo;
	
	private bool cheat = false;
	
	public GameObject ship;

	// Use this for initialization
	void Start () {
		// On a first run level 1 is stored, so it starts unlocked.
		if(!PlayerPrefs.HasKey("maxLevel"))
			PlayerPrefs.SetInt("maxLevel", 1);
		
		ScoreTracker.maxLevel = PlayerPrefs.GetInt("maxLevel");
		menu = Resources.Load("MainMenu") as Texture;
		
		MusicHandler music = (MusicHandler) FindObjectOfType(typeof(MusicHandler));
		// Restarts the title song only when nothing is playing or another clip is loaded, so music
		// already playing carries on uninterrupted.
		if(!music.audio.isPlaying || music.audio.clip != music.titleSong)
			music.PlayTitleMusic();
		
		ScoreTracker.resetData();
		
		invisibleButton = new GUISkin();
		invisibleButton.button.normal.background = null;
		invisibleButton.button.hover.background = highlight;
		invisibleButton.button.focused.background = null;
		invisibleButton.customStyles = null;
	}
	
	// Update is called once per frame
	void Update () {
		// Orbits at 10 degrees per second around the vertical axis through the ship; LookAt keeps
		// the ship in view.
		transform.RotateAround(ship.transform.position, Vector3.up, Time.deltaTime*10);
		transform.LookAt(ship.transform.position);
	}
	
	void OnGUI () {
	    GUI.skin = invisibleButton;
	    GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), menu);
	    GUI.DrawTexture(new Rect(-2, 0, Screen.width*1.05f, logo.height), logo);
	    
	    // if play button is pressed, load level selection screen
	    if(GUI.Button(new Rect(0f, 431f, 700f, 44f), string.Empty))
	    {
		    Application.LoadLevel("sceneselection");
	    }
	    
	    // go to credits
	    else if(GUI.Button(new Rect(0f, 475f, 700f, 44f), string.Empty))
	    {
		    ((MusicHandler) FindObjectOfType(typeof(MusicHandler))).PlayCreditsMusic();
		    Application.LoadLevel("credits");
	    }
	    
	    // go to the high score scene
	    else if(GUI.Button(new Rect(0f, 519f, 700f, 44f), string.Empty))
	    {
		    Application.LoadLevel("HighScoreScene");
	    }
	}
}
