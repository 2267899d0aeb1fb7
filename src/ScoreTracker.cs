/*
 * Keeps game-wide state in static fields that carry across scene loads (score, lives, level,
 * unlocked level, pause flags, weapon levels, kill list) and draws the in-level pause menu, help
 * overlay and end-of-level screen. Update toggles pause on Return, steps the score tally every
 * fifth frame, and turns levelEndPrep into levelEnd once no Enemy objects remain. When levelEnd is
 * set, OnGUI groups the kill list by enemy name and reveals the rows one at a time. The entry,
 * curNum and pos fields pass that progress between OnGUI and AnimateFinalScore. The end-screen
 * buttons then load the high score scene, the credits, a retry of the current level or the next
 * level.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScoreTracker : MonoBehaviour {
	
	/// <summary>
	/// Score when this component started; it is shown as the beginning score and restored on retry.
	/// </summary>
	private int scoreAtBeginning;
	
	public static int score = 0;
	public static int level = 1;
	public static int maxLevel = 1;
	public static int lives = 3;
	
	public static int maxHighScores = 19;
	
	public static string nextLevel;
	public static string currentLevel;
	
	public static bool levelEnd = false;
	public static bool levelEndPrep = false;
	private static int preLevelScore = 0;
	
	public static bool pause = false;
	public static bool pauseScreen = false;
	public bool canPause = true;
	
	/// <summary>
	/// Tally animation state: entry is the index of the row being counted, curNum is that row's
	/// final count (set in OnGUI), pos is the count shown so far, and tempcounter is scratch space
	/// for the grouping loop.
	/// </summary>
	private bool animatingFinalScore = false;
	private int entry = 0;
	private int curNum = 0;
	private int pos = 0;
	private int tempcounter = 0;
	
	public static int[] weaponLevels = new int[3];
	
	/// <summary>
	/// Distinct enemy names in first-kill order, rebuilt on every OnGUI call while the end screen
	/// shows; its Count bounds AnimateFinalScore.
	/// </summary>
	private List<string> enems;
	Vector2 scrolling = Vector2.zero;
	
	public Texture2D pauseMenu;
	public Texture2D highlight;
	public Texture2D exitHelp;
	public Texture helpTex;
	
	public static bool helping = false;
	
	private GUISkin invisibleButton;
	
	/**
	* vars for tracking weapon score
	*/
	public int health;
	public ShipControl ship;
	public static int bulletsShot;
	public static int bulletsHit;
	public static List<Enemy> enemiesKilled;
	public AudioClip pauseSound;
	
	private Texture levelEndBG;
	private Texture2D titleHighlight;
	private Texture2D retryHighlight;
	private Texture2D nextLevelHighlight;

	// Use this for initialization
	void Start () {
		// score is static and carries over from the previous level, so it is captured here before
		// this level adds to it.
		scoreAtBeginning = score;
		invisibleButton = new GUISkin();
		invisibleButton.button.normal.background = null;
		invisibleButton.button.hover.background = highlight;
		invisibleButton.button.focused.background = null;
		
		/**
		* Loading GUI textures for Victory and Loss screens
		*/
		levelEndBG = Resources.Load("LevelCompleteGUI/LevelCompleteBG") as Texture;
		titleHighlight = Resources.Load("LevelCompleteGUI/TitleHighlight") as Texture2D;
		retryHighlight = Resources.Load("LevelCompleteGUI/RetryHighlight") as Texture2D;
		nextLevelHighlight = Resources.Load("LevelCompleteGUI/NextLevelHighlight") as Texture2D;
		
		// A fresh list here means the breakdown covers only kills made after this component
		// started.
		enemiesKilled = new List<Enemy>();
	}
	
	void Update () {
	    // Both flags flip together, so a second press of Return resumes play.
	    if(Input.GetKeyDown (KeyCode.Return))
	    {
		    audio.clip = pauseSound;
		    audio.Play();
		    pauseScreen = !pauseScreen;
		    pause = pauseScreen;
	    }
	    
	    // One tally step every fifth frame, so the counts visibly tick up.
	    if(animatingFinalScore && Time.frameCount % 5 == 0)
	    {
		    AnimateFinalScore();
	    }
	    
	    // The end screen waits until every Enemy object is gone; this searches the scene each
	    // frame while levelEndPrep is set.
	    if(levelEndPrep && (FindObjectsOfType(typeof(Enemy)) as Enemy[]).Length == 0)
	    {
		    levelEnd = true;
		    levelEndPrep = false;
	    }
	}
	
	/// <summary>
	/// Raises pos by one per call until it reaches curNum, then moves to the next row and resets
	/// pos. It stops once entry reaches enems.Count + 2. For example, a row with 2 kills shows 0,
	/// 1, 2, then the next row starts. After entry passes 10, each new row scrolls the view down 25
	/// pixels, one row height.
	/// </summary>
	void AnimateFinalScore ()
	{
	    if(entry < enems.Count + 2)
	    {       
		    if(pos < curNum)
		    {
			    pos++;
		    }
		    
		    else
		    {
			    entry++;
			    pos = 0;
			    if(entry > 10)
			    {
				    scrolling = new Vector2(0, scrolling.y + 25);
			    }
		    }
	    }
	    
	    else
	    {
		    animatingFinalScore = false;
	    }
	}
	
	// reset data when a completely new game is loaded
	public static void resetData ()
	{
	    // Resets state for a new game; maxLevel is left alone, so unlocked levels survive.
	    Debug.Log("DATA RESET");
	    
	    nextLevel = string.Empty;
	    currentLevel = string.Empty;
	    
	    lives = 3;
	    levelEnd = false;
	    levelEndPrep = false;
	    
	    weaponLevels[0] = 0;
	    weaponLevels[1] = 0;
	    weaponLevels[2] = 0;
	    level = 1;
	    
	    score = 0;
	}
	
	void OnGUI ()
	{	
	    // GUI.skin now refers to invisibleButton, and the end-screen buttons below change its
	    // hover texture, so it is reset on each call.
	    GUI.skin = invisibleButton;
	    GUI.skin.button.hover.background = highlight;
	    
	    // pause screen
	    if(pause && pauseScreen && !helping)
	    {
		// levelEnd sets pause but not pauseScreen, so this menu stays hidden on the end screen.
		GUI.DrawTexture(new Rect(125, 100, 250, 500), pauseMenu);
		
		// Three 77-pixel columns at x 133, 210 and 287 are resume, help and quit; the else-if
		// chain acts on at most one click per event.
		if(GUI.Button(new Rect(133, 155, 77, 500), string.Empty))
		{
		    pauseScreen = !pauseScreen;
		    audio.clip = pauseSound;
		    audio.Play();
		    pause = pauseScreen;
		}
		
		else if(GUI.Button(new Rect(210, 155, 77, 500), string.Empty))
		{
		    helping = true;
		}
		
		else if(GUI.Button(new Rect(287, 155, 77, 500), string.Empty))
		{
		    pauseScreen = !pauseScreen;
		    pause = pauseScreen;
		    // Quitting goes to the title when level is 0 and the score is under 10000, and to the
		    // high score scene otherwise.
		    if(level == 0 && score < 10000)
		    {
			    Application.LoadLevel("title");
		    }
		    
		    else
		    {
			    ((MusicHandler) FindObjectOfType(typeof(MusicHandler))).PlayGameOverMusic();
			    Application.LoadLevel("HighScoreScene");
		    }
		}
	    }
	    
	    if(helping)
	    {
		    GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), helpTex);
		    GUI.skin.button.hover.background = exitHelp;
		    
		    if(GUI.Button(new Rect(174f, 552f, 154f, 48f), string.Empty))
		    {
			    helping = false;
		    }
	    }
	    
	    // if the ship runs out of lives, the game is over
	    if(lives <= 0)
	    {
		    // OnGUI runs several times per frame, so the game-over song is started only if it is
		    // not already the current clip.
		    MusicHandler music = (MusicHandler)FindObjectOfType(typeof(MusicHandler));
		    if(music.audio.clip != music.gameOverSong)
		    {
			    music.PlayGameOverMusic();
		    }
		    levelEnd = true;
	    }
	    
	    // levelEnd is set Level Win/Loss screen
	    if(levelEnd)
	    {
		MusicHandler music = (MusicHandler)FindObjectOfType(typeof(MusicHandler));
		    
		// entry is 0 only before the tally begins, and the animation ends with entry at 2 or more,
		// so it starts just once.
		if(entry == 0)
		    animatingFinalScore = true;
		    
		Font myFont = Resources.Load("UpgradeLevelFont") as Font;
		
		GUI.skin.label.font = myFont;
		GUI.skin.label.normal.textColor = Color.white;
		
		// Setting pause freezes components that check ScoreTracker.pause, such as TerrainGlow.
		pause = true;
		
		// paint background texture for victory/defeat
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), levelEndBG);
		
		// font settings
		GUI.skin.label.fontSize = 30;
		
		// if lives is zero, you lost
		if(lives <= 0)
			GUI.Label(new Rect(140, 23, 200f, 50f), "GAME OVER");
		
		// if lives is nonzero and level is 7, you won
		else if(level == 7)
			GUI.Label(new Rect(140, 23, 200f, 50f), "GAME WIN!");
		
		// if lives is nonzero and level is less than 7, you just won the level
		else
			GUI.Label(new Rect(100, 23, 200f, 50f), "LEVEL COMPLETE");
		
		// smaller font for the score breakdown
		GUI.skin.label.fontSize = 16;
		
		// display the breakdown of enemies  killed
		enems = new List<string>();
		    
		GUI.skin.scrollView.clipping = TextClipping.Clip;
		// The content area is 600 high inside a 403-high view; AnimateFinalScore and the user both
		// move the scroll position.
		scrolling = GUI.BeginScrollView(new Rect(5f,73f,486f,403f), scrolling, new Rect(0f, 0f, 486f, 600));
		    
		    // Each name is counted once, at its first kill. tempcounter gets 1 for the add and 1
		    // more from the inner loop matching i itself, so tempcounter - 1 is the kill count.
		    // For kills [A, B, A], A counts to 3 and shows 2, and the later A is skipped. Rows sit
		    // at y = 25 * row number - 10, so at 15, 40, and so on.
		    for(int i = 0; i < enemiesKilled.Count; i++){
			tempcounter = 0;
			if(!enems.Contains(enemiesKilled[i].name))
			{	
				enems.Add(enemiesKilled[i].name);
				tempcounter++;
				
				for(int j = 0; j < enemiesKilled.Count; j++)
				{	
					if(enemiesKilled[i].name.Equals(enemiesKilled[j].name))
					{
						tempcounter++;
					}
				}
				
				// if this is the entry currently being counted, tick it off
				if(entry == enems.IndexOf(enemiesKilled[i].name))
				{
				    // The row being counted shows pos, which ticks toward curNum; rows after entry
				    // are not drawn yet.
				    curNum = tempcounter - 1;
				    GUI.Label(new Rect(10, 25 * enems.Count - 10, 300f, 400f), enemiesKilled[i].name + ": " + pos + " x " + enemiesKilled[i].scoreValue + " = ");
				    GUI.Label(new Rect(405, 25 * enems.Count - 10, 300f, 400f), (pos * enemiesKilled[i].scoreValue) + "");	    
				}
				
				else if(entry > enems.IndexOf(enemiesKilled[i].name))
				{
				    GUI.Label(new Rect(10, 25 * enems.Count - 10, 300f, 400f), enemiesKilled[i].name + ": " + (tempcounter - 1) + " x " + enemiesKilled[i].scoreValue + " = ");
				    GUI.Label(new Rect(405, 25 * enems.Count - 10, 300f, 400f), ((tempcounter-1) * enemiesKilled[i].scoreValue) + "");
				}
			}
		    }
		    
		    // print out the accuracy bonus too
		    if(enems.Count < 13)
		    {
			// With under 13 names the summary rows sit at fixed y 325, 350 and 375, below row 12
			// at 290; with more they follow the last row.
			GUI.Label(new Rect(10, 325, 300f, 400f), "Beginning Score:");
			GUI.Label(new Rect(405, 325, 300f, 400f), scoreAtBeginning + "");
			
			// The ratio times shots equals the hits, so 30 hits from 40 shots reads "0.75 x 40"
			// and a bonus of 30.
			GUI.Label(new Rect(10, 350, 300f, 400f), "Accuracy Bonus: " + ((float)bulletsHit / bulletsShot).ToString ("0.00") + " x " + bulletsShot + " : ");
			GUI.Label(new Rect(405, 350, 300f, 400f), bulletsHit + "");
			
			 GUI.Label(new Rect(10, 375, 300f, 400f), "Total Score:");
			 GUI.Label(new Rect(405, 375, 300f, 400f), score + "");
			 
		    }
		    
		    else
		    {
			
			GUI.Label(new Rect(10, enems.Count * 25 + 40, 300f, 400f), "Beginning Score:");
			GUI.Label(new Rect(405, enems.Count * 25 + 40, 300f, 400f), scoreAtBeginning + "");
			
			GUI.Label(new Rect(10, enems.Count * 25 + 65, 300f, 400f), "Accuracy Bonus: " + ((float)bulletsHit / bulletsShot).ToString ("0.00") + " x " + bulletsShot + " : ");
			GUI.Label(new Rect(405, enems.Count * 25 + 65, 300f, 400f), bulletsHit + "");
			
			 GUI.Label(new Rect(10, enems.Count * 25 + 90, 300f, 400f), "Total Score:");
			 GUI.Label(new Rect(405, enems.Count * 25 + 90, 300f, 400f), score + "");
			}
			    
		    GUI.EndScrollView();
		    
		    
		    // exit level to the high score screen (or credits after the last level)
		    invisibleButton.button.hover.background = Resources.Load("LevelCompleteGUI/TitleHighlight") as Texture2D;
		    // pause is true here, so toggling it resumes play before the scene changes; lives go
		    // back to 3.
		    if(GUI.Button(new Rect(5, 481, 158, 112), string.Empty))
		    {
			    pause = !pause;
			    levelEnd = false;
			    lives = 3;
			    
			    if(level == 7)
			    {
				    music.PlayCreditsMusic();
				    Application.LoadLevel("credits");
			    }
			    
			    else
			    {
			    	Application.LoadLevel("HighScoreScene");
			    }
		    }
		    
		    // go back to start and attempt current level once more
		    invisibleButton.button.hover.background = Resources.Load("LevelCompleteGUI/RetryHighlight") as Texture2D;
		    if(GUI.Button(new Rect(169, 482, 158, 112), string.Empty))
		    {
			    pause = !pause;
			    levelEnd = false;
			    lives = 3;
			    // Restoring scoreAtBeginning drops the points earned in the failed attempt.
			    score = scoreAtBeginning;
			    music.PlayGameMusic();
			    Application.LoadLevel(currentLevel);
		    }
		    
		    // go on to next level
		    // will grey out if ship has died, meaning you have to restart your game
		    if(lives <= 0)
		    {
			    // With no lives left, the next-level slot becomes a lock button whose click does
			    // nothing.
			    invisibleButton.button.hover.background = Resources.Load("SceneSelection/lock") as Texture2D;
			    GUI.Button(new Rect(350, 470, 128, 128), string.Empty);
		    }
		    
		    else
		    {
			    invisibleButton.button.hover.background = Resources.Load("LevelCompleteGUI/NextLevelHighlight") as Texture2D;
			    if(GUI.Button(new Rect(333, 481, 158, 112), string.Empty))
			    {
				    pause = !pause;
				    levelEnd = false;
				    preLevelScore = score;
				    Application.LoadLevel(nextLevel);
				    
				    // Game music is started only when loopSong is not already the current clip.
				    if(music.audio.clip != music.loopSong && level != 7)
				    {
					    music.PlayGameMusic();
				    }
				    
				    else if(level == 7)
				    {
					    music.PlayCreditsMusic();
					    Application.LoadLevel("credits");
				    }
			    }
		    }
	    }
	}
}
