/*
 * Drives each enemy type, the shared enemy rules, spawning and level end through a composed scene.
 * Every test starts from Compose.NewGame, places enemies with Foe, then advances frames with Step
 * and reads back positions, hit points, scores and counts of live objects. Shots reach a target
 * through Hit, which spawns a ship weapon's bullet prefab on the target and steps one frame. The
 * timing checks assume 60 frames per second: an enemy with moveSpeed 60 moves 1 unit a frame, and
 * "every 4s" falls between 235 and 245 frames. Step also fails the test as soon as any logged line
 * starts with "Exception".
 */
using System.Linq;
using Assets.Script.EnemyBehavior;
using Assets.Script.Utility;
using Assets.Script.Weapons;
using Assets.Script.Weapons.Guns;
using UnityEngine;
using Xunit;

// The enemy rules, the enemy types, spawning and level end.
public class EnemyTests
{
	/// <summary>An enemy of type T facing -z with its EnemyGun, a resting bullet prefab and one gun
	/// position; the level (ship "Ship" at z -10, tracker, music) is composed first when missing.</summary>
	static T Foe<T>(float x, float z, int hp = 5) where T : Enemy, new()
	{
		// Composing only when no object named "Ship" exists lets a test call Foe several times
		// without getting a second ship, tracker or music.
		if (!GameObject.Find("Ship")) { Compose.Ship(); Compose.Tracker(); Compose.Music(); }
		// The 100 passed here is the kill score. A one-hp foe killed by one shot scores 101: 100
		// for the kill plus 1 for the hit, as DeathDrops asserts.
		T e = Compose.Enemy<T>(typeof(T).Name, new Vector3(x, 0, z), hp, 100);
		EnemyGun gun = e.gameObject.AddComponent<EnemyGun>();
		gun.bullet = Compose.Prefab("EnemyShot", "eProjectile", 0.5f);
		Compose.Audio(gun.bullet);
		EnemyBullet b = gun.bullet.AddComponent<EnemyBullet>();
		// With moveSpeed 0 and a lifetime of 100, every enemy shot stays where it was fired, so
		// Count<EnemyBullet> adds up all the shots fired during a test.
		b.lifeTime = 100;
		b.moveSpeed = 0;
		b.boomhit = Compose.Effect("EnemyShotPoof");
		// GetField returns null for a type with no public field of this name, and ?. then skips
		// the assignment instead of throwing.
		typeof(T).GetField("gun")?.SetValue(e, gun);
		typeof(T).GetField("gunPos")?.SetValue(e, new[] { Compose.Child(e.gameObject, "Gun", Vector3.forward).transform });
		return e;
	}

	[Fact]
	public void HitsFlashFrostSlowsFreezesAndThaws()
	{
		Compose.NewGame();
		Enemy e = Foe<Enemy>(5, 20, 20);
		e.moveSpeed = 60;
		// One fire hit takes hp from 20 to 19, sets score and bulletsHit to 1, and hides the
		// renderer as a hit flash until it shows again within 4 frames.
		Hit(Gun<FireGun>(), e);
		Assert.Equal((19, 1, 1), (e.hp, ScoreTracker.score, ScoreTracker.bulletsHit));
		Assert.False(e.renderer.enabled);
		Step(4);
		Assert.True(e.renderer.enabled);
		// An unslowed frame moves this enemy 1 unit in -z, as checked after the thaw. The first
		// three ice hits are each expected to cut the movement in their hit frame to 0.75, 0.5 and
		// 0.25.
		foreach (float slow in new[] { 0.75f, 0.5f, 0.25f })
		{
			float z = e.transform.position.z;
			Hit(Gun<IceGun>(), e);
			Assert.Equal(slow, z - e.transform.position.z, 3);
		}
		// The fourth ice hit freezes the enemy. An IceHandler is expected to hold it as myPrisoner
		// while the enemy's audio plays.
		Hit(Gun<IceGun>(), e);
		IceHandler ice = (IceHandler)Object.FindObjectOfType(typeof(IceHandler));
		Assert.Same(e.gameObject, ice.myPrisoner);
		Assert.True(e.audio.isPlaying);
		Hit(Gun<FireGun>(), e);
		// The expected 13 covers the four ice hits and this frozen fire hit together.
		Assert.Equal(13, e.hp);
		float frozenAt = e.transform.position.z;
		// Frozen, the enemy keeps its z for 230 frames and the ice still exists. The ice is gone
		// 20 frames later and full speed returns.
		Step(230);
		Assert.Equal(frozenAt, e.transform.position.z);
		Assert.True(ice);
		Step(20);
		Assert.False(ice);
		Assert.True(e.audio.isPlaying);
		float thawed = e.transform.position.z;
		Step(1);
		Assert.Equal(1, thawed - e.transform.position.z, 3);
	}

