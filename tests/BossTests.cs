/*
 * Builds each boss scene in code with the Compose helpers, runs it frame by frame through Host and
 * checks the fights, phase changes and death sequences. The checks read boss fields, active flags,
 * drawn labels and ScoreTracker totals. Each test starts from one of the scene builders Hangar,
 * Battleship or Uzura, which call Compose.NewGame first and then set the public fields of the boss
 * scripts on objects named as the tests later find them. Host.Step advances frames, 60 to a second
 * in the counts written here, and Host.Hold and Release press keys, "w" being fire. Every test
 * ends with NoExceptions.
 */
using System.Linq;
using Assets.Script.EnemyBehavior;
using Assets.Script.EnemyBehavior.IkarugaBossFaith;
using Assets.Script.Weapons;
using UnityEngine;
using Xunit;

// The three boss scenes composed in code: each holds the objects its scripts find by name.
public class BossTests
{
	/// <summary>
	/// Deactivates and returns the object so that creating and hiding fit in one expression; until
	/// it is set active again, GameObject.Find and FindObjectsOfType skip it.
	/// </summary>
	static GameObject Off(GameObject go) { go.SetActive(false); return go; }
	/// <summary>
	/// Makes n inactive objects at the origin named name0 to name(n-1); for example
	/// Many("ExplosionLight", 6) gives ExplosionLight0 to ExplosionLight5, which the hangar scene
	/// then hands out as explosionLight1 to explosionLight6.
	/// </summary>
	static GameObject[] Many(string name, int n) { return Enumerable.Range(0, n).Select(i => Off(Compose.Make(name + i, Vector3.zero))).ToArray(); }
	/// <summary>
	/// A new card is built for every card field that asks for one, so no two fields share an
	/// object.
	/// </summary>
	static GameObject Card()
	{
		GameObject card = Compose.Make("FadeOutCard", Vector3.zero);
		card.AddComponent<MeshRenderer>();
		card.AddComponent<FadeOutCard>();
		Compose.Audio(card, 5);
		return card;
	}
	/// <summary>
	/// The death tests assert that its pretimer stays 0 while the boss exists and is above 0 once
	/// the boss is destroyed.
	/// </summary>
	static LevelAdvance Advance()
	{
		LevelAdvance a = Compose.Make("LevelAdvance", Vector3.zero).AddComponent<LevelAdvance>();
		a.level = 3;
		a.currentLevel = "Level 3";
		a.nextLevel = "Level 4";
		return a;
	}
	/// <summary>
	/// Fails when any line in Host.Log starts with "Exception in"; every test calls it last, after
	/// its other checks.
	/// </summary>
	static void NoExceptions() { Assert.Empty(Host.Log.FindAll(l => l.StartsWith("Exception in"))); }

