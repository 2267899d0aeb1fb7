/*
 * Drives the ship through a stepped engine host to check flight, damage, death and respawn,
 * pickups, the three guns and enemy projectiles. Each test first calls Scene, which resets the
 * game through Compose.NewGame and refills the static fields that every helper reads, so Scene
 * must run before any helper. Input goes in through Host.Hold and Host.Release, and time passes
 * only through Host.Step, one frame per step. The frame counts in the asserts assume 60 frames a
 * second. Each test ends with NoExceptions, which scans Host.Log for exceptions raised during
 * those frames.
 */
using System.Linq;
using Assets.Script.Weapons;
using Assets.Script.Weapons.Guns;
using UnityEngine;
using Xunit;

// The ship's flight, damage and pickups, its three weapons and the bullets.
public class ShipTests
{
	/// <summary>
	/// Shared by every helper and replaced on each Scene call; being static, they keep the previous
	/// test's objects until Scene runs again.
	/// </summary>
	static GameObject ship;
	static ShipControl control;
	static WeaponSelection guns;
	static GameObject cam;

	/// <summary>The ship (Compose.Ship) and the camera it zooms. One frame stepped.</summary>
	static void Scene()
	{
		Compose.NewGame();
		ship = Compose.Ship();
		control = ship.GetComponent<ShipControl>();
		guns = ship.GetComponent<WeaponSelection>();
		// The flight test reads this camera's height to see the tractor-beam zoom in and out.
		cam = Compose.Make("MainCameraPrefab", new Vector3(0, 30, -20));
		cam.AddComponent<TractorBeamDynamicCamera>().focus = Compose.Make("BossCore", new Vector3(0, 0, 30));
		Host.Step(1);
	}