	[Fact]
	public void SplashHitsOnceShieldDrillAndRamming()
	{
		Compose.NewGame();
		// The rammer starts 3 units in front of the ship at z -10. Within 30 frames it is expected
		// to die on contact and leave the ship at 8 hp.
		Enemy rammer = Foe<Enemy>(0, -7, 5);
		Step(30);
		Assert.False(rammer);
		Assert.Equal(8, GameObject.Find("Ship").GetComponent<ShipControl>().hp);
		Enemy e = Foe<Enemy>(5, 20, 20);
		e.moveSpeed = 0;
		Object.Instantiate(Compose.Splash("Burst", false), e.transform.position, Quaternion.identity);
		Step(2);
		// Moving the enemy 50 units out of the burst and back makes it enter the burst a second
		// time. Only one hit may count, and "Already Hit" in the log marks the rejected contact.
		e.transform.position += Vector3.right * 50;
		Step(1);
		e.transform.position -= Vector3.right * 50;
		Step(1);
		Assert.Equal((18, 110), (e.hp, ScoreTracker.score));
		Assert.Contains("Already Hit", Host.Log);
		IceGun ice = GameObject.Find("Ship").GetComponent<IceGun>();
		// A charge shield from the ship's IceGun, tracking the enemy, is expected to do one damage
		// (18 to 17) and 10 score (110 to 120) in one frame and then destroy itself.
		IceChargeShield shield = ((GameObject)Object.Instantiate(ice.chargeBullet, e.transform.position, Quaternion.identity)).GetComponent<IceChargeShield>();
		shield.tracker = e.transform;
		shield.setMotherGun(ice);
		Step(1);
		Assert.Equal((17, 120), (e.hp, ScoreTracker.score));
		Assert.False(shield);
		// Four ice hits freeze the enemy into an IceBlock. The shield's overdrive burst must then
		// destroy both the enemy and the block and leave an IceExplosion.
		for (int i = 0; i < 4; i++) Hit(Gun<IceGun>(), e);
		GameObject block = GameObject.Find("IceBlock(Clone)");
		Assert.True(block);
		Object.Instantiate(shield.overdriveBurst, e.transform.position, Quaternion.identity);
		Step(2);
		Assert.False(e || block);
		Assert.True(GameObject.Find("IceExplosion(Clone)"));
	}

	[Fact]
	public void DeathDropsByRangeAndTheFinalEnemyEndsTheLevel()
	{
		// Each seed is set right before the killing hit, so the death's random drop roll repeats
		// on every run. Each pair records the drop its seed gives, and 175 gives none.
		foreach ((int seed, string drop) in new[] { (14, "PowerUp"), (16, "Health"), (18, "Score"), (41, "Life"), (175, null) })
		{
			Compose.NewGame();
			Enemy e = Foe<Enemy>(5, 20, 1);
			// Only the last pass, with no drop, flags a final enemy, so the level-end checks after
			// the loop come from that kill alone.
			e.finalEnemy = drop == null;
			Random.seed = seed;
			Hit(Gun<FireGun>(), e);
			Assert.False(e);
			Assert.Equal(101, ScoreTracker.score);
			Assert.True(GameObject.Find("Explosion(Clone)"));
			Assert.Equal(drop, new[] { "PowerUp", "Health", "Score", "Life" }.SingleOrDefault(d => GameObject.Find(d + "Drop(Clone)") != null));
			// Each pass expects exactly one killed enemy, this one, so the kill list must start
			// empty after every NewGame.
			Assert.Same(e, Assert.Single(ScoreTracker.enemiesKilled));
		}
		Step(30);
		Assert.True(ScoreTracker.levelEnd);
		Assert.Contains(Host.Drawn, r => r.text == "LEVEL COMPLETE");
		// The tally line shows one kill at the 100 score value set in Foe.
		Assert.Contains(Host.Drawn, r => r.text == "Enemy: 1 x 100 = ");
	}