	// The hangar scene: the fly-in, the hidden body and clamp, the camera and the level end.
	static BossEnemyHangar Hangar()
	{
		Compose.NewGame();
		GameObject ship = Compose.Ship();
		Compose.Tracker();
		Compose.Music();
		// The body starts at the fly-in position and is deactivated at the end of this builder;
		// the first test expects it active again after 14 seconds.
		GameObject body = Compose.Make("BossBody", new Vector3(0, -12.95f, 35), "Boss", 14);
		body.AddComponent<MeshRenderer>();
		Compose.Audio(body);
		GameObject cam = Compose.Make("MainCameraPrefab", new Vector3(0, 40, -10));
		cam.AddComponent<TractorBeamDynamicCamera>().focus = body;

		// The upper and lower saved parts are made at the same offsets as the moving parts, (0, 0,
		// 2) and (0, 0, -2), and both clamp scripts get them.
		GameObject clamp = Compose.Make("Clamp", new Vector3(12.78f, 0, 4), "Boss", 1);
		GameObject upper = Compose.Child(clamp, "UpperClamp", new Vector3(0, 0, 2));
		upper.AddComponent<SphereCollider>();
		GameObject lower = Compose.Child(clamp, "LowerClamp", new Vector3(0, 0, -2));
		lower.AddComponent<SphereCollider>();
		Compose.Child(clamp, "clampConnecter", Vector3.zero).AddComponent<SphereCollider>();
		GameObject upperSaved = Compose.Child(clamp, "UpperSaved", new Vector3(0, 0, 2));
		GameObject lowerSaved = Compose.Child(clamp, "LowerSaved", new Vector3(0, 0, -2));
		ClawBehavior claw = clamp.AddComponent<ClawBehavior>();
		// Both clamp scripts start disabled, and the clamp itself is deactivated when it is handed
		// to the boss.
		claw.enabled = false;
		claw.clamp = clamp;
		claw.player = ship;
		claw.upperClamp = upper;
		claw.lowerClamp = lower;
		claw.upperPosSaved = upperSaved;
		claw.lowerPosSaved = lowerSaved;
		claw.smooth = 10;
		claw.ClampResetPos = Compose.Make("ClampReset", clamp.transform.position);
		MagneticPullRight magnet = clamp.AddComponent<MagneticPullRight>();
		magnet.enabled = false;
		magnet.jointUpper = Compose.Child(clamp, "JointUpper", Vector3.zero);
		magnet.jointLower = Compose.Child(clamp, "JointLower", Vector3.zero);
		magnet.upperPosSaved = upperSaved;
		magnet.lowerPosSaved = lowerSaved;
		// The .collider calls here and on the tractor beam rely on the four-argument Compose.Make
		// giving the object a collider; without one they would throw on null.
		magnet.MagnetSpace = Off(Compose.Make("MagnetSpace", new Vector3(5, 0, -5), "Magnet", 8));
		magnet.MagnetSpace.collider.isTrigger = true;
		magnet.MagnetSpace.AddComponent<Rigidbody>();

		BossEnemyHangar boss = body.AddComponent<BossEnemyHangar>();
		boss.explode = Compose.Effect("BossExplosion");
		boss.Clamp = Off(clamp);
		boss.clampScript = claw;
		boss.magnetScript = magnet;
		// The beam starts inactive; the death test expects it active after the intro and inactive
		// right after the killing hit.
		boss.TractorBeam = Off(Compose.Make("TractorBeam", new Vector3(0, 0, 10), "Untagged", 25));
		boss.TractorBeam.collider.isTrigger = true;
		boss.TractorBeam.AddComponent<Rigidbody>();
		boss.TractorBeam.AddComponent<RotateTractor>().speed = 90;
		boss.TurretSet = Compose.Child(body, "TurretSet", new Vector3(0, 2, 0));
		boss.EMPTurret = Many("EMPTurret", 4);
		// Many builds the turrets inactive, so each one is switched on and then put under
		// TurretSet; the parent setter keeps their world position at the origin.
		foreach (GameObject t in boss.EMPTurret) { t.SetActive(true); t.transform.parent = boss.TurretSet.transform; t.AddComponent<HangarTurrets>().gun = Compose.Child(t, "Gun", Vector3.zero); }
		boss.chargeLight = Compose.Make("ChargeLight", Vector3.zero).AddComponent<Light>();
		// The death test expects these lights to come on in order: light 1 within six frames of
		// the hit and light 6 only after the boss is gone.
		GameObject[] lights = Many("ExplosionLight", 6);
		boss.explosionLight1 = lights[0]; boss.explosionLight2 = lights[1]; boss.explosionLight3 = lights[2];
		boss.explosionLight4 = lights[3]; boss.explosionLight5 = lights[4]; boss.explosionLight6 = lights[5];
		boss.TractorCannonBarrel = Compose.Child(body, "TractorCannonBarrel", Vector3.zero);
		boss.TractorCannonBarrel.AddComponent<TractorCannon>();
		boss.fadeOutCard = Card();
		boss.levelAdvanceObject = Advance().gameObject;
		boss.healthLoad = Compose.Clip("healthLoad", 0.2f);
		// The body is deactivated only after all its children and fields are wired.
		Off(body);

		// The fake clamp sits 16 units further along z than the real one (20 against 4); the first
		// test expects the BossIntro object to be gone once the fly-in is over.
		Intro intro = Compose.Make("BossIntro", Vector3.zero).AddComponent<Intro>();
		intro.Clamp = clamp;
		intro.RealBody = body;
		intro.FakeClamp = Compose.Make("FakeClamp", new Vector3(12.78f, 0, 20));
		intro.player = ship;
		return boss;
	}

	/// <summary>
	/// True when Host recorded a drawn label with exactly this text; the boss name cards and the
	/// end titles are checked this way.
	/// </summary>
	static bool Shown(string text) { return Host.Drawn.Exists(r => r.kind == "label" && r.text == text); }
	static void LevelEnded(string title) { Assert.True(ScoreTracker.levelEnd); Assert.True(Shown(title)); }

	[Fact]
	public void HangarBossFliesInFightsAndEndsTheLevel()
	{
		BossEnemyHangar boss = Hangar();
		// A burst fired at the fly-in before the body is there: the shots fly through nothing.
		Host.Hold("w");
		// Thirty frames of fire during the fly-in; a bulletsShot above 0 shows that the ship is
		// free to fire here, unlike the battleship and Uzura openings checked by
		// FireHeldFiresNothing.
		Host.Step(30);
		Host.Release("w");
		Assert.True(ScoreTracker.bulletsShot > 0);
		// Fourteen seconds more, 14.5 in all: the body and clamp are active, the intro object is
		// gone, the boss starts at 380 hp and its name card is drawn.
		Host.Step(60 * 14);
		Assert.True(boss.gameObject.activeSelf && boss.Clamp.activeSelf);
		Assert.False(GameObject.Find("BossIntro"));
		Assert.Equal(380, boss.hp);
		Assert.True(Shown("Claw Wing"));
		// The first phase (the tractor beam) pulls the ship in; a few hits end the fight.
		Host.Hold("w");
		Host.Step(10);
		// hp is forced down to 3 so that two seconds of held fire end the fight without working
		// through all 380 points.
		boss.hp = 3;
		Host.Step(60 * 2);
		Host.Release("w");
		Assert.True(boss.hp < 1);
		// Six seconds let the death sequence run before the boss is asserted destroyed, which the
		// stub's bool conversion reports as false.
		Host.Step(60 * 6);
		Assert.False(boss);
		// The kill is recorded under the name Claw Wing with a value of 10000, so the score must
		// be at least that.
		Assert.Contains(ScoreTracker.enemiesKilled, e => e.name == "Claw Wing" && e.scoreValue == 10000);
		Assert.True(ScoreTracker.score >= 10000);
		Host.Step(60 * 8);
		LevelEnded("LEVEL COMPLETE");
		NoExceptions();
	}

