using UnityEngine;
using System.Collections.Generic;

public class LevelSelectGUI : MonoBehaviour {
	
	public Texture levelSelectButtons;
	public Texture starField;
	public Texture frontStarField;
	public Texture lockTex;
	public Texture helpTex;
	private bool helping = false;
	
	public Texture2D highlight1;
	public Texture2D highlight2;
	public Texture2D exitHelp;
	public Texture2D playButtonNormal;
	public Texture2D playButtonHighlight;

	public List<Texture> levels;
	
	private float frontStarFieldPos = -5;
	private int levelSelect = 1;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		frontStarFieldPos = 15*Mathf.Sin(Time.time);
	}
	
	void OnGUI () {	
	GUI.DrawTexture(new Rect(0,0,starField.width,starField.height),starField);
	GUI.DrawTexture(new Rect(frontStarFieldPos,0,frontStarField.width/1.2f,frontStarField.height/1.2f),frontStarField);
	
	GUI.skin.label.fontSize = 30;
	
	for(int i = 0; i < levels.Count; i++)
	{
		// Levels are spaced 250 pixels apart and shifted so the selected level sits at x 0.
		GUI.DrawTexture(new Rect((i + 1 - levelSelect) * 250, 0, levels[i].width/2f, levels[i].height/2f), levels[i]);

		// if the level is locked, draw the lock over it
		if(i + 1 > ScoreTracker.maxLevel)
		{
			GUI.DrawTexture(new Rect((i+1-levelSelect)*250+195, 190, lockTex.width, lockTex.height), lockTex);
		}
	}
	
	GUI.Label(new Rect(180, 400, 200f, 200f), "Level " + levelSelect);
	
	GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height), levelSelectButtons);
	
	 // do the interactable menu stuff if the user is not viewing the help
	 if(!helping)
	 {
		// left and right arrow buttons
		GUI.skin.button.normal.background = null;
		GUI.skin.button.active.background = null;
		GUI.skin.button.hover.background = highlight1;
		if(GUI.Button(new Rect(-20, 510, highlight1.width * 0.7f, highlight1.height), " "))
		{
			// levelSelect stays between 1 and levels.Count, so it always names a listed level.
			if(levelSelect > 1)
				levelSelect--;
		}
	    
		// main menu button
		if(GUI.Button(new Rect(0, 32, 140, 44), " "))
		{
			Application.LoadLevel("title");
		}
	    
		GUI.skin.button.hover.background = highlight2;
		if(GUI.Button(new Rect(400, 510, highlight1.width * 0.7f, highlight1.height), " "))
		{
			if(levelSelect < levels.Count)
				levelSelect++;
		}
		
		// help button
		if(GUI.Button(new Rect(380, 32, highlight1.width*.7f, highlight1.height * 0.53f), " "))
		{		
			helping = true;
		}
		
		
		// choose button
		GUI.skin.button.normal.background = playButtonNormal;
		GUI.skin.button.hover.background = playButtonHighlight;
		if(GUI.Button(new Rect(180, 540, playButtonNormal.width*1.1f*1.1f, playButtonNormal.height*1.1f), " "))
		{
			// level is only playable if it is unlocked
			if(ScoreTracker.maxLevel >= levelSelect)
			{
				((MusicHandler) FindObjectOfType(typeof(MusicHandler))).PlayGameMusic();
				Application.LoadLevel("Level " + levelSelect);
			}
		}
	}
	
	    // user is viewing help screen
	    else 
	    {
		    GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), helpTex);
		    GUI.skin.button.normal.background = null;
		    GUI.skin.button.hover.background = exitHelp;
		    
		    if(GUI.Button(new Rect(174f, 552f, 154f, 48f), string.Empty))
		    {
			    helping = false;
		    }
	    }
	}
}