	[Fact]
	public void ArbiterClosesInCirclesAtOrbitAndFiresEvery4s()
	{
		Compose.NewGame();
		Arbiter a = Foe<Arbiter>(0, 25);
		// No shot by frame 235, one by 245 and a second by 495 put the fire interval near 240
		// frames.
		Step(235);
		Assert.Equal(0, Count<EnemyBullet>());
		Step(10);
		Assert.Equal(1, Count<EnemyBullet>());
		Step(250);
		Assert.Equal(2, Count<EnemyBullet>());
		// The Arbiter ends 20 units from the ship and is expected to have swung round to x > 5
		// from its start at x 0.
		Assert.Equal(20, Vector3.Distance(a.transform.position, GameObject.Find("Ship").transform.position), 0);
		Assert.True(a.transform.position.x > 5);
	}

	[Fact]
	public void BurstLimitFlies10sThenFiresABurstOf5()
	{
		Compose.NewGame();
		BurstLimit b = Foe<BurstLimit>(5, 40);
		// In 595 frames z falls from 40 to 10.25, which is 29.75 / 595 = 0.05 units a frame,
		// before any shot is fired.
		Step(595);
		Assert.Equal(0, Count<EnemyBullet>());
		Assert.Equal(10.25f, b.transform.position.z, 2);
		Step(75);
		Assert.Equal(5, Count<EnemyBullet>());
		// The five-shot burst arrives within the next 75 frames, with the BurstLimit facing -z.
		Assert.Equal(-1, b.transform.forward.z, 3);
	}

	[Fact]
	public void CreditsEnemyTakesHitsBelowZ45AndStaysDead()
	{
		Compose.NewGame();
		CreditsEnemy c = Foe<CreditsEnemy>(5, 50, 1);
		c.postMortem = Compose.Blank("PostMortem");
		// At z 50 the hit is ignored and hp stays 1. Moved to z 20, the next hit kills it.
		Hit(Gun<FireGun>(), c);
		Assert.Equal(1, c.hp);
		c.transform.position = new Vector3(5, 0, 20);
		Hit(Gun<FireGun>(), c);
		Hit(Gun<FireGun>(), c);
		Step(5);
		// The second hit adds no score (101 = 100 + 1), and the dead enemy is untagged and shows
		// its postMortem texture.
		Assert.Equal((0, 101, "Untagged"), (c.hp, ScoreTracker.score, c.tag));
		Assert.Same(c.postMortem, c.renderer.material.mainTexture);
	}

	[Fact]
	public void ElementalCyclesColourAndIgnoresTheMatchingWeapon()
	{
		Compose.NewGame();
		Elemental el = Foe<Elemental>(5, 20);
		Step(1);
		// While the Elemental is red a fire shot does nothing. After 150 frames it turns cyan and
		// fire takes one hp.
		Hit(Gun<FireGun>(), el);
		Assert.Equal(5, el.hp);
		Assert.Equal(Color.red, el.renderer.material.color);
		Step(150);
		Assert.Equal(Color.cyan, el.renderer.material.color);
		Hit(Gun<FireGun>(), el);
		Assert.Equal(4, el.hp);
		// After one frame with "d" held, the same fire shot is ignored again.
		Host.Hold("d");
		Step(1);
		Hit(Gun<FireGun>(), el);
		Assert.Equal(4, el.hp);
		Assert.Equal(2, Count<EnemyBullet>());
		Assert.True(el.transform.position.x < 0);
	}

	[Fact]
	public void GatlingDeathWarpsInAndFiresFasterAndFaster()
	{
		Compose.NewGame();
		GatlingDeath g = Foe<GatlingDeath>(0, 20);
		g.warpEffect = Warp(g);
		// Over 365 frames it fires 19 shots and ends warped to x +10 or -10 on the z 0 line.
		Step(365);
		Assert.Equal(19, Count<EnemyBullet>());
		Assert.Contains(g.transform.position.ToString(), new[] { "(10.0, 0.0, 0.0)", "(-10.0, 0.0, 0.0)" });
	}

	[Fact]
	public void GnatFliesInFiresForASecondAndLeaves()
	{
		Compose.NewGame();
		Gnat g = Foe<Gnat>(5, 10);
		// Five shots in the first 305 frames; the Gnat is destroyed within the next 540.
		Step(305);
		Assert.Equal(5, Count<EnemyBullet>());
		Step(540);
		Assert.False(g);
	}