	[Fact]
	public void HangarPhaseNeverRepeatsTheLast()
	{
		BossEnemyHangar boss = Hangar();
		Host.Step(60 * 14);
		var phases = new System.Collections.Generic.List<int>();
		// Watches 200 seconds frame by frame and counts a phase change whenever phaseTimer is
		// lower than on the frame before, recording the phase number set on that frame; a timer of
		// 5.0 followed by 0.0 records one change.
		for (int i = 0; i < 60 * 200; i++)
		{
			float before = boss.phaseTimer;
			Host.Step(1);
			if (boss.phaseTimer < before) phases.Add(boss.phaseNumber);
		}
		// At least six changes, never the same phase twice in a row, and the phases seen are
		// exactly 1, 2 and 3.
		Assert.True(phases.Count >= 6);
		for (int i = 1; i < phases.Count; i++) Assert.NotEqual(phases[i - 1], phases[i]);
		Assert.Equal(new[] { 1, 2, 3 }, phases.Distinct().OrderBy(n => n));
		NoExceptions();
	}

	[Fact]
	public void HangarDeathSequenceSendsLevelEnd()
	{
		BossEnemyHangar boss = Hangar();
		Host.Step(60 * 14);
		LevelAdvance advance = boss.levelAdvanceObject.GetComponent<LevelAdvance>();
		// An overkill hit in the tractor-beam phase: the beam goes off with the rest.
		Assert.True(boss.TractorBeam.activeSelf);
		// A negative hp rather than exactly 0 checks that an overkill hit also starts the death
		// sequence.
		boss.hp = -5;
		Host.Step(6);
		Assert.True(boss.explosionLight1.activeSelf && !boss.explosionLight2.activeSelf);
		// The clamp, the cannon barrel and all turrets read false because they are destroyed,
		// while the tractor beam object still exists and is only inactive.
		Assert.False(boss.Clamp || boss.TractorCannonBarrel || boss.EMPTurret.Any(t => t) || boss.TractorBeam.activeSelf);
		// 60 * 5 / 2 is 150 frames, 2.5 seconds: light 4 is on, light 5 is not and no kill is
		// recorded yet.
		Host.Step(60 * 5 / 2);
		Assert.True(boss.explosionLight4.activeSelf && !boss.explosionLight5.activeSelf);
		Assert.Empty(ScoreTracker.enemiesKilled);
		// 90 frames more, 4.1 seconds after the hit: the kill is recorded exactly once, the boss
		// still exists and the level advance has not started.
		Host.Step(60 * 3 / 2);
		Assert.Single(ScoreTracker.enemiesKilled);
		Assert.True(boss && advance.pretimer == 0);
		// One more second: the boss is destroyed and the level advance runs; explosionLight6 is
		// still read through the destroyed boss's field, which an ordinary C# reference allows.
		Host.Step(60);
		Assert.False(boss);
		Assert.True(advance.pretimer > 0);
		Assert.True(boss.explosionLight6.activeSelf);
		NoExceptions();
	}

	/// <summary>
	/// Without emitter the effect is inactive with a ParticleSystem only; with emitter it stays
	/// active and gets a ParticleEmitter with emit off, so tests can watch the emit flag.
	/// </summary>
	static GameObject Fx(string name, bool emitter = false)
	{
		GameObject go = Off(Compose.Make(name, Vector3.zero));
		go.AddComponent<ParticleSystem>();
		if (emitter) { go.SetActive(true); go.AddComponent<ParticleEmitter>().emit = false; }
		return go;
	}
	/// <summary>
	/// A part tagged Boss at (0, 0, z) with a renderer, audio, the boss script T, a starting hp and
	/// an explosion effect named after the part; every battleship part here starts at hp 0.
	/// </summary>
	static T Part<T>(string name, float z, int hp) where T : BossEnemy, new()
	{
		GameObject go = Compose.Make(name, new Vector3(0, 0, z), "Boss", 2);
		go.AddComponent<MeshRenderer>();
		Compose.Audio(go);
		T b = go.AddComponent<T>();
		b.hp = hp;
		b.explode = Compose.Effect(name + "Explosion");
		return b;
	}