	/// <summary>
	/// The key stays down for exactly the given number of frames and is up again before any later
	/// step.
	/// </summary>
	static void Press(string key, int frames = 1) { Host.Hold(key); Host.Step(frames); Host.Release(key); }
	/// <summary>
	/// Finds every live object of type T, including copies made by Instantiate.
	/// </summary>
	static T[] All<T>() { return Object.FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
	/// <summary>
	/// Instantiated copies get "(Clone)" added to their names, so callers count names such as
	/// "IceShot(Clone)".
	/// </summary>
	static int Count(string name) { return All<Transform>().Count(t => t.name == name); }

	/// <summary>
	/// A zero result means the ship did not move at all during those frames.
	/// </summary>
	static Vector3 Moved(int frames)
	{
		Vector3 p = ship.transform.position;
		Host.Step(frames);
		return ship.transform.position - p;
	}

	/// <summary>An enemy bullet (EnemyBullet) flying toward -z.</summary>
	static GameObject Shot(string tag, Vector3 at, int dmg = 1)
	{
		GameObject shot = Compose.Prefab("EnemyShot", tag, 0.5f);
		EnemyBullet b = shot.AddComponent<EnemyBullet>();
		b.dmg = dmg;
		b.moveSpeed = 30;
		b.boomhit = Compose.Effect("EnemyShotPoof");
		// Turning 180 degrees about y points the bullet's forward at -z, toward the ship. Tests
		// check the returned copy for destruction, since a destroyed Unity object tests as false.
		return (GameObject)Object.Instantiate(shot, at, Quaternion.Euler(0, 180, 0));
	}

	static Enemy Foe(string name, Vector3 at, int hp = 50)
	{
		Enemy e = Compose.Enemy<Enemy>(name, at, hp, 100);
		// With zero speed the enemy stays where it was placed, so distance and range checks hold
		// still.
		e.moveSpeed = 0;
		return e;
	}

	static GameObject Trigger(string name, string tag, Vector3 at)
	{
		GameObject go = Compose.Make(name, at, tag, 10);
		// A trigger collider with a Rigidbody lets the engine raise trigger events against the
		// ship; moving the object far away ends the contact.
		go.collider.isTrigger = true;
		go.AddComponent<Rigidbody>();
		return go;
	}

	/// <summary>Fire particles reach the ship: the engine's particle system sends the message.</summary>
	static void Burn()
	{
		GameObject fire = Compose.Make("FireJet", new Vector3(5, 0, 0));
		fire.AddComponent<DamageFireParticle>();
		Host.Step(1);
		fire.SendMessage("OnParticleCollision", ship);
	}

	/// <summary>
	/// Fails the test if any frame logged a line starting with "Exception in".
	/// </summary>
	static void NoExceptions() { Assert.DoesNotContain(Host.Log, l => l.StartsWith("Exception in")); }

	[Fact]
	public void FlightBanksLevelsRollsAndFollowsBeamAndMagnet()
	{
		Scene();
		Transform body = control.shipTransform;
		Host.Hold("right");
		// Holding right raises speed by 2.5 a frame up to 25: over 10 frames, 2.5 + 5 + ... + 25 =
		// 137.5, and each frame is 1/60 s.
		Assert.Equal(137.5f / 60, Moved(10).x, 3); // 2.5, 5, ... 25 a frame
		Host.Step(20);
		Assert.InRange(body.eulerAngles.y, 14.9f, 16.5f);
		Assert.InRange(body.eulerAngles.z, 332, 336); // banked 25 the other way
		Host.Release("right");
		// Once released, speed falls by 2.5 a frame: 22.5 + 20 + ... + 0 = 112.5, again over 60.
		Assert.Equal(112.5f / 60, Moved(10).x, 3); // 22.5, 20, ... 0
		Host.Step(2);
		// By now the ship has stopped, and the body has levelled out of its turn and bank.
		Assert.Equal(Vector3.zero, Moved(5));
		Assert.Equal(Vector3.zero, body.eulerAngles);

		Host.Hold("left");
		Press("s");
		Assert.True(control.barrelRollShield.activeSelf);
		// A roll started while holding a direction raises the roll shield and dashes at more than
		// 60 units a second.
		Assert.True(Moved(1).x < -60f / 60); // 2.75 x speed
		Host.Step(13);
		Assert.InRange(body.eulerAngles.z, 170, 190); // half a turn in 0.25 s
		Host.Step(15);
		Assert.False(control.barrelRollShield.activeSelf);
		Host.Release("left");
		Host.Step(20);

		// Back at the origin, so the beam trigger placed there overlaps the ship.
		ship.transform.position = Vector3.zero;
		GameObject beam = Trigger("TractorBeam", "Untagged", Vector3.zero);
		Vector3 pulled = Moved(30);
		Assert.Equal(0, pulled.x, 3);
		// With no input the beam drags the ship forward at 2.5 units a second, so 30 frames give
		// about 1.25.
		Assert.InRange(pulled.z, 1, 2); // 2.5 a second forward
		Assert.True(cam.transform.position.y < 10); // zoomed in
		Host.Hold("up");
		// Holding up inside the beam stays under 10 units a second, which is 10 * 10 / 60 over 10
		// frames.
		Assert.InRange(Moved(10).z, 1, 10f * 10 / 60); // slowed
		Host.Release("up");
		// Moving the beam away ends the pull: the ship stops, fixedCamera stays set and the camera
		// climbs again.
		beam.transform.position = new Vector3(100, 0, 0);
		float low = cam.transform.position.y;
		Assert.Equal(Vector3.zero, Moved(5));
		Assert.True(control.fixedCamera);
		Assert.True(cam.transform.position.y > low); // zooming out

		GameObject magnet = Trigger("Magnet", "Magnet", new Vector3(5, 0, 5));
		Vector3 drawn = Moved(20);
		// The magnet at (5, 0, 5) draws the ship toward it, so both x and z grow.
		Assert.True(drawn.x > 0.2f && drawn.z > 0.2f);
		magnet.transform.position = new Vector3(100, 0, 0);
		Host.Step(1);
		Assert.Equal(Vector3.zero, Moved(3));

		Host.Hold("up");
		Host.Step(10);
		Host.Release("up");
		// After flying up, the normalize message leaves the ship with no motion over the next
		// three frames.
		ship.SendMessage("normalize");
		Assert.Equal(Vector3.zero, Moved(3));
		NoExceptions();
	}

	[Fact]
	public void BoundsRollImmunityAndCooldownEmpLockout()
	{
		Scene();
		// Starting near a corner, a second of right and up drives the ship into the limits.
		ship.transform.position = new Vector3(20, 0, 33);
		Host.Hold("right");
		Host.Hold("up");
		Host.Step(60);
		Assert.Equal(Vector3.zero, Moved(10));
		// The limits are x 23.9 and z 36.9; the ship may overshoot by at most one frame at top
		// speed, 25/60.
		Assert.InRange(ship.transform.position.x, 23.9f, 23.9f + 25f / 60);
		Assert.InRange(ship.transform.position.z, 36.9f, 36.9f + 25f / 60);
		Host.Release("right");
		Host.Release("up");
		Host.Hold("left");
		Host.Hold("down");
		Host.Step(200);
		// The opposite limits are -23.9 and -17.9, with the same one-frame slack.
		Assert.InRange(ship.transform.position.x, -23.9f - 25f / 60, -23.9f);
		Assert.InRange(ship.transform.position.z, -17.9f - 25f / 60, -17.9f);
		Host.Release("left");
		Host.Release("down");
		Host.Step(20);

		// A roll takes a bullet without harm; the ship can still be hurt after it.
		ship.transform.position = Vector3.zero;
		Press("s");
		GameObject shot = Shot("eProjectile", new Vector3(0, 0, 2), 3);
		Host.Step(5);
		Assert.False(shot);
		// The bullet was spent on the roll shield, and hp stays at 10 even though the bullet
		// carried 3 damage.
		Assert.Equal(10, control.hp);
		int frames = 5;
		// Counting starts at 5 to include the frames already stepped, so about 30 frames means 0.5
		// s.
		for (; control.barrelRollShield.activeSelf; frames++) Host.Step(1);
		Assert.InRange(frames, 29, 31); // 0.5 s
		Press("s");
		// A second press at once does nothing; the 12 frames below are the 0.2 s wait before a
		// roll is allowed again.
		Assert.False(control.barrelRollShield.activeSelf); // 0.2 s cooldown
		Host.Step(12);
		Press("s");
		Assert.True(control.barrelRollShield.activeSelf);
		Host.Step(40);
		// With the roll over, fire costs 2 hp, taking 10 to 8.
		Burn();
		Assert.Equal(8, control.hp);
		Host.Step(70);

		// An EMP bullet locks the controls for 1.5 s; then they answer again.
		Shot("EMPBullet", new Vector3(0, 0, 2));
		Host.Step(3);
		Host.Hold("right");
		// That is 3 frames for the EMP to land plus 85 frames with right held, about 1.5 s without
		// motion; the next 10 frames move the ship.
		Assert.Equal(Vector3.zero, Moved(85));
		Assert.True(Moved(10).x > 0.5f);
		NoExceptions();
	}

	[Fact]
	public void DamageDeathRespawnAndPickups()
	{
		Scene();
		MeshRenderer mesh = ship.GetComponentInChildren<MeshRenderer>();
		Shot("eProjectile", new Vector3(0, 0, -6), 3);
		Host.Step(6);
		// Damage traced through this test: bullet 3 (10 to 7), rammer 2 (to 5), boss contact 3 (to
		// 2) and fire 2 (to 0).
		Assert.Equal(7, control.hp);
		bool shown = mesh.enabled;
		Host.Step(1);
		Assert.NotEqual(shown, mesh.enabled); // blinking
		// The 61 frames between hits let the invincible time after each hit run out, so the next
		// hit counts.
		Host.Step(60);
		Foe("Rammer", new Vector3(0, 0, -9));
		Host.Step(1);
		Assert.Equal(5, control.hp);
		Host.Step(61);
		Compose.Make("ClawBoss", new Vector3(0, 0, -9), "BossEnemy", 1);
		Host.Step(1);
		Assert.Equal(2, control.hp);
		Host.Step(61);
		// This level is set only to show below that death resets it to 0.
		ScoreTracker.weaponLevels[0] = 2;
		Burn();
		Assert.Equal(0, control.hp);
		Host.Step(1);
		Assert.Equal(1, Count("ShipExplosion(Clone)"));
		Assert.False(mesh.enabled || ship.collider.enabled);
		Host.Hold("right");
		// Controls do nothing while dead; 1 + 170 + 10 frames make the 3 s before a respawn spends
		// a life.
		Assert.Equal(Vector3.zero, Moved(170));
		Assert.Equal(3, ScoreTracker.lives);
		Host.Step(10); // 3 s after the death
		Host.Release("right");
		Assert.Equal(2, ScoreTracker.lives);
		Assert.Equal(10, control.hp);
		Assert.Equal(0, ScoreTracker.weaponLevels[0]);
		Assert.True(control.barrelRollShield.activeSelf && ship.collider.enabled);
		Assert.Equal(1, Count("RespawnBurst(Clone)"));
		// The respawn shield lasts about 3 s, which is 181 frames.
		Host.Step(181);
		Assert.False(control.barrelRollShield.activeSelf);

		control.hp = 5;
		int score = ScoreTracker.score;
		foreach (string pickup in new[] { "PowerUp", "Health", "Score", "Life" })
		{
			// Each pickup is placed on the ship and tagged with its own name, and it must be gone
			// after one frame.
			Compose.Make(pickup, ship.transform.position, pickup, 1);
			Host.Step(1);
			Assert.Null(GameObject.Find(pickup));
		}
		Assert.Equal(1, ScoreTracker.weaponLevels[0]);
		// Traced: PowerUp adds a level, Health adds 2 hp (5 to 7) and Life adds one life (2 to 3).
		// Together the four add 1200 score, and two entries are logged in order.
		Assert.Equal(7, control.hp);
		Assert.Equal(1200, ScoreTracker.score - score);
		Assert.Equal(3, ScoreTracker.lives);
		Assert.Equal(new[] { "Power Up", "Medals" }, ScoreTracker.enemiesKilled.Select(e => e.name));
		// Holding left shift, o and p for one frame sets every weapon to level 2.
		Host.Hold("left shift");
		Host.Hold("o");
		Host.Hold("p");
		Host.Step(1);
		Assert.Equal(new[] { 2, 2, 2 }, ScoreTracker.weaponLevels);
		NoExceptions();
	}

	[Fact]
	public void InvincibilityEndsHealthCapRespawnOnlyWithLives()
	{
		Scene();
		Shot("eProjectile", new Vector3(0, 0, -6));
		Host.Step(6);
		Shot("eProjectile", new Vector3(0, 0, -6));
		Host.Step(6);
		// The second bullet landed inside the invincible time, so only 1 hp is lost.
		Assert.Equal(9, control.hp); // the second came while invincible
		// Once invincibility ends, the tag returns to "Player" and the mesh stays visible.
		Host.Step(55);
		Assert.Equal("Player", ship.tag);
		Assert.True(ship.GetComponentInChildren<MeshRenderer>().enabled);
		Shot("eProjectile", new Vector3(0, 0, -6));
		Host.Step(6);
		Assert.Equal(8, control.hp);
		Host.Step(61);
		control.hp = 9;
		Compose.Make("Health", ship.transform.position, "Health", 1);
		Host.Step(1);
		// Health never rises past 10.
		Assert.Equal(10, control.hp);

		ScoreTracker.lives = 1;
		Shot("eProjectile", new Vector3(0, 0, -6), 20);
		// A 20-damage bullet kills from 10 hp; 191 frames passes the 3 s wait, but with no lives
		// left no respawn happens.
		Host.Step(6 + 185);
		Assert.Equal(0, ScoreTracker.lives);
		Assert.True(control.hp < 1);
		Assert.False(ship.collider.enabled);
		Assert.Equal(0, Count("RespawnBurst(Clone)"));
		NoExceptions();
	}

	[Fact]
	public void WeaponSelectionCyclesWithWrapFiresAndCapsLevels()
	{
		Scene();
		int[] seen = new int[4];
		string[] keys = { "a", "a", "d", "d" };
		for (int i = 0; i < 4; i++) { Press(keys[i]); seen[i] = guns.selectedWeapon; }
		// selectedWeapon starts at 0, "a" steps down and "d" steps up, wrapping over three guns: 0
		// to 2 to 1 to 2 to 0.
		Assert.Equal(new[] { 2, 1, 2, 0 }, seen);
		Press("d");
		Assert.Equal("Ice Gun", guns.getWeaponName());
		Press("w");
		Assert.Equal(2, Count("IceShot(Clone)"));
		Host.Step(60);
		Press("d");
		Host.Hold("space");
		Host.Step(60);
		Assert.Single(All<LightningChargeShot>());
		// Switching guns in the middle of a charge, then releasing, leaves no lightning charge
		// behind.
		Press("d");
		Host.Release("space");
		Host.Step(1);
		Assert.Equal("Fire Gun", guns.getWeaponName());
		Assert.Empty(All<LightningChargeShot>());
		for (int i = 0; i < 3; i++)
		{
			Compose.Make("PowerUp", ship.transform.position, "PowerUp", 1);
			Host.Step(1);
		}
		// Levels stop at 2, so three power-ups on the fire gun give 2.
		Assert.Equal(new[] { 2, 0, 0 }, ScoreTracker.weaponLevels);
		NoExceptions();
	}

	[Fact]
	public void FireGunBurstsRepeatsAndChargeShotOverdrive()
	{
		Scene();
		Host.Hold("space");
		Host.Step(1);
		Assert.Equal(1, ScoreTracker.bulletsShot);
		Host.Step(7);
		Assert.Equal(2, ScoreTracker.bulletsShot); // 0.1 s apart
		Host.Step(60);
		// Held fire gives four shots and then stops; a charge shot appears after about 88 frames
		// held.
		Assert.Equal(4, ScoreTracker.bulletsShot);
		Assert.Empty(All<ChargeShot>());
		Host.Step(20);
		ChargeShot charge = Assert.Single(All<ChargeShot>());
		Host.Step(30);
		// The charge sits at the front gun, (0, 0, -8.5), and grows past scale 2.5.
		Assert.Equal(new Vector3(0, 0, -8.5f), charge.transform.position); // the front gun
		Assert.True(charge.transform.localScale.x > 2.5f);
		Host.Release("space");
		Host.Step(1);
		float z = charge.transform.position.z;
		Host.Step(10);
		Assert.True(charge.transform.position.z > z + 5);
		Host.Step(60);

		Host.Hold("w");
		Host.Step(120);
		Host.Release("w");
		// Bursts of 4 repeat while "w" is held; the counter still holds the earlier shots, hence
		// the range.
		Assert.InRange(ScoreTracker.bulletsShot, 14, 18); // bursts of 4 repeat while held

		// At level 2 the charge shot spends the level and bursts on the first enemy it hits.
		Host.Step(60);
		Enemy foe = Foe("Target", new Vector3(0, 0, 20), 100);
		ScoreTracker.weaponLevels[0] = 2;
		Host.Hold("space");
		Host.Step(80);
		Host.Release("space");
		Host.Step(1);
		// Releasing a level-2 charge sets the fire gun's level back to 0.
		Assert.Equal(0, ScoreTracker.weaponLevels[0]);
		Host.Step(40);
		Assert.Equal(1, Count("FireChargeBurst(Clone)"));
		Assert.Empty(All<ChargeShot>());
		// The foe loses more than 13 hp.
		Assert.True(foe.hp < 100 - 12 - 1); // the burst's splash too
		NoExceptions();
	}

	[Fact]
	public void BulletsPerLevelForEachGun()
	{
		Scene();
		int[] fire = new int[3], ice = new int[3];
		float[] width = new float[3];
		for (int level = 0; level < 3; level++)
		{
			ScoreTracker.weaponLevels = new[] { level, level, level };
			for (int gun = 0; gun < 3; gun++)
			{
				guns.selectedWeapon = gun;
				// Zeroing the counter lets bulletsShot be compared with the output of one press.
				ScoreTracker.bulletsShot = 0;
				Press("space");
				if (gun == 0) fire[level] = Count("FireShot(Clone)");
				if (gun == 1) ice[level] = Count("IceShot(Clone)");
				if (gun == 2) width[level] = Assert.Single(All<LineRenderer>()).startWidth;
				Assert.True(gun == 2 || ScoreTracker.bulletsShot == (gun == 0 ? fire : ice)[level]);
				// 70 frames let this press's shots and bolt clear, so the next Count or Single
				// sees only the next press.
				Host.Step(70);
			}
		}
		Assert.Equal(new[] { 1, 2, 3 }, fire);
		Assert.Equal(new[] { 2, 3, 4 }, ice);
		// Per level 0, 1 and 2: the fire gun fires 1, 2 and 3 shots, the ice gun 2, 3 and 4, and
		// the bolt width is 2, 4 and 6.
		Assert.Equal(new[] { 2f, 4f, 6f }, width);
		NoExceptions();
	}

	[Fact]
	public void IceFansShieldAndDrill()
	{
		Scene();
		Press("d");
		Host.Hold("space");
		Host.Step(15);
		Assert.Equal(6, ScoreTracker.bulletsShot); // 3 fans of 2
		Host.Step(25);
		// After 40 frames of holding, a shield with 6 hp appears at level 0.
		IceChargeShield shield = Assert.Single(All<IceChargeShield>());
		Assert.Equal(6, shield.hp);
		Host.Step(30);
		GameObject shot = Shot("eProjectile", new Vector3(0, 0, -4), 2);
		Host.Step(10);
		Assert.False(shot);
		// The shield absorbs a 2-damage bullet, going from 6 to 4, and ship hp is untouched.
		Assert.Equal(4, shield.hp);
		Assert.Equal(10, control.hp);
		Enemy rammer = Compose.Enemy<Enemy>("Rammer", new Vector3(0, 0, -6), 3, 100);
		Host.Step(20);
		Assert.True(shield.hp <= 4 - 3); // it loses the rammer's hp (from both sides' handlers)
		Assert.Equal(2, rammer.hp);
		Host.Release("space");
		Host.Step(60);

		// Level 2: the shield turns into a drill that spins in front of the ship.
		ScoreTracker.weaponLevels[1] = 2;
		Host.Hold("space");
		Host.Step(40);
		Assert.Equal(10, Assert.Single(All<IceChargeShield>()).hp);
		Host.Release("space");
		Host.Step(2);
		IceDrill drill = Assert.Single(All<IceDrill>());
		Assert.Equal(0, ScoreTracker.weaponLevels[1]);
		// The drill sits at (0, 0, -6) and turns -15 degrees a frame, which reads as 345 when
		// taken modulo 360.
		Assert.Equal(new Vector3(0, 0, -6), drill.transform.position);
		float spin = drill.transform.eulerAngles.z;
		Host.Step(1);
		Assert.Equal(360 - 15, (drill.transform.eulerAngles.z - spin + 360) % 360, 1);
		Enemy foe = Foe("Drilled", new Vector3(0, 0, -4.5f));
		Host.Step(1);
		// An enemy 1.5 units ahead of the drill is gone after one frame, and the drill itself is
		// gone about 180 frames later.
		Assert.False(foe);
		Host.Step(180);
		Assert.False(drill);
		NoExceptions();
	}

	[Fact]
	public void LightningStrikesNearestAndChargeStrikesAllInRange()
	{
		Scene();
		Press("a");
		Enemy near = Foe("Near", new Vector3(3, 0, 5));
		Enemy far = Foe("Far", new Vector3(-3, 0, 9));
		Host.Hold("space");
		Host.Step(1);
		LineRenderer bolt = Assert.Single(All<LineRenderer>());
		// Measured from the front gun (0, 0, -8.5), near is about 13.8 away and far about 17.8, so
		// the bolt goes to near.
		Assert.Equal(new[] { new Vector3(0, 0, -8.5f), near.transform.position }, bolt.positions);
		Assert.Equal(2, bolt.startWidth);
		Host.Step(3);
		Assert.Equal(1, bolt.startColor.a, 3); // faded in
		Host.Step(3);
		Assert.True(bolt.startColor.a < 0.1f); // and out
		// One bolt takes 1 hp of 50.
		Assert.Equal(49, near.hp);
		Host.Step(60);
		LightningChargeShot charge = Assert.Single(All<LightningChargeShot>());
		Assert.Equal(30, charge.targetCube.transform.localScale.x); // twice the range
		Assert.Contains(All<Transform>(), t => t.name == "LightningSparks(Clone)");
		Host.Release("space");
		Host.Step(1);
		Assert.Single(All<LineRenderer>(), l => l.positions[1] == near.transform.position);
		// Only enemies within range 15 are struck: near at 13.8 is hit, far at 17.8 is not.
		Assert.DoesNotContain(All<LineRenderer>(), l => l.positions[1] == far.transform.position);
		Host.Step(60);

		// Level 2: every enemy in range gets an overdrive burst, and the level goes back to 0.
		ScoreTracker.weaponLevels[2] = 2;
		Host.Hold("space");
		Host.Step(60);
		Host.Release("space");
		Host.Step(1);
		// Two bursts mean far is now in range too.
		Assert.Equal(2, Count("LightningChargeBurst(Clone)"));
		Assert.Equal(0, ScoreTracker.weaponLevels[2]);
		Host.Step(10);
		Assert.True(far.hp < 50);
		NoExceptions();
	}

	[Fact]
	public void LightningRangeByLevelAndNoTargetShot()
	{
		Scene();
		Press("a");
		Enemy foe = Foe("Far", new Vector3(0, 0, 10)); // 18.5 from the front gun
		Vector3[] ends = new Vector3[3];
		for (int level = 0; level < 3; level++)
		{
			foe.transform.position = new Vector3(0, 0, level == 2 ? 15 : 10);
			ScoreTracker.weaponLevels[2] = level;
			Press("space");
			ends[level] = Assert.Single(All<LineRenderer>()).positions[1];
			Host.Step(60);
		}
		// The level-0 range of 15 misses a foe 18.5 away, so the bolt ends 15 straight ahead.
		// Level 1 reaches 18.5, and level 2 reaches 23.5.
		Assert.Equal(new Vector3(0, 0, -8.5f + 15), ends[0]); // full range ahead
		Assert.Equal(new Vector3(0, 0, 10), ends[1]);
		Assert.Equal(new Vector3(0, 0, 15), ends[2]); // 23.5 away
		NoExceptions();
	}

	[Fact]
	public void BulletsMissilesWobShotsAndSplash()
	{
		Scene();
		GameObject shot = (GameObject)Object.Instantiate(Compose.Bullet("Plain"), new Vector3(5, 3, 0), Quaternion.identity);
		Host.Step(30);
		// The y of 3 is flattened to 0, and 25 units in 30 frames is 50 a second along +z; after
		// 61 frames the bullet is gone, leaving one poof.
		Assert.Equal(new Vector3(5, 0, 25), shot.transform.position);
		Host.Step(31);
		Assert.False(shot);
		Assert.Equal(1, Count("PlainPoof(Clone)"));
		GameObject enemyShot = Shot("eProjectile", new Vector3(10, 0, 20));
		Host.Step(30);
		Assert.Equal(new Vector3(10, 0, 5), enemyShot.transform.position);

		GameObject missile = Compose.Prefab("Missile", "eProjectile", 0.5f);
		EnemyMissile m = missile.AddComponent<EnemyMissile>();
		m.boomhit = Compose.Effect("MissilePoof");
		m.lifeTime = 5;
		missile = (GameObject)Object.Instantiate(missile, new Vector3(10, 0, 30), Quaternion.Euler(0, 180, 0));
		Host.Step(119);
		// The missile flies straight at 10 a second, so 119 frames cover 119/6 units.
		Assert.Equal(0, Vector3.Distance(new Vector3(10, 0, 30 - 119f / 6), missile.transform.position), 3); // 2 s at 10
		Host.Step(2);
		Vector3 aim = missile.transform.forward;
		// At 2 s it turns once toward the ship and keeps that heading even when the ship moves, at
		// 40 a second: 2 units in 3 frames.
		Assert.Equal(Vector3.Normalize(new Vector3(-10, 0, -20)), aim);
		ship.transform.position = new Vector3(-10, 0, -10);
		Vector3 p = missile.transform.position;
		Host.Step(3);
		Assert.Equal(aim, missile.transform.forward); // aimed once
		Assert.Equal(2, Vector3.Distance(p, missile.transform.position), 2); // 40 a second

		GameObject wob = Compose.Prefab("Wob", "eProjectile", 0.5f);
		WobShot w = wob.AddComponent<WobShot>();
		w.forwardMove = 10;
		w.horiMove = 10;
		wob = (GameObject)Object.Instantiate(wob, new Vector3(-10, 0, 30), Quaternion.Euler(0, 180, 0));
		float[] xs = new float[24];
		for (int i = 0; i < 24; i++) { Host.Step(1); xs[i] = wob.transform.position.x; }
		Assert.True(xs.Max() - xs.Min() > 0.8f && xs.Max() - xs.Min() < 1.2f);
		// The shot sways about one unit sideways while moving forward at 10 a second: 10 * 24 / 60
		// = 4.
		Assert.Equal(30 - 4, wob.transform.position.z, 2);

		// A respawn burst grows and clears enemy bullets; an ordinary splash leaves them.
		GameObject bullet = Shot("eProjectile", new Vector3(0, 0, 24));
		GameObject kept = Shot("eProjectile", new Vector3(-15, 0, 24));
		// The burst made with true clears the enemy bullet 4 units from it within 10 frames; the
		// splash made with false leaves its bullet.
		Object.Instantiate(Compose.Splash("Burst", true), new Vector3(0, 0, 20), Quaternion.identity);
		Object.Instantiate(Compose.Splash("Splash", false), new Vector3(-15, 0, 20), Quaternion.identity);
		Host.Step(10);
		Assert.False(bullet);
		Assert.True(kept);
		NoExceptions();
	}
}