	[Fact]
	public void HeliHavokFiresAThreeWaySpreadEachSecond()
	{
		Compose.NewGame();
		HeliHavok h = Foe<HeliHavok>(5, 30);
		Step(62);
		// Sorting the shot directions by x puts the centre shot in the middle, so the spread can
		// be checked as straight ahead with two mirrored sides.
		Vector3[] shots = Object.FindObjectsOfType(typeof(EnemyBullet)).Select(b => ((EnemyBullet)b).transform.forward).OrderBy(f => f.x).ToArray();
		Assert.Equal(3, shots.Length);
		Assert.All(shots, f => Assert.True(f.z < -0.8f && System.Math.Abs(f.magnitude - 1) < 1e-3f));
		Assert.Equal(0, shots[1].x, 3);
		Assert.Equal(-shots[0].x, shots[2].x, 3);
		Assert.True(h.transform.position.z < 27);
	}

	[Fact]
	public void MissileMayhemFiresOneVolleyAndBacksAway()
	{
		Compose.NewGame();
		MissileMayhem m = Foe<MissileMayhem>(5, 45);
		m.gun.bullet = Compose.Prefab("Missile", "eProjectile", 0.5f);
		Compose.Audio(m.gun.bullet);
		m.gun.bullet.AddComponent<EnemyMissile>().boomhit = Compose.Effect("MissilePoof");
		// A second gun position, one unit to the left, makes each volley two missiles.
		m.gunPos = new[] { m.gunPos[0], Compose.Child(m.gameObject, "Gun2", Vector3.left).transform };
		Step(270);
		Assert.Equal(2, Count<EnemyMissile>());
		// Each missile leaves level, upright and toward the ship's side at its random heading.
		Assert.All(Object.FindObjectsOfType(typeof(EnemyMissile)), o => LeavesLevelTowardTheShip(((EnemyMissile)o).transform));
		// After firing it backs away and is destroyed within 280 more frames, and the ship is
		// expected at 9 hp.
		Step(280);
		Assert.False(m);
		Assert.Equal(9, GameObject.Find("Ship").GetComponent<ShipControl>().hp);
	}

	[Fact]
	public void PincerStrafesAndFiresAsItsAnimationEnds()
	{
		Compose.NewGame();
		Pincer p = Foe<Pincer>(0, 25);
		// Shots are tied to the end of the PincerShoot animation. In 150 frames three have fired
		// and the Pincer has strafed past x -4.
		Host.Animate(p.gameObject, "PincerShoot", 1);
		p.energyBall = Compose.Child(p.gameObject, "EnergyBall", Vector3.forward);
		Step(150);
		Assert.Equal(3, Count<EnemyBullet>());
		Assert.True(p.energyBall.transform.localScale.x > 0);
		Assert.True(p.transform.position.x < -4);
	}

	[Fact]
	public void ShieldGrowsOnAShielderAndBlocksShotsAtItsShell()
	{
		Compose.NewGame();
		Shielder s = Foe<Shielder>(0, 20);
		GameObject bubble = Compose.Prefab("Shield", "Shield", 0.5f);
		bubble.transform.localScale = Vector3.one * 10;
		bubble.AddComponent<Shield>();
		// The shield is spawned at the origin and must move onto the Shielder within 10 frames,
		// keeping its scale of 10.
		Object.Instantiate(bubble, Vector3.zero, Quaternion.identity);
		Step(10);
		GameObject shield = GameObject.Find("Shield(Clone)");
		Assert.Equal(s.transform.position, shield.transform.position);
		Assert.Equal(10, shield.transform.localScale.x);
		// A shot placed 4 units behind the Shielder in -z meets the shell first and must do no
		// damage. A shot placed on the Shielder itself still takes one hp.
		Object.Instantiate(Gun<FireGun>(), s.transform.position + Vector3.back * 4, Quaternion.identity);
		Step(5);
		Assert.Equal(5, s.hp);
		Hit(Gun<FireGun>(), s);
		Assert.Equal(4, s.hp);
		// The shield must not outlive its Shielder.
		Object.Destroy(s.gameObject);
		Step(2);
		Assert.False(shield);
	}