	// The battleship scene: the ship, its thrusters, missile wall, hangar doors, wave spawner and tower.
	static BattleshipBoss Battleship()
	{
		Compose.NewGame();
		Compose.Ship();
		Compose.Tracker();
		Compose.Music();
		BattleshipBoss boss = Compose.Make("BattleShip", Vector3.zero).AddComponent<BattleshipBoss>();
		boss.fadeOutCard = Card();
		boss.dummyPlayer = Compose.Make("DummyPlayer", Vector3.zero);
		boss.model = Compose.Make("BattleshipModel", Vector3.zero);
		boss.thanks = Card();
		boss.blackFadeOut = Card();
		// Ten inactive final explosions and six inactive pieces; the full run expects every piece
		// active and the model inactive after the tower falls.
		boss.FinalExplosionSet = Enumerable.Range(0, 10).Select(i => Fx("FinalExplosion" + i)).ToArray();
		boss.Pieces = Many("Piece", 6);
		foreach (GameObject piece in boss.Pieces) piece.AddComponent<CinematicPieceBehavior>();
		boss.CameraLight = Compose.Make("CameraLight", Vector3.zero).AddComponent<Light>();
		// Found later by name; its speed of -5 is the baseline that the thruster test compares
		// against.
		Compose.Make("TerrainPrime", Vector3.zero).AddComponent<MoveDownScript>().speed = -5;

		GameObject cam = Compose.Make("MainCameraPrefab", new Vector3(0, 40, -10));
		BattleshipOpeningCinematic opening = cam.AddComponent<BattleshipOpeningCinematic>();
		opening.smooth = 2;
		opening.fadeOutBlock = Card();
		opening.AdditiveScreenWipe = Compose.Make("ScreenWipe", Vector3.zero).AddComponent<Light>();
		cam.AddComponent<BattleshipPhase3Cinematic>().smooth = 2;

		// The thrusters carry level 6 and the next level "credits"; the full run expects
		// ScoreTracker.level to end at 7.
		ThrustersBehavior thrusters = Part<ThrustersBehavior>("ThrusterPort", 15, 0);
		thrusters.healthLoad = Compose.Clip("healthLoad", 0.2f);
		thrusters.BtSChargingOrb = Fx("ChargingOrb");
		thrusters.ChargingParticles = Fx("ChargingParticles");
		thrusters.Afterburner = Off(Compose.Make("Afterburner", Vector3.zero));
		thrusters.model = Compose.Make("ThrusterModel", Vector3.zero);
		thrusters.model.AddComponent<MeshRenderer>();
		// Each thruster effect is active with emit off; the thruster test reads thruster1's emit
		// flag to see when the thrusters fire.
		thrusters.thruster1 = Fx("Thruster1", true); thrusters.subthruster1 = Fx("Subthruster1", true);
		thrusters.thruster2 = Fx("Thruster2", true); thrusters.thruster3 = Fx("Thruster3", true);
		thrusters.thruster4 = Fx("Thruster4", true); thrusters.thruster5 = Fx("Thruster5", true);
		thrusters.subthruster5 = Fx("Subthruster5", true);
		thrusters.level = 6;
		thrusters.currentLevel = "BattleshipBoss";
		thrusters.nextLevel = "credits";

		Phase2Boss wall = Part<Phase2Boss>("MissleWall", 25, 0);
		wall.healthLoad = thrusters.healthLoad;
		// Two gun points, 3 units to either side of the wall, fire the Missile effect.
		wall.gunPos = new[] { Compose.Child(wall.gameObject, "Gun0", new Vector3(-3, 0, 0)).transform, Compose.Child(wall.gameObject, "Gun1", new Vector3(3, 0, 0)).transform };
		wall.bullet = Compose.Effect("Missile", 1);
		wall.model = Compose.Make("WallModel", Vector3.zero);
		Anim(wall.model);

		Compose.Make("HangarBayDoor1", new Vector3(-20, -2, 126.5f)).AddComponent<HangarBayDoorLeft>().door = Anim(Compose.Make("Door", Vector3.zero));
		Compose.Make("HangarBayDoor2", new Vector3(20, -2, 126.5f)).AddComponent<HangarBayDoorRight>();

		ControlTowerBehavior tower = Part<ControlTowerBehavior>("ControlTower", 35, 0);
		tower.healthLoad = thrusters.healthLoad;
		tower.explode1 = Compose.Effect("TowerExplosion", 0.1f);
		tower.FadeOutBlock = Card();
		tower.Fire1 = Fx("Fire1", true); tower.Fire2 = Fx("Fire2", true); tower.Fire3 = Fx("Fire3", true); tower.Fire4 = Fx("Fire4", true);
		tower.Smoke = Off(Compose.Make("Smoke", Vector3.zero));

		// The phase test expects WaveOne and WaveTwo clones to appear from this spawner, and
		// expects the spawner and all three rods to be gone by the end.
		WaveSpawner spawner = Compose.Make("WaveSpawner", new Vector3(40, 0, 60)).AddComponent<WaveSpawner>();
		spawner.wave = Compose.Prefab("SwarmCinematic");
		spawner.waveOne = Compose.Prefab("WaveOne");
		spawner.waveTwo = Compose.Prefab("WaveTwo");
		spawner.ControlTower = tower.gameObject;
		spawner.doors = Anim(Compose.Make("Doors", Vector3.zero));
		// Rods named Rod1 to Rod3 stand at x -20 and z 10, 20 and 30, each with a light and a
		// charge threshold of 5.
		FriendlyLightningRod[] rods = Enumerable.Range(1, 3).Select(i => Compose.Enemy<FriendlyLightningRod>("Rod" + i, new Vector3(-20, 0, 10 * i), 5, 0)).ToArray();
		foreach (FriendlyLightningRod rod in rods) { rod.gameObject.AddComponent<Light>(); rod.chargeThreshold = 5; }
		spawner.FriendlyLightningRod1 = rods[0].gameObject; spawner.FriendlyLightningRod2 = rods[1].gameObject; spawner.FriendlyLightningRod3 = rods[2].gameObject;
		return boss;
	}
	/// <summary>
	/// Registers a Play animation on the object with Host.Animate and returns the object, so the
	/// doors and models above are wired and animated in one expression.
	/// </summary>
	static GameObject Anim(GameObject go) { Host.Animate(go, "Play", 1); return go; }

