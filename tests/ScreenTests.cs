/*
 * Checks the game's screens, HUD and music by composing each scene, stepping frames with Host.Step
 * and reading back what was drawn. Host.Drawn holds GUI records with kind, text, texture, rect and
 * angle, which the Labels and Drawn helpers search. Clicks and keys go in through Host.Click,
 * Host.Hold and Host.Release. Scene changes are read from Host.LevelRequested, and music from the
 * MusicHandler's clip name, volume and playing state. Helpers such as Title, LevelSelect, Board,
 * LevelEnd and Boss build reused setups, and each test ends with NoExceptions.
 */
using System.Collections.Generic;
using System.Reflection;
using Assets.Script.Environment;
using Assets.Script.EnemyBehavior;
using Assets.Script.EnemyBehavior.IkarugaBossFaith;
using UnityEngine;
using Xunit;

// The screens, the HUD, the music, the tutorial pauses and the credits ending.
public class ScreenTests
{
	static T Add<T>(string name = "Screen") where T : Component, new() { return Compose.Make(name, Vector3.zero).AddComponent<T>(); }
	static Texture2D Tex(string name) { return Compose.Blank(name); }
	/// <summary>
	/// Clicks, then steps one frame so the GUI code sees the click before the next check.
	/// </summary>
	static void Press(float x, float y) { Host.Click(x, y); Host.Step(1); }
	/// <summary>
	/// Holds the key for exactly one frame and then releases it, giving a single press.
	/// </summary>
	static void Key(string key) { Host.Hold(key); Host.Step(1); Host.Release(key); }
	/// <summary>
	/// Keeps the label texts in drawing order, so tests can index rows or read the labels that
	/// follow a heading.
	/// </summary>
	static List<string> Labels() { return Host.Drawn.FindAll(r => r.kind == "label").ConvertAll(r => r.text); }
	/// <summary>
	/// Finds the first drawn texture record with this texture name, or null when none was drawn.
	/// </summary>
	static GUIRecord Drawn(string texture) { return Host.Drawn.Find(r => r.kind == "texture" && r.texture != null && r.texture.name == texture); }
	static void NoExceptions() { Assert.DoesNotContain(Host.Log, l => l.StartsWith("Exception in")); }
	/// <summary>
	/// Reads a private instance field by reflection. With a wrong name, GetField returns null and
	/// the call throws.
	/// </summary>
	static object Field(object o, string name) { return o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o); }

	static TitleScript Title()
	{
		TitleScript title = Add<TitleScript>("Main Camera");
		// The camera starts at (0, 5, -10), squared distance 125 from the origin, and the title
		// test checks that it keeps that distance.
		title.transform.position = new Vector3(0, 5, -10);
		title.ship = Compose.Make("TitleShip", Vector3.zero);
		title.logo = Compose.Blank("Logo", 500, 150);
		title.highlight = Tex("Highlight");
		return title;
	}

	// A level's end: no lives left, or the Finish marker's levelEndPrep with no enemy left.
	static void LevelEnd(int lives, int level)
	{
		Compose.NewGame();
		Compose.Music();
		Compose.Tracker();
		ScoreTracker.score = 700;
		ScoreTracker.level = level;
		ScoreTracker.currentLevel = "Level " + level;
		ScoreTracker.nextLevel = "Level " + (level + 1);
		Host.Step(1);
		ScoreTracker.lives = lives;
		// levelEndPrep is set only while lives remain, so LevelEnd(0, n) exercises the no-lives
		// ending and a positive count exercises the Finish path.
		ScoreTracker.levelEndPrep = lives > 0;
	}

	[Fact]
	public void TitleScreenStartsAFreshGameAndRoutesItsButtons()
	{
		// Each row gives a button's y coordinate, the scene it must request and the song that must
		// play afterwards.
		foreach ((float y, string level, string song) in new[] { (450f, "sceneselection", "title"), (500f, "credits", "credits"), (540f, "HighScoreScene", "title") })
		{
			Compose.NewGame();
			bool firstRun = y == 450;
			// The first run leaves maxLevel unstored, and the title must record it as 1; the other
			// runs store 4, which must survive.
			if (!firstRun) PlayerPrefs.SetInt("maxLevel", 4);
			ScoreTracker.score = 900; ScoreTracker.lives = 1; ScoreTracker.level = 5; ScoreTracker.weaponLevels[2] = 2;
			MusicHandler music = Compose.Music();
			TitleScript title = Title();
			Host.Step(60);
			Assert.Equal(firstRun ? 1 : 4, ScoreTracker.maxLevel);
			Assert.Equal(firstRun ? 1 : 4, PlayerPrefs.GetInt("maxLevel"));
			// The title resets the run to score 0, 3 lives, level 1 and weapon level 0 in slot 2.
			Assert.Equal((0, 3, 1, 0), (ScoreTracker.score, ScoreTracker.lives, ScoreTracker.level, ScoreTracker.weaponLevels[2]));
			Assert.True(music.audio.isPlaying);
			// After 60 frames the camera has swung round the origin at the same squared distance
			// 125, sits at |x| ≈ 1.74 and looks straight at the origin.
			Vector3 p = title.transform.position;
			Assert.Equal(1.74f, System.Math.Abs(p.x), 2);
			Assert.Equal(125f, p.sqrMagnitude, 2);
			Assert.Equal(1f, Vector3.Dot(title.transform.forward, (-p).normalized), 4);
			Assert.NotNull(Drawn("MainMenu"));
			Press(100, y);
			Assert.Equal(level, Host.LevelRequested);
			Assert.Equal(song, music.audio.clip.name);
			NoExceptions();
		}
	}

	static MusicHandler LevelSelect()
	{
		Compose.NewGame();
		MusicHandler music = Compose.Music();
		// A maxLevel of 2 with three level images leaves only the third one locked.
		ScoreTracker.maxLevel = 2;
		LevelSelectGUI select = Add<LevelSelectGUI>();
		select.levels = new List<Texture> { Compose.Blank("L1", 400, 300), Compose.Blank("L2", 400, 300), Compose.Blank("L3", 400, 300) };
		select.levelSelectButtons = Tex("Buttons"); select.starField = Tex("Stars"); select.frontStarField = Tex("FrontStars");
		select.lockTex = Tex("Lock"); select.helpTex = Tex("Help"); select.highlight1 = Tex("H1"); select.highlight2 = Tex("H2");
		select.exitHelp = Tex("ExitHelp"); select.playButtonNormal = Compose.Blank("PlayN", 100, 40); select.playButtonHighlight = Tex("PlayH");
		return music;
	}

	[Fact]
	public void LevelSelectMovesWithinBoundsLocksAndPlaysOnlyUnlockedLevels()
	{
		LevelSelect();
		Press(50, 50);
		Assert.Equal("title", Host.LevelRequested);
		MusicHandler music = LevelSelect();
		Host.Step(1);
		// Level images sit 250 pixels apart, and exactly one lock is drawn, at x 695.
		Assert.Equal((0f, 250f, 500f), (Drawn("L1").rect.x, Drawn("L2").rect.x, Drawn("L3").rect.x));
		Assert.Equal(695f, Assert.Single(Host.Drawn, r => r.texture != null && r.texture.name == "Lock").rect.x);
		// The left button on the first level stays at Level 1. Three right presses stop at Level
		// 3, the last, with the strip shifted two steps of 250 to -500.
		Press(10, 550);
		Assert.Contains("Level 1", Labels());
		for (int i = 0; i < 3; i++) Press(430, 550);
		Host.Step(1);
		Assert.Contains("Level 3", Labels());
		Assert.Equal((-500f, 0f), (Drawn("L1").rect.x, Drawn("L3").rect.x));
		// Play on the locked Level 3 requests nothing.
		Press(240, 560);
		Assert.Null(Host.LevelRequested);
		// Help covers the whole 500 × 600 screen until its exit button closes it.
		Press(420, 50);
		Host.Step(1);
		Assert.Equal(new Rect(0, 0, 500, 600).ToString(), Drawn("Help").rect.ToString());
		Press(250, 570);
		Host.Step(1);
		Assert.Null(Drawn("Help"));
		// One step left reaches the unlocked Level 2, which Play loads while the music switches to
		// game.
		Press(10, 550);
		Press(240, 560);
		Assert.Equal("Level 2", Host.LevelRequested);
		Assert.Equal("game", music.audio.clip.name);
		NoExceptions();
	}

	static HighScoreBoard Board()
	{
		HighScoreBoard board = Add<HighScoreBoard>();
		board.leaderBoardBG = Tex("Board"); board.gameOverBG = Tex("GameOver"); board.confirmHighlight = Tex("Confirm");
		board.mainMenuHighlight = Tex("Menu"); board.clearHighlight = Compose.Blank("Clear", 100, 50);
		board.starField = Tex("Stars"); board.frontStarField = Tex("FrontStars");
		return board;
	}

	[Fact]
	public void HighScoresInsertANamedScoreRefuseAnEmptyNameAndRestoreDefaults()
	{
		Compose.NewGame();
		Board();
		// A score of 900 is below the lowest default entry of 1000, so the ten default rows show
		// and no name field appears.
		ScoreTracker.score = 900;
		Host.Step(1);
		List<string> rows = Labels();
		Assert.Equal(10, rows.Count);
		Assert.Equal(("1 Nova Ray 10000", "10 Kit Photon 1000"), (rows[0], rows[9]));
		Assert.Null(Host.Drawn.Find(r => r.kind == "textfield"));

		Compose.NewGame();
		HighScoreBoard board = Board();
		ScoreTracker.score = 5500;
		Host.Step(1);
		Assert.Equal("Anon", Host.Drawn.Find(r => r.kind == "textfield").text);
		// Deleting the default Anon leaves an empty name, and confirming it is refused: the field
		// stays open and the score stays 5500.
		Host.Type("\b\b\b\b");
		Press(260, 320);
		Host.Step(1);
		Assert.Equal("", Host.Drawn.Find(r => r.kind == "textfield").text);
		Assert.Equal(5500, ScoreTracker.score);
		// Names are cut to 12 characters, so "Zoe Quantum-Star" is kept as "Zoe Quantum-".
		Host.Type("Zoe Quantum-Star");
		Host.Step(1);
		Assert.Equal("Zoe Quantum-", Host.Drawn.Find(r => r.kind == "textfield").text);
		Key("return");
		Host.Step(1);
		rows = Labels();
		// The score of 5500 enters at rank 6, between 6000 and 5000, and later rows move down one.
		// The table stays at ten rows, dropping the 1000 entry, and the score is reset to 0.
		Assert.Equal(new[] { "5 Lia Nebula 6000", "6 Zoe Quantum- 5500", "7 Tom Pulsar 5000", "10 Bo Stardust 2000" },
			new[] { rows[4], rows[5], rows[6], rows[9] });
		Assert.Equal(10, rows.Count);
		Assert.DoesNotContain(rows, r => r.Contains("Kit Photon"));
		Assert.Equal(0, ScoreTracker.score);
		Object.Destroy(board.gameObject);
		// A new board still shows the Zoe entry saved above.
		Board();
		ScoreTracker.score = 2500;
		Host.Step(1);
		// While the name field is open, p goes into the name and leaves the table alone. Once the
		// 2500 entry is saved, a lone p restores the default table, which puts Tom Pulsar back at
		// rank 6.
		Host.Type("p");
		Key("p"); // typed into the name, not the hotkey
		Assert.Equal("6 Zoe Quantum- 5500", Labels()[5]);
		Key("return");
		Host.Step(1);
		Key("p");
		Host.Step(1);
		Assert.Equal("6 Tom Pulsar 5000", Labels()[5]);
		Press(420, 300);
		Assert.Equal("title", Host.LevelRequested);
		NoExceptions();
	}

	[Fact]
	public void PauseMenuResumesHelpsAndQuits()
	{
		// Each row gives the level and score at quit time, the scene quitting must request and the
		// song then playing. Level 1 with 300 goes to high scores, level 0 with 300 goes to the
		// title with game music kept, and level 0 with 12000 goes to high scores.
		foreach ((int level, int score, string to, string song) in new[] { (1, 300, "HighScoreScene", "gameOver"), (0, 300, "title", "game"), (0, 12000, "HighScoreScene", "gameOver") })
		{
			Compose.NewGame();
			MusicHandler music = Compose.Music();
			ScoreTracker tracker = Compose.Tracker();
			Host.Step(1);
			music.PlayGameMusic();
			ScoreTracker.level = level;
			ScoreTracker.score = score;
			// Return pauses the game, opens the pause screen and makes the tracker play its pause
			// clip.
			Key("return");
			Assert.True(ScoreTracker.pause && ScoreTracker.pauseScreen);
			Assert.Equal("pause", tracker.audio.clip.name);
			Assert.True(tracker.audio.isPlaying);
			Host.Step(1);
			Assert.Equal(125f, Drawn("PauseMenu").rect.x);
			// The help button swaps the menu for the help screen, its exit button brings the menu
			// back, and resume clears both pause flags.
			Press(240, 300);
			Host.Step(1);
			Assert.True(ScoreTracker.helping);
			Assert.NotNull(Drawn("Help"));
			Assert.Null(Drawn("PauseMenu"));
			Press(250, 570);
			Host.Step(1);
			Assert.NotNull(Drawn("PauseMenu"));
			Press(170, 300);
			Assert.False(ScoreTracker.pause || ScoreTracker.pauseScreen);
			Key("return");
			Press(320, 300);
			Assert.False(ScoreTracker.pause);
			Assert.Equal(to, Host.LevelRequested);
			Assert.Equal(song, music.audio.clip.name);
			NoExceptions();
		}
	}

	[Fact]
	public void LevelEndTallyCountsUpEachEnemyNameEveryFifthFrame()
	{
		Compose.NewGame();
		Compose.Ship();
		Compose.Music();
		Compose.Tracker();
		string[] names = { "Gnat", "Drone", "Gnat", "Gnat" };
		for (int i = 0; i < names.Length; i++)
			Compose.Enemy<Enemy>(names[i], new Vector3(0, 0, 10 + 6 * i), 1, names[i] == "Gnat" ? 50 : 100).moveSpeed = 0;
		Host.Step(1);
		ScoreTracker.levelEndPrep = true;
		// Fire is held for 120 frames. At frame 30 enemies remain, so levelEnd must still be
		// false.
		Host.Hold("w");
		List<string> seen = new List<string>();
		for (int i = 0; i < 200; i++)
		{
			if (i == 120) Host.Release("w");
			Host.Step(1);
			if (i == 30) Assert.False(ScoreTracker.levelEnd);
			// Each frame's tally lines are joined with | so the frame where a count changes can be
			// found.
			seen.Add(string.Join("|", Labels().FindAll(t => t.Contains(" x "))));
		}
		Assert.True(ScoreTracker.levelEnd);
		Assert.Equal(4, ScoreTracker.bulletsHit);
		Assert.Contains("LEVEL COMPLETE", Labels());
		// Counts rise one step every five frames: Gnat reads 1, 2 and 3 at that frame and 5 and 10
		// frames later, and the Drone line has not appeared by then.
		int gnat = seen.FindIndex(s => s.StartsWith("Gnat: 1 x 50 = "));
		Assert.Equal("Gnat: 2 x 50 = ", seen[gnat + 5].Split('|')[0]);
		Assert.Equal("Gnat: 3 x 50 = ", seen[gnat + 10].Split('|')[0]);
		Assert.DoesNotContain("Drone", seen[gnat + 10]);
		List<string> labels = Labels();
		string accuracy = ((float)ScoreTracker.bulletsHit / ScoreTracker.bulletsShot).ToString("0.00") + " x " + ScoreTracker.bulletsShot + " : ";
		Assert.Equal(new[] { "Gnat: 3 x 50 = ", "150", "Drone: 1 x 100 = ", "100", "Beginning Score:", "0", "Accuracy Bonus: " + accuracy, "4", "Total Score:", "" + ScoreTracker.score },
			labels.GetRange(labels.IndexOf("LEVEL COMPLETE") + 1, 10).ToArray());
		// Kills give 150 + 100 = 250 and the bonus adds 4, so the total is 254, and the screen
		// leaves the game paused.
		Assert.Equal(4 + 250, ScoreTracker.score);
		Assert.True(ScoreTracker.pause);
		NoExceptions();
	}

	[Fact]
	public void EndScreenSaysGameOverLevelCompleteOrGameWinAndItsButtonsGoOn()
	{
		// With no lives the screen reads GAME OVER and plays the gameOver song. The button at x
		// 400 does nothing, and the one at x 80 opens the high scores.
		LevelEnd(0, 3);
		Host.Step(2);
		Assert.Contains("GAME OVER", Labels());
		Assert.Equal("gameOver", MusicHandler.instance.audio.clip.name);
		Assert.Equal("lock", GUI.skin.button.hover.background.name);
		Press(400, 540);
		Assert.Null(Host.LevelRequested);
		Press(80, 540);
		Assert.Equal("HighScoreScene", Host.LevelRequested);

		// Ending level 7 with lives left reads GAME WIN!, and the same button leads to the credits
		// with the credits song.
		LevelEnd(2, 7);
		Host.Step(2);
		Assert.Contains("GAME WIN!", Labels());
		Press(80, 540);
		Assert.Equal("credits", Host.LevelRequested);
		Assert.Equal("credits", MusicHandler.instance.audio.clip.name);

		// Retry restarts Level 3 with lives reset to 3 and the score back at 700, the value when
		// the level's first frame ran, not the 2000 set later.
		LevelEnd(2, 3);
		ScoreTracker.score = 2000;
		Host.Step(2);
		Assert.Contains("LEVEL COMPLETE", Labels());
		Press(240, 540);
		Assert.Equal(("Level 3", 700, 3), (Host.LevelRequested, ScoreTracker.score, ScoreTracker.lives));
		Assert.Equal("game", MusicHandler.instance.audio.clip.name);

		// The button at x 400 loads the next level and clears levelEnd and pause.
		LevelEnd(2, 3);
		Host.Step(2);
		Press(400, 540);
		Assert.Equal("Level 4", Host.LevelRequested);
		Assert.False(ScoreTracker.levelEnd || ScoreTracker.pause);
		NoExceptions();
	}

	[Fact]
	public void HudShowsScoreLevelLivesAndTurnsTheWeaponDial()
	{
		Compose.NewGame();
		GameObject ship = Compose.Ship();
		Compose.Tracker();
		Compose.Music();
		// The score is padded to six digits, so 4321 shows as 004321, level 3 shows as 03, and two
		// lives draw two lifeIcon textures.
		ScoreTracker.score = 4321; ScoreTracker.level = 3; ScoreTracker.lives = 2;
		ScoreTracker.weaponLevels[1] = 2;
		Host.Step(2);
		List<string> labels = Labels();
		Assert.Contains("Score\n004321", labels);
		Assert.Contains("Level\n", labels);
		Assert.Contains("03", labels);
		Assert.Equal(2, Host.Drawn.FindAll(r => r.texture != null && r.texture.name == "lifeIcon").Count);
		// The dial puts the selected weapon at 0 and its neighbours at 60 and -60. The ice icon is
		// read through either texture because at weapon level 2 it alternates between them, as the
		// ten-frame loop checks.
		Assert.Equal((0f, 60f, -60f), (Drawn("FireWeapon").angle, Drawn("IceWeaponOVERDRIVE")?.angle ?? Drawn("IceWeapon").angle, Drawn("LightningWeapon").angle));
		Assert.Contains("3", labels);
		bool blinkOn = false, blinkOff = false;
		for (int i = 0; i < 10; i++) { Host.Step(1); blinkOn |= Drawn("IceWeaponOVERDRIVE") != null; blinkOff |= Drawn("IceWeapon") != null; }
		Assert.True(blinkOn && blinkOff);
		// d selects weapon 1, and 20 frames later each icon has turned 60 degrees, with ice at 0.
		// The backgrounds sit at 0 for ice and at ±500 for the others.
		Key("d");
		Assert.Equal(1, ship.GetComponent<WeaponSelection>().selectedWeapon);
		Host.Step(20);
		GUIRecord ice = Drawn("IceWeapon") ?? Drawn("IceWeaponOVERDRIVE");
		Assert.Equal((-60f, 0f, 60f), (Drawn("FireWeapon").angle, ice.angle, Drawn("LightningWeapon").angle));
		foreach (GUITexture bg in Object.FindObjectsOfType(typeof(GUITexture)) as GUITexture[])
			Assert.Equal(bg.texture.name == "IceBG" ? 0 : bg.texture.name == "FireBG" ? 500 : -500, bg.pixelInset.x);
		NoExceptions();
	}

	/// <summary>
	/// Disabling the boss keeps its own Update from running, so the HUD only reads its fields.
	/// </summary>
	static T Boss<T>(string name) where T : MonoBehaviour, new()
	{
		T boss = Add<T>(name);
		boss.enabled = false;
		return boss;
	}

	[Fact]
	public void HudHealthBarSlidesWithHpAndBossBarsCarryTheirNames()
	{
		Compose.NewGame();
		GameObject ship = Compose.Ship();
		Compose.Tracker();
		Compose.Music();
		ShipControl control = ship.GetComponent<ShipControl>();
		Host.Step(1);
		TrinityOverdriveGUI hud = ship.GetComponent<TrinityOverdriveGUI>();
		Assert.Equal(0f, ((Rect)Field(hud, "healthCrop")).x);
		int full = control.hp;
		control.hp = full / 2;
		Host.Step(1);
		// The crop slides by (1 - hp/full) × 500 / 2.3, and the box sits at -500/9 minus that
		// amount. For full = 10 and hp 5, the crop is about 108.70 and the box about -164.25.
		float offset = (1 - (float)(full / 2) / full) * 500 / 2.3f;
		Assert.Equal(offset, ((Rect)Field(hud, "healthCrop")).x, 3);
		Assert.Equal(-500 / 9f - offset, ((Rect)Field(hud, "healthBox")).x, 3);
		Assert.Null(Drawn("BossHealthBG"));

		Boss<BossEnemyHangar>("BossBody").hp = 300;
		Boss<ThrustersBehavior>("ThrusterPort");
		Boss<Phase2Boss>("MissleWall");
		Boss<ControlTowerBehavior>("ControlTower");
		Enrage uzura = Boss<Enrage>("UzuraCounter");
		uzura.numHealth = 7;
		hud.Uzura = uzura;
		// Each BossHealthLoad message with the suffix shown brings up the bar and a name drawn at
		// 90 degrees. The name's x is 250 minus 9 per character, so the nine-character Claw Wing
		// sits at 169.
		foreach ((string message, string boss) in new[] { ("", "Claw Wing"), ("Thrusters", "Thruster Port"), ("MissileTurret", "Missile Wall"), ("ControlTower", "Control Tower"), ("Uzura", "Uzura") })
		{
			ship.SendMessage("BossHealthLoad" + message);
			Host.Step(1);
			GUIRecord name = Host.Drawn.Find(r => r.text == boss);
			Assert.Equal((90f, 250f - 9 * boss.Length), (name.angle, name.rect.x));
			Assert.NotNull(Drawn("BossHealthBG"));
			if (boss != "Claw Wing") continue;
			Texture2D bar = Resources.Load("BossHealth") as Texture2D;
			Assert.Equal(bar.height / 4f, Drawn("BossHealthHURT").rect.height, 3);
		}
		NoExceptions();
	}

	[Fact]
	public void MusicSurvivesALevelLoadAndLowersForPause()
	{
		Compose.NewGame();
		MusicHandler music = Compose.Music();
		Title();
		Host.Step(1);
		// After the level select is requested and a frame runs, the first music object remains
		// while the title camera is gone. A second MusicHandler composed afterwards is destroyed,
		// leaving the first one as instance, playing the title song at full volume.
		Press(100, 450);
		Assert.Equal("sceneselection", Host.LevelRequested);
		Host.Step(1);
		Assert.True(music);
		Assert.Null(GameObject.Find("Main Camera"));
		MusicHandler second = Compose.Music();
		Compose.Tracker();
		Host.Step(2);
		Assert.False(second);
		Assert.Same(music, MusicHandler.instance);
		Assert.Equal(("title", 1f), (music.audio.clip.name, music.audio.volume));
		float[] volumes = new float[4];
		for (int i = 0; i < 4; i++)
		{
			if (i == 2) music.PlayGameOverMusic();
			Key("return");
			Host.Step(1);
			volumes[i] = music.audio.volume;
		}
		// Pause lowers game music from 1 to 0.6, and resuming restores 1. With game-over music,
		// pause gives 0.2 and resuming gives 0.6.
		Assert.Equal(new[] { 0.6, 1, 0.2, 0.6 }, System.Array.ConvertAll(volumes, v => System.Math.Round(v, 3)));
		music.PlayVictoryMusic();
		// The victory song is still playing at 290 frames and has stopped by 310.
		Host.Step(290);
		Assert.True(music.audio.isPlaying);
		Host.Step(20);
		Assert.False(music.audio.isPlaying);
		NoExceptions();
	}

	[Fact]
	public void BossMusicIsSilentEightSecondsThenFadesInOverFour()
	{
		Compose.NewGame();
		MusicHandler music = Compose.Music();
		Host.Step(1);
		music.PlayGameMusic();
		music.PlayBossMusic();
		// At 60 frames per second the boss clip stays at volume 0 through 470 frames and is
		// playing by frame 482. It reaches about 0.5 two seconds into its fade and full volume
		// once four seconds have passed.
		Host.Step(470);
		Assert.Equal(("boss", 0f), (music.audio.clip.name, music.audio.volume));
		Host.Step(12);
		Assert.True(music.audio.isPlaying);
		Host.Step(120);
		Assert.Equal(0.5f, music.audio.volume, 1);
		Host.Step(125);
		Assert.Equal(1f, music.audio.volume);
		NoExceptions();
	}

	[Fact]
	public void TutorialCardPausesUntilItsButtonOrReturnAndIntroObjectsFreeze()
	{
		Compose.NewGame();
		Compose.Tracker();
		Compose.Music();
		Enemy enemy = Compose.Enemy<Enemy>("Gnat", new Vector3(0, 0, 20), 3, 50);
		GUIIntroPauserDestroyer intro = Add<GUIIntroPauserDestroyer>("IntroCard");
		intro.killTime = 1;
		AnimationState state = Host.Animate(intro.gameObject, "Slide", 5);
		intro.animation.Play("Slide");
		Add<TutorialPauser>("TutorialCard");
		Host.Step(1);
		float z = enemy.transform.position.z;
		// After 120 frames the card has paused the game: the intro outlives its 1 s killTime, its
		// 5 s Slide clip is frozen at speed 0 near its start, and the enemy has not moved.
		Host.Step(119);
		Assert.True(ScoreTracker.pause);
		Assert.True(intro);
		Assert.Equal(0f, state.speed);
		Assert.True(state.time < 0.1f);
		Assert.Equal(z, enemy.transform.position.z);
		// The card's button removes it, unpauses the game, restores clip speed 1 and lets the
		// enemy move; the intro is gone 60 frames later.
		Press(250, 455);
		Host.Step(1);
		Assert.Null(GameObject.Find("TutorialCard"));
		Assert.False(ScoreTracker.pause);
		Assert.Equal(1f, state.speed);
		Assert.True(enemy.transform.position.z < z);
		Host.Step(60);
		Assert.False(intro);

		// A second card pauses the game within three frames, and Return dismisses it the same way.
		Add<TutorialPauser>("TutorialCard");
		Host.Step(3);
		Assert.True(ScoreTracker.pause);
		Key("return");
		Host.Step(1);
		Assert.False(ScoreTracker.pause);
		Assert.Null(GameObject.Find("TutorialCard"));
		NoExceptions();
	}

	[Fact]
	public void TutorialCameraEasesToTheFirstClearPointAndFacesTheShip()
	{
		Compose.NewGame();
		GameObject ship = Compose.Make("TutorialShip", Vector3.zero, "Ship", 1);
		Compose.Make("Rock", new Vector3(0, 0, -10), "Untagged", 2);
		OverheadCameraTutorial cam = Add<OverheadCameraTutorial>("Main Camera");
		cam.transform.position = new Vector3(0, 0, -20);
		cam.smooth = 3;
		// After 300 frames with smooth 3, the camera must sit within 0.05 of the point a quarter
		// of the way from (0, 0, -20) toward (0, 19.5, 0) and face the ship at the origin.
		Host.Step(300);
		Vector3 first = Vector3.Lerp(new Vector3(0, 0, -20), new Vector3(0, 19.5f, 0), 0.25f);
		Assert.True(Vector3.Distance(first, cam.transform.position) < 0.05f);
		Assert.Equal(1f, Vector3.Dot(cam.transform.forward, (ship.transform.position - cam.transform.position).normalized), 3);
		NoExceptions();
	}

	[Fact]
	public void CreditsEnemyStopsThenTheCreditsEnd()
	{
		// Each row gives the score and the scene the credits must request; the third row sets
		// levelToLoad in place of the default title.
		foreach ((int score, string to) in new[] { (500, "title"), (20000, "HighScoreScene"), (500, "sceneselection") })
		{
			Compose.NewGame();
			MusicHandler music = Compose.Music();
			ScoreTracker.score = score;
			CreditsEnemy lead = Compose.Enemy<CreditsEnemy>("Nova", new Vector3(0, 0, 30), 3, 100);
			EndCreditsScene ending = lead.gameObject.AddComponent<EndCreditsScene>();
			if (to == "sceneselection") ending.levelToLoad = to;
			lead.moveSpeed = 8;
			// Moving at 8 from z = 30, the lead has stopped by frame 121 at z between 13.8 and 14,
			// which is about 16 units of travel.
			Host.Step(121);
			Assert.Equal(0f, lead.moveSpeed);
			Assert.True(lead.transform.position.z <= 14 && lead.transform.position.z > 13.8f);
			// No scene is requested at frame 291, but one is by frame 306.
			Host.Step(170);
			Assert.Null(Host.LevelRequested);
			Host.Step(15);
			Assert.Equal(to, Host.LevelRequested);
			// The music switches to the game-over song only when the score exceeds 10000.
			Assert.Equal(score > 10000, music.audio.clip == music.gameOverSong);
		}

		NoExceptions();
	}
}