	[Fact]
	public void ShielderMovesToWithinRadiusOfItsAlly()
	{
		Compose.NewGame();
		Enemy ally = Foe<Enemy>(-10, 20);
		ally.moveSpeed = 0;
		Shielder s = Foe<Shielder>(20, 20);
		// The ally stands still at x -10. The Shielder coming from x 20 is expected to stop at x
		// 0, 10 units from it, without changing z.
		Step(300);
		Assert.Equal(0, s.transform.position.x, 0);
		Assert.Equal(20, s.transform.position.z, 3);
	}

	[Fact]
	public void SwarmChasesTheShipDiagonallyAndFiresEvery4s()
	{
		Compose.NewGame();
		Swarm s = Foe<Swarm>(10, 30);
		Step(120);
		// From (10, 30) it reaches (4, 24) in 120 frames: 0.05 units a frame on both x and z.
		Assert.True(Vector3.Distance(new Vector3(4, 0, 24), s.transform.position) < 0.01f);
		Step(125);
		Assert.Equal(1, Count<EnemyBullet>());
	}

	[Fact]
	public void SwarmerReleasesASwarmEachTurnAndThreeOnDeath()
	{
		Compose.NewGame();
		// The Swarm made here is turned into the prefab the Swarmer releases.
		GameObject swarm = Host.Prefab(Foe<Swarm>(0, 0).gameObject);
		Swarmer s = Foe<Swarmer>(0, 25, 1);
		s.swarm = swarm;
		Step(215);
		// After 215 frames one Swarm has been released and one shot fired. Killing the Swarmer
		// releases three more, making 4.
		Assert.Equal((1, 1), (Count<Swarm>(), Count<EnemyBullet>()));
		Hit(Gun<FireGun>(), s);
		Assert.False(s);
		Assert.Equal(4, Count<Swarm>());
	}

	[Fact]
	public void TurretWaitsThenFiresFiveVolleysFromEveryGun()
	{
		Compose.NewGame();
		Turret t = Foe<Turret>(5, 20);
		t.gunPos = new[] { t.gunPos[0], Compose.Child(t.gameObject, "Gun2", Vector3.left).transform };
		// No shot until frame 118. By frame 183 there are 10: five volleys from each of the two
		// gun positions.
		Step(118);
		Assert.Equal(0, Count<EnemyBullet>());
		Step(65);
		Assert.Equal(10, Count<EnemyBullet>());
		// Frozen by four ice hits: it holds fire, then thaws, drops its ice and fires again.
		for (int i = 0; i < 4; i++) Hit(Gun<IceGun>(), t);
		IceHandler ice = (IceHandler)Object.FindObjectOfType(typeof(IceHandler));
		// Frozen by four ice hits, it fires nothing for 300 frames. Within 200 more frames it
		// fires another five volleys of two.
		Step(300);
		Assert.False(ice);
		Assert.Equal(10, Count<EnemyBullet>());
		Step(200);
		Assert.Equal(20, Count<EnemyBullet>());
	}

	[Fact]
	public void WarperWarpsToOneOfFourPointsBesideTheShipAndFires()
	{
		Compose.NewGame();
		Warper w = Foe<Warper>(0, 20);
		w.warpEffect = Warp(w);
		// With the ship at the origin, the four warp points sit at x ±10 and z ±10.
		GameObject.Find("Ship").transform.position = Vector3.zero;
		System.Collections.Generic.HashSet<string> seen = new System.Collections.Generic.HashSet<string>();
		// 2400 frames give the random warps enough draws to land on all four points. The starting
		// position is removed before comparing.
		for (int i = 0; i < 2400; i++)
		{
			Step(1);
			seen.Add(w.transform.position.ToString());
		}
		seen.Remove("(0.0, 0.0, 20.0)");
		Assert.Equal(new[] { "(-10.0, 0.0, -10.0)", "(-10.0, 0.0, 10.0)", "(10.0, 0.0, -10.0)", "(10.0, 0.0, 10.0)" }, seen.OrderBy(p => p));
		Assert.True(Count<EnemyBullet>() >= 10);
	}

	[Fact]
	public void DiveBomberSpinsThenDivesFasterAndIsRemovedPastZMinus40()
	{
		Compose.NewGame();
		DiveBomber d = Foe<DiveBomber>(10, 30);
		Step(60);
		// Within 60 frames it rolls past 90 degrees on z, by frame 150 its speed is above 50, and
		// by frame 180 it is removed.
		Assert.True(d.transform.eulerAngles.z > 90);
		Step(90);
		Assert.True(d.moveSpeed > 50);
		Step(30);
		Assert.False(d);
	}