	// Waits for the part's health fill, then a few hits as the end of its fight.
	static void Shoot(BossEnemy part, int full)
	{
		// Steps for up to 60 seconds until hp reaches full; with full 0 the loop ends at once, so
		// Shoot(t, 0) kills without waiting.
		for (int i = 0; i < 60 * 60 && part.hp < full; i++) Host.Step(1);
		Host.Step(1);
		// After one more frame hp is set to 2, so that a few hits are enough; then fire is held
		// for up to five seconds or until hp drops below 1.
		part.hp = 2;
		Host.Hold("w");
		for (int i = 0; i < 60 * 5 && part.hp > 0; i++) Host.Step(1);
		Host.Release("w");
		Assert.True(part.hp < 1);
	}

	// Fire held for a second after the given seconds: the locked ship fires nothing.
	static void FireHeldFiresNothing(int afterSeconds)
	{
		Host.Step(60 * afterSeconds);
		Host.Hold("w");
		Host.Step(60);
		Host.Release("w");
		// This holds only while nothing has fired since the game began, so each test calls this
		// helper before any other fire.
		Assert.Equal(0, ScoreTracker.bulletsShot);
	}

	[Fact]
	public void BattleshipFromOpeningToGameWin()
	{
		BattleshipBoss boss = Battleship();
		ThrustersBehavior thrusters = GameObject.Find("ThrusterPort").GetComponent<ThrustersBehavior>();
		// Fire held during the opening cinematic: the ship's control is held, nothing fires.
		FireHeldFiresNothing(5);
		// After six seconds the thrusters' hp has risen from 0 to 1; Shoot then waits until it
		// reaches 801.
		Assert.Equal(1, thrusters.hp);
		Shoot(thrusters, 801);
		// One frame after the kill the thrusters are destroyed.
		Host.Step(1);
		Assert.False(thrusters);
		// The missile wall's volley: each missile leaves level, upright and toward the ship's side.
		for (int i = 0; i < 60 * 5 && !GameObject.Find("Missile(Clone)"); i++) Host.Step(1);
		Assert.All(Object.FindObjectsOfType(typeof(GameObject)).Where(o => o.name == "Missile(Clone)"), o => EnemyTests.LeavesLevelTowardTheShip(((GameObject)o).transform));
		Shoot(GameObject.Find("MissleWall").GetComponent<Phase2Boss>(), 250);
		// Up to 100 seconds for the spawner to be destroyed; after that none of the rods may
		// remain.
		for (int i = 0; i < 60 * 100 && GameObject.Find("WaveSpawner"); i++) Host.Step(1);
		Assert.False(GameObject.Find("Rod1") || GameObject.Find("Rod2") || GameObject.Find("Rod3"));
		Shoot(GameObject.Find("ControlTower").GetComponent<ControlTowerBehavior>(), 120);
		// Nine seconds after the tower's kill the ship is gone, every piece is shown instead of
		// the model, and the level has not ended yet.
		Host.Step(60 * 9);
		Assert.False(GameObject.Find("Ship"));
		Assert.True(boss.Pieces.All(p => p.activeSelf) && !boss.model.activeSelf);
		Assert.False(ScoreTracker.levelEnd);
		// Twenty seconds more: the level count has advanced to 7 and the GAME WIN title is drawn.
		Host.Step(60 * 20);
		Assert.Equal(7, ScoreTracker.level);
		LevelEnded("GAME WIN!");
		NoExceptions();
	}

	[Fact]
	public void ThrustersHeatChargeAndFire()
	{
		Battleship();
		ThrustersBehavior t = GameObject.Find("ThrusterPort").GetComponent<ThrustersBehavior>();
		MoveDownScript terrain = GameObject.Find("TerrainPrime").GetComponent<MoveDownScript>();
		// Steps until the thrusters' hp rises above 1, for at most 30 seconds, then five more
		// seconds.
		for (int i = 0; i < 60 * 30 && t.hp <= 1; i++) Host.Step(1);
		Host.Step(60 * 5);
		// The cycle is checked in order: heat above 4 with the afterburner on; six seconds later
		// the orb and particles on with thruster1 not yet emitting; ten seconds later emission,
		// the orb and afterburner off and the terrain faster than -5.
		Assert.True(t.heatLevel > 4 && t.Afterburner.activeSelf && !t.BtSChargingOrb.activeSelf);
		Host.Step(60 * 6);
		Assert.True(t.BtSChargingOrb.activeSelf && t.ChargingParticles.activeSelf && !t.thruster1.particleEmitter.emit);
		Host.Step(60 * 10);
		Assert.True(t.thruster1.particleEmitter.emit && !t.BtSChargingOrb.activeSelf && !t.Afterburner.activeSelf);
		Assert.True(terrain.speed < -5);
		// Ten seconds later emission has stopped, heat is under 10, the afterburner is back on and
		// the terrain is beyond -50; five seconds after that the speed is back to -5 or slower.
		Host.Step(60 * 10);
		Assert.False(t.thruster1.particleEmitter.emit);
		Assert.True(t.heatLevel < 10 && t.Afterburner.activeSelf && terrain.speed < -50);
		Host.Step(60 * 5);
		Assert.True(terrain.speed >= -5);
		// One frost stack takes the heat back by half each frame.
		Object.Instantiate(GameObject.Find("Ship").GetComponent<IceGun>().bullet, t.transform.position, Quaternion.identity);
		Host.Step(10);
		Assert.True(t.heatLevel < 1);
		// Killed while charging: the orb and the charging particles stay off.
		for (int i = 0; i < 60 * 20 && !t.BtSChargingOrb.activeSelf; i++) Host.Step(1);
		// Shoot with full 0 skips the wait for the health fill.
		Shoot(t, 0);
		Host.Step(60);
		Assert.False(t.BtSChargingOrb.activeSelf || t.ChargingParticles.activeSelf);
		NoExceptions();
	}

	[Fact]
	public void BattleshipPhasesFollowMessagesThenTwoWavesAndTheFinal()
	{
		BattleshipBoss boss = Battleship();
		Phase2Boss wall = GameObject.Find("MissleWall").GetComponent<Phase2Boss>();
		ControlTowerBehavior tower = GameObject.Find("ControlTower").GetComponent<ControlTowerBehavior>();
		Host.Step(60 * 22);
		// Twenty-two seconds in, the battleship is within 3 units of (0, -13, 145); V compares by
		// distance.
		Assert.Equal(new Vector3(0, -13, 145), boss.transform.position, new V(3));
		// Phase three straight from phase one: the ship passes the wall's point, the wall stays asleep.
		boss.SendMessage("commencePhaseThree");
		Host.Step(60 * 6);
		// The wall's hp is still 0 six seconds after the message, and the battleship is within 1
		// unit of (0, -12, 5).
		Assert.Equal(0, wall.hp);
		Assert.Equal(new Vector3(0, -12, 5), boss.transform.position, new V(1));
		// WaveOne appears between 16 and 19 seconds after the message (6 + 10, then + 3), and by
		// then the tower is inactive.
		Host.Step(60 * 10);
		Assert.Null(GameObject.Find("WaveOne(Clone)"));
		Host.Step(60 * 3);
		Assert.NotNull(GameObject.Find("WaveOne(Clone)"));
		Assert.False(tower.gameObject.activeSelf);
		// WaveTwo appears between 26 and 29 seconds after the message (19 + 7, then + 3).
		Host.Step(60 * 7);
		Assert.Null(GameObject.Find("WaveTwo(Clone)"));
		Host.Step(60 * 3);
		Assert.NotNull(GameObject.Find("WaveTwo(Clone)"));
		// The spawner still exists at 56 seconds and is gone by 58, along with Rod1.
		Host.Step(60 * 27);
		Assert.NotNull(GameObject.Find("WaveSpawner"));
		Host.Step(60 * 2);
		Assert.Null(GameObject.Find("WaveSpawner"));
		Assert.Null(GameObject.Find("Rod1"));
		// Ten seconds later the battleship is within 0.1 of (0, -12, -130), and the tower's hp has
		// been filled to 120.
		Host.Step(60 * 10);
		Assert.Equal(new Vector3(0, -12, -130), boss.transform.position, new V(0.1f));
		Assert.Equal(120, tower.hp);
		NoExceptions();
	}
	[Fact]
	public void LightningRodChainsABoltToTheShip()
	{
		Compose.NewGame();
		GameObject ship = Compose.Ship();
		LightningRod rod = Compose.Make("LightningRod", new Vector3(5, 0, 0), "Boss", 1).AddComponent<LightningRod>();
		rod.lightbolt = Compose.Bolt();
		rod.bullet = Compose.Effect("RodStrike", 0.2f);
		// The charge starts at the threshold of 2, so the rod fires within six frames and its
		// charge falls back to 0.
		rod.chargeThreshold = 2;
		rod.charge = 2;
		Host.Step(6);
		Assert.Equal(0, rod.charge);
		// One strike: none while the shoot timer ran.
		Assert.Single(Object.FindObjectsOfType(typeof(GameObject)), o => o.name == "RodStrike(Clone)");
		// The strike lands on the ship's position, and the bolt's line runs through just two
		// points, from the rod to the ship.
		Assert.Equal(ship.transform.position, GameObject.Find("RodStrike(Clone)").transform.position);
		LineRenderer bolt = GameObject.Find("LightningBolt(Clone)").GetComponent<LineRenderer>();
		Assert.Equal(new[] { rod.transform.position, ship.transform.position }, bolt.positions);
		// A second gun in range of the ship only: the chain's second bolt goes on to it.
		GameObject wing = Compose.Make("Wingman", new Vector3(0, 0, -20));
		wing.AddComponent<WeaponSelection>().enabled = false;
		rod.charge = 4;
		Host.Step(6);
		Assert.Equal(0, rod.charge);
		Assert.Contains(Object.FindObjectsOfType(typeof(LineRenderer)), l => ((LineRenderer)l).positions.SequenceEqual(new[] { ship.transform.position, wing.transform.position }));
		NoExceptions();
	}