	[Fact]
	public void EnemyStraferZigzagsTowardTheShip()
	{
		Compose.NewGame();
		EnemyStrafer s = Foe<EnemyStrafer>(0, 30);
		Step(60);
		// It sways to x -5 by frame 60 and to x +5 by frame 180, while z falls from 30 to 21 (0.05
		// units a frame).
		Assert.Equal(-5, s.transform.position.x, 0);
		Step(120);
		Assert.Equal(5, s.transform.position.x, 0);
		Assert.Equal(21, s.transform.position.z, 0);
	}

	[Fact]
	public void EnemyRoboSwaysAndFiresFromFourGunsOnFrameCounts()
	{
		Compose.NewGame();
		EnemyRobo r = Foe<EnemyRobo>(0, 25, 50);
		// Using the same gun for gunRand and four copies of one gun position makes every shot
		// count in a single tally: 14 in 121 frames.
		r.gunRand = r.gun;
		r.gunPos = new[] { r.gunPos[0], r.gunPos[0], r.gunPos[0], r.gunPos[0] };
		r.innerModel = Compose.Child(r.gameObject, "Inner", Vector3.zero);
		Step(121);
		Assert.Equal(14, Count<EnemyBullet>());
		Assert.Equal(4, System.Math.Abs(r.transform.position.x), 0);
	}

	[Fact]
	public void ReplenishPowerUpBurstsIntoAPowerUpBelow10Hp()
	{
		Compose.NewGame();
		// Starting at 10 hp, one fire hit puts it below 10, and the next frame it must turn into a
		// PowerUpDrop with an IceExplosion.
		ReplenishPowerUpBehavior r = Foe<ReplenishPowerUpBehavior>(5, 20, 10);
		Hit(Gun<FireGun>(), r);
		Step(1);
		Assert.False(r);
		Assert.True(GameObject.Find("PowerUpDrop(Clone)"));
		Assert.True(GameObject.Find("IceExplosion(Clone)"));
	}

	[Fact]
	public void FriendlyLightningRodChargesFromLightningAndBoltsTheNearestEnemy()
	{
		Compose.NewGame();
		Enemy target = Foe<Enemy>(5, 20, 5);
		target.moveSpeed = 0;
		GameObject lightning = Compose.Bullet("Lightning", "Projectile", 1, 0);
		FriendlyLightningRod[] rods = new FriendlyLightningRod[3];
		for (int i = 0; i < 3; i++)
		{
			// The rods stand at x 0, -20 and -40, and each needs a charge of 2 before it strikes.
			rods[i] = Foe<FriendlyLightningRod>(-20 * i, 20, 50);
			rods[i].name = "FriendlyLightningRod" + (i + 1);
			rods[i].gameObject.AddComponent<Light>();
			rods[i].chargeThreshold = 2;
			rods[i].bullet = lightning;
			rods[i].lightbolt = Compose.Bolt();
		}
		// Made after the rods and nearer to the first one: struck first, the target on the second hop.
		Enemy nearer = Foe<Enemy>(2, 20, 5);
		nearer.moveSpeed = 0;
		Step(10);
		Hit(lightning, rods[0]);
		Assert.Equal(1, rods[0].charge);
		// The second lightning hit reaches the threshold. The chain jumps from the rod to the
		// nearer enemy and from there to the target, and the charge resets to 0.
		Hit(lightning, rods[0]);
		LineRenderer bolt = ((LightningBolt)Object.FindObjectOfType(typeof(LightningBolt))).GetComponent<LineRenderer>();
		Assert.Equal(new[] { rods[0].transform.position, nearer.transform.position }, bolt.positions);
		Assert.Contains(Object.FindObjectsOfType(typeof(LineRenderer)), l => ((LineRenderer)l).positions.SequenceEqual(new[] { nearer.transform.position, target.transform.position }));
		Assert.Equal(0, rods[0].charge);
		Step(2);
		// Two frames later each struck enemy has lost one hp, 5 to 4.
		Assert.Equal(new[] { 4, 4 }, new[] { nearer.hp, target.hp });
		// Charged again before the shoot timer has run: no strikes until the chain fires.
		rods[0].charge = 3;
		Step(3);
		Assert.Equal(new[] { 4, 4 }, new[] { nearer.hp, target.hp });
	}