	/// <summary>
	/// Compares vectors by Euclidean distance up to d. GetHashCode returns 0 because vectors that
	/// count as equal can still differ and would otherwise hash apart.
	/// </summary>
	class V : System.Collections.Generic.IEqualityComparer<Vector3>
	{
		float d;
		public V(float d) { this.d = d; }
		public bool Equals(Vector3 a, Vector3 b) { return Vector3.Distance(a, b) <= d; }
		public int GetHashCode(Vector3 v) { return 0; }
	}

	// The Uzura scene: the body, its two halves with fourteen turrets, the enrage watcher and camera.
	static UzuraBehavior Uzura(int turrets = 14)
	{
		Compose.NewGame();
		GameObject ship = Compose.Ship();
		Compose.Tracker();
		Compose.Music();
		UzuraBehavior boss = Compose.Make("Uzura", Vector3.zero).AddComponent<UzuraBehavior>();
		boss.explosionSet1 = Many("Explosion", 13);
		boss.explosionSet2 = Many("Explosion2", 13);
		boss.circularWipe = Off(Compose.Make("CircularWipe", Vector3.zero));
		boss.genParticles = Off(Compose.Make("GenParticles", Vector3.zero));
		boss.finalexplosion = Off(Compose.Make("FinalExplosion", Vector3.zero));
		boss.cameraFlare = Off(Compose.Make("CameraFlare", Vector3.zero));
		boss.fadeOutCard = Card();
		boss.levelAdvanceObject = Advance().gameObject;
		boss.spotLight1 = Compose.Make("Spot1", Vector3.zero).AddComponent<Light>();
		boss.spotLight2 = Compose.Make("Spot2", Vector3.zero).AddComponent<Light>();
		boss.spotLight3 = Compose.Make("Spot3", Vector3.zero).AddComponent<Light>();
		// Spot lights 1 and 2 start at intensity 0; the death test expects spotLight1 above 1
		// during the finale and back at 0 when the wipe starts.
		boss.spotLight1.intensity = boss.spotLight2.intensity = 0;
		Compose.Make("LowHalf", Vector3.zero).AddComponent<RotateLowHalf>();
		Compose.Make("UpperHalf", Vector3.zero).AddComponent<RotateUpperHalf>();
		Compose.Make("MainCameraPrefab", new Vector3(0, 40, -10)).AddComponent<UzuraDynamicCamera>();
		Enrage enrage = Compose.Make("RotatingTurret", Vector3.zero).AddComponent<Enrage>();
		enrage.RotatingTurret = Off(Compose.Make("EnragedTurret", Vector3.zero));
		enrage.EnragedLight = Compose.Make("EnragedLight", Vector3.zero).AddComponent<Light>();
		enrage.EnragedLight.intensity = 0;
		// Enrage is put on the object named RotatingTurret, with the enraged turret inactive and
		// its light at 0, and the ship's TrinityOverdriveGUI is given it.
		ship.GetComponent<TrinityOverdriveGUI>().Uzura = enrage;
		for (int i = 0; i < turrets; i++)
		{
			// Turrets stand 2.5 units apart from z 2, so fourteen of them reach z 34.5; each
			// starts disabled, with one gun point 1.5 units behind it and an EnemyGun.
			Turret t = Compose.Enemy<Turret>("Turret", new Vector3(0, 0, 2 + 2.5f * i), 1, 100);
			t.enabled = false;
			t.gunPos = new[] { Compose.Child(t.gameObject, "Gun", new Vector3(0, 0, -1.5f)).transform };
			t.gun = t.gameObject.AddComponent<EnemyGun>();
			t.gun.bullet = Compose.Effect("EnemyShot", 0.5f);
		}
		return boss;
	}

	[Fact]
	public void UzuraFromEntranceToLevelEnd()
	{
		UzuraBehavior boss = Uzura();
		Enrage enrage = GameObject.Find("RotatingTurret").GetComponent<Enrage>();
		Transform low = GameObject.Find("LowHalf").transform, cam = GameObject.Find("MainCameraPrefab").transform, ship = GameObject.Find("Ship").transform;
		// Fire held during the entrance: the ship is held until 13 s, nothing fires.
		FireHeldFiresNothing(11);
		// After 12 seconds Enrage counts 14 with the fourteen turrets, and the lower half has not
		// turned.
		Assert.Equal(14, enrage.numHealth);
		Assert.Equal(0, low.eulerAngles.y);
		// At 14.5 seconds the lower half is turning, every turret is enabled and the name Uzura is
		// drawn.
		Host.Step(60 * 5 / 2);
		Assert.True(low.eulerAngles.y > 0);
		Assert.True(Object.FindObjectsOfType(typeof(Turret)).All(t => ((Turret)t).enabled));
		Assert.True(Shown("Uzura"));
		Vector3 camStart = cam.position;
		// Three seconds of held fire move the camera and light the enraged light; twelve seconds
		// more and the boss and every turret are gone.
		Host.Hold("w");
		Host.Step(60 * 3);
		Assert.NotEqual(camStart, cam.position);
		Assert.True(enrage.EnragedLight.intensity > 0);
		Host.Step(60 * 12);
		Assert.False(boss);
		Assert.Empty(Object.FindObjectsOfType(typeof(Turret)));
		// The finale took the camera back and the ship's control away.
		Assert.True(Vector3.Distance(camStart, cam.position) < 3);
		// A ten-frame press of right must leave the ship exactly where it was.
		Vector3 shipAt = ship.position;
		Host.Hold("right");
		Host.Step(10);
		Host.Release("right");
		Assert.Equal(shipAt, ship.position);
		Host.Step(60 * 8);
		LevelEnded("LEVEL COMPLETE");
		NoExceptions();
	}

	[Fact]
	public void EnrageCountsHealthAndStartsTheFinaleUnderTwo()
	{
		UzuraBehavior boss = Uzura(3);
		Enrage enrage = GameObject.Find("RotatingTurret").GetComponent<Enrage>();
		// With three turrets the count reads 10 after 10 frames and 3 after 15.
		Host.Step(10);
		Assert.Equal(10, enrage.numHealth);
		Host.Step(5);
		Assert.Equal(3, enrage.numHealth);
		Host.Step(60 * 2);
		// Two seconds later the enraged light is at 1 or more and the enraged turret is active.
		Assert.True(enrage.EnragedLight.intensity >= 1 && enrage.RotatingTurret.activeSelf);
		// Thirteen seconds on, fire is held: deathTimer stays 0 while the count is 2 and is above
		// 0 two frames after the count drops to 1, with the enraged turret and light off.
		Host.Step(60 * 13);
		Host.Hold("w");
		for (int i = 0; i < 600 && enrage.numHealth > 2; i++) Host.Step(1);
		Host.Step(1);
		Assert.Equal(0, boss.deathTimer);
		for (int i = 0; i < 600 && enrage.numHealth > 1; i++) Host.Step(1);
		Host.Step(2);
		Assert.True(boss.deathTimer > 0);
		Assert.False(enrage.RotatingTurret.activeSelf || enrage.EnragedLight.enabled);
		NoExceptions();
	}

	[Fact]
	public void UzuraDeathSequenceTiming()
	{
		UzuraBehavior boss = Uzura(1);
		LevelAdvance advance = boss.levelAdvanceObject.GetComponent<LevelAdvance>();
		// The finale starts on the first frame (one enemy left); the count runs from the second.
		Host.Step(60 * 3);
		Assert.DoesNotContain(boss.explosionSet1, x => x.activeSelf);
		Host.Step(6);
		Assert.True(boss.explosionSet1[0].activeSelf && !boss.explosionSet1[1].activeSelf);
		Host.Step(36);
		Assert.All(boss.explosionSet1, x => Assert.True(x.activeSelf));
		// At 252 frames spotLight1 is above 1, and the camera flare and particles are on.
		Host.Step(30);
		Assert.True(boss.spotLight1.intensity > 1 && boss.cameraFlare.activeSelf && boss.genParticles.activeSelf);
		// No wipe at 535 frames; by 555 the wipe is on, the flare is off, the final explosion is
		// not yet on and spotLight1 is back at 0.
		Host.Step(283);
		Assert.False(boss.circularWipe.activeSelf);
		Host.Step(20);
		Assert.True(boss.circularWipe.activeSelf && !boss.cameraFlare.activeSelf && !boss.finalexplosion.activeSelf);
		Assert.Equal(0, boss.spotLight1.intensity);
		// The final explosion is on by 595; the boss still exists with the level advance unstarted
		// at 655, and by 665 the boss is destroyed and the advance runs.
		Host.Step(40);
		Assert.True(boss.finalexplosion.activeSelf);
		Host.Step(60);
		Assert.True(boss && advance.pretimer == 0);
		Host.Step(10);
		Assert.False(boss);
		Assert.True(advance.pretimer > 0);
		NoExceptions();
	}
}