	[Fact]
	public void SpawnerMarkersSpawnAndFinishEndsTheLevelOnceNoEnemyIsLeft()
	{
		Compose.NewGame();
		Compose.Tracker();
		Compose.Music();
		// A stored maxLevel of 1 below the spawner's level 2 must be raised to 2 and saved to
		// PlayerPrefs.
		ScoreTracker.maxLevel = 1;
		EnemySpawnScript spawner = Compose.Make("Spawner", new Vector3(0, 0, 40), "Untagged", 30).AddComponent<EnemySpawnScript>();
		spawner.level = 2;
		spawner.nextLevel = "Level 3";
		spawner.currentLevel = "Level 2";
		foreach (string pickup in new[] { "powerup", "health", "score", "life" })
			typeof(EnemySpawnScript).GetField(pickup + "Prefab").SetValue(spawner, Compose.Prefab(pickup, pickup, 1));
		GameObject gnat = Host.Prefab(Compose.Enemy<Enemy>("Gnat", Vector3.zero, 1, 50).gameObject);
		// The first marker spawns both its enemies at its own spot, (5, 0, 40). The second spawns
		// its enemy elsewhere, and exactly one enemy is expected at (0, 4, 14).
		Marker("DistanceSpawn", 5, true, gnat, gnat);
		Marker("DistanceSpawn", 0, false, gnat);
		Marker("ToggleRandomSpawn", 0, false);
		Marker("HelpBox", 0, false, gnat);
		// Holding v, b, n and m for one frame is expected to spawn all four pickups.
		foreach (string key in new[] { "v", "b", "n", "m" }) Host.Hold(key);
		Step(1);
		Assert.Equal((2, 2, "Level 3"), (ScoreTracker.level, ScoreTracker.maxLevel, ScoreTracker.nextLevel));
		Assert.Equal(2, PlayerPrefs.GetInt("maxLevel"));
		Enemy[] spawned = (Enemy[])Object.FindObjectsOfType(typeof(Enemy));
		Assert.Equal(4, spawned.Length);
		Assert.Equal(2, spawned.Count(e => e.transform.position == new Vector3(5, 0, 40)));
		Assert.Single(spawned, e => e.transform.position == new Vector3(0, 4, 14));
		// Every marker is expected to be gone after the frame that handled it.
		Assert.False(GameObject.FindGameObjectWithTag("DistanceSpawn") || GameObject.Find("HelpBox") || GameObject.Find("ToggleRandomSpawn"));
		Assert.All(new[] { "powerup", "health", "score", "life" }, p => Assert.True(GameObject.FindGameObjectWithTag(p)));
		Marker("Finish", 0, false);
		Step(2);
		// Finish only prepares the level end while enemies remain. The end comes once all of them
		// are destroyed.
		Assert.True(ScoreTracker.levelEndPrep && !ScoreTracker.levelEnd);
		foreach (Enemy e in spawned) Object.Destroy(e.gameObject);
		Step(2);
		Assert.True(ScoreTracker.levelEnd);
	}

	[Fact]
	public void MaxLevelIsRaisedAndSavedOnlyUpward()
	{
		// Each pair is a spawner level and the maxLevel expected from a stored 3. Only level 4
		// raises it, and only then is the key written.
		foreach ((int level, int max) in new[] { (0, 3), (2, 3), (4, 4) })
		{
			Compose.NewGame();
			ScoreTracker.maxLevel = 3;
			Compose.Make("Spawner", Vector3.zero).AddComponent<EnemySpawnScript>().level = level;
			Step(1);
			Assert.Equal((level, max), (ScoreTracker.level, ScoreTracker.maxLevel));
			Assert.Equal(level == 4, PlayerPrefs.HasKey("maxLevel"));
		}
	}

	[Fact]
	public void DestroyerRemovesEnemiesThatPassButNotTheShip()
	{
		Compose.NewGame();
		Enemy e = Foe<Enemy>(0, -14);
		// The enemy starts at z -14 and passes the destroyer at z -18. The ship at z -10 must
		// survive.
		Compose.Make("Destroyer", new Vector3(0, 0, -18), "Untagged", 3).AddComponent<DestroyerScript>();
		Step(30);
		Assert.True(GameObject.Find("Ship"));
		Step(60);
		Assert.False(e);
	}

	[Fact]
	public void LevelAdvanceWaits4sPlaysVictoryFliesTheShipOffAndEndsTheLevel()
	{
		Compose.NewGame();
		Compose.Ship();
		Compose.Tracker();
		Compose.Music();
		GameObject end = Compose.Make("LevelEnd", Vector3.zero);
		LevelAdvance a = end.AddComponent<LevelAdvance>();
		a.level = 3;
		a.nextLevel = "Level 4";
		Step(1);
		// The message is sent after one frame, so LevelAdvance has started before it arrives.
		end.SendMessage("LevelEnd");
		Step(240);
		MusicHandler music = (MusicHandler)Object.FindObjectOfType(typeof(MusicHandler));
		// The victory song must not start before about 240 frames (4 s). It plays by frame 243,
		// and the ship then flies forward from z -10.
		Assert.NotSame(music.victorySong, music.audio.clip);
		Step(3);
		Assert.Same(music.victorySong, music.audio.clip);
		Assert.True(GameObject.Find("Ship").transform.position.z > -8);
		Step(230);
		// The level end arrives between 473 and 488 frames after the message.
		Assert.False(ScoreTracker.levelEnd);
		Step(15);
		Assert.True(ScoreTracker.levelEnd);
		Assert.Contains(Host.Drawn, r => r.text == "LEVEL COMPLETE");
	}

	[Fact]
	public void EndThisEndsTheLevel7sLaterOneLevelUp()
	{
		Compose.NewGame();
		ScoreTracker.level = 2;
		GameObject end = Compose.Make("EndThis", Vector3.zero);
		end.AddComponent<EndThisScript>();
		Step(1);
		end.SendMessage("EndThis");
		// Not ended after 416 frames but ended by 426, near 7 s at 60 frames a second, with the
		// level raised from 2 to 3.
		Step(415);
		Assert.False(ScoreTracker.levelEnd);
		Step(10);
		Assert.Equal((3, true), (ScoreTracker.level, ScoreTracker.levelEnd));
	}

	// A missile leaves level, upright and toward the ship's side (-z), within float rounding.
	internal static void LeavesLevelTowardTheShip(Transform t) { Assert.True(System.Math.Abs(t.forward.y) < 1e-4f && t.forward.z < 1e-4f && (t.rotation * Vector3.up).y > -1e-4f); }
	/// <summary>
	/// Counts the live scene objects of type T at the moment of the call.
	/// </summary>
	static int Count<T>() { return Object.FindObjectsOfType(typeof(T)).Length; }
	/// <summary>
	/// The bullet prefab of the ship's weapon T, which requires an object named "Ship" with that
	/// weapon.
	/// </summary>
	static GameObject Gun<T>() where T : Weapon { return GameObject.Find("Ship").GetComponent<T>().bullet; }

	/// <summary>A shot of the prefab at the target, one frame stepped: the contact pass meets them.</summary>
	static void Hit(GameObject prefab, Component target)
	{
		Object.Instantiate(prefab, target.transform.position, Quaternion.identity);
		Step(1);
	}

	static GameObject Warp(Enemy e)
	{
		// A child effect at the enemy's centre, scaled 3.5, assigned by the tests to the enemy's
		// warpEffect.
		GameObject w = Compose.Child(e.gameObject, "WarpEffect", Vector3.zero);
		w.transform.localScale = Vector3.one * 3.5f;
		w.AddComponent<ParticleEmitter>();
		w.AddComponent<WarpEffect>();
		return w;
	}

	/// <summary>A marker at the spawner, as the scrolling level brings it, holding its enemies.</summary>
	static void Marker(string tag, float x, bool atLocation, params GameObject[] enemies)
	{
		// Placed at z 40, level with the spawner, and used as both the object's name and its tag,
		// so tests can find it either way.
		DistanceBasedSpawn m = Compose.Make(tag, new Vector3(x, 0, 40), tag, 1).AddComponent<DistanceBasedSpawn>();
		m.enemies = enemies.ToList();
		m.spawnAtLocation = atLocation;
	}

	static void Step(int frames)
	{
		Host.Step(frames);
		// Exceptions inside behaviours only show up in the log, so this check makes the test that
		// caused one fail.
		Assert.DoesNotContain(Host.Log, l => l.StartsWith("Exception"));
	}
}
