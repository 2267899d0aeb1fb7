/*
 * Builds a level's objects in code and wires their references to one another. Make underlies every
 * builder, Child parents an object at a local offset, and Prefab turns an object into an asset
 * through Host.Prefab, so the frame loop leaves it alone and only the copies Instantiate makes
 * from it act. Effect, Bullet, Charge and Splash build on Prefab, and Ship joins their results
 * into three weapons under one WeaponSelection. NewGame clears the host's object list and the
 * game's score and music statics, so it must run before anything is composed.
 */
using UnityEngine;

/// <summary>
/// Composes in code the objects a level scene would hold (the engine would load them from the
/// scene file): the ship with its weapons and HUD, the score tracker, the music player, enemies and
/// the prefabs they instantiate. The example and the tests share it.
/// </summary>
public static class Compose
{
	/// <summary>A fresh run: the engine's state and the game's statics as a new process has them.</summary>
	public static void NewGame()
	{
		// Host.Reset drops every registered object, so anything composed before this call is
		// forgotten by the frame loop; call NewGame first, then build.
		Host.Reset();
		// The score statics belong to the game, not the engine, so Host.Reset leaves them alone;
		// they are set back here one by one to what a new process would hold.
		ScoreTracker.resetData();
		ScoreTracker.pause = false;
		ScoreTracker.pauseScreen = false;
		ScoreTracker.helping = false;
		ScoreTracker.bulletsShot = 0;
		ScoreTracker.bulletsHit = 0;
		ScoreTracker.enemiesKilled = new System.Collections.Generic.List<Enemy>();
		MusicHandler.instance = null;
	}

	/// <summary>A scene object; a radius above 0 gives it a sphere collider.</summary>
	public static GameObject Make(string name, Vector3 position, string tag = "Untagged", float radius = 0)
	{
		GameObject go = new GameObject(name);
		go.tag = tag;
		go.transform.position = position;
		// With the default radius of 0 no collider is added, so the object takes no part in the
		// host's contact pass or in raycasts.
		if (radius > 0) go.AddComponent<SphereCollider>().radius = radius;
		return go;
	}

	public static GameObject Child(GameObject parent, string name, Vector3 localPosition)
	{
		GameObject go = Make(name, Vector3.zero);
		// The parent is set first and the local offset after, so the offset is relative to the
		// parent: FrontGun at (0, 0, 1.5) on the unrotated ship at (0, 0, -10) ends at world (0,
		// 0, -8.5).
		go.transform.parent = parent.transform;
		go.transform.localPosition = localPosition;
		go.transform.localRotation = Quaternion.identity;
		return go;
	}

	public static AudioClip Clip(string name, float length)
	{
		AudioClip clip = new AudioClip();
		clip.name = name;
		clip.length = length;
		return clip;
	}

	public static AudioSource Audio(GameObject go, float clipLength = 1)
	{
		AudioSource source = go.AddComponent<AudioSource>();
		source.clip = Clip(go.name + "Sound", clipLength);
		return source;
	}

	public static Texture2D Blank(string name, int width = 100, int height = 100)
	{
		Texture2D texture = new Texture2D(width, height);
		texture.name = name;
		return texture;
	}

	/// <summary>An asset, not in the scene, for Instantiate.</summary>
	public static GameObject Prefab(string name, string tag = "Untagged", float radius = 0)
	{
		// The object is built as a scene object first and then flagged as an asset, so the host
		// never wakes or updates it; only copies made by Instantiate join the scene.
		return Host.Prefab(Make(name, Vector3.zero, tag, radius));
	}

	/// <summary>An effect prefab that removes itself after killTime.</summary>
	public static GameObject Effect(string name, float killTime = 0.5f)
	{
		GameObject fx = Prefab(name);
		fx.AddComponent<DestroyAfterXseconds>().killTime = killTime;
		Audio(fx);
		return fx;
	}

	public static GameObject Bullet(string name, string tag = "Projectile", int dmg = 1, float speed = 50)
	{
		GameObject shot = Prefab(name, tag, 0.5f);
		BulletControl b = shot.AddComponent<BulletControl>();
		b.dmg = dmg;
		b.moveSpeed = speed;
		b.boomhit = Effect(name + "Poof");
		Audio(shot);
		return shot;
	}

	public static T Charge<T>(string name) where T : ChargeShot, new()
	{
		GameObject shot = Prefab(name, "Projectile", 0.5f);
		T c = shot.AddComponent<T>();
		// The generic builder sets only the fields shared by every ChargeShot; Ship fills each
		// subclass's own fields afterward.
		c.boomhit = Effect(name + "Poof");
		c.overdriveBurst = Splash(name + "Burst", false);
		Audio(shot);
		shot.AddComponent<Light>();
		return c;
	}

	public static GameObject Splash(string name, bool respawnBurst)
	{
		GameObject burst = Prefab(name, "SplashDamage", 0.5f);
		SplashDamage s = burst.AddComponent<SplashDamage>();
		s.killTime = 1;
		s.isRespawnBurst = respawnBurst;
		return burst;
	}

	/// <summary>The ship "Ship": flight, the three weapons on front, left and right guns, and the HUD.</summary>
	public static GameObject Ship()
	{
		GameObject ship = Make("Ship", new Vector3(0, 0, -10), "Player", 1);
		Audio(ship);
		GameObject geometry = Child(ship, "ShipGeometry", Vector3.zero);
		geometry.AddComponent<MeshRenderer>();
		GameObject shield = Child(ship, "BarrelRollShield", Vector3.zero);
		shield.SetActive(false);
		ShipControl control = ship.AddComponent<ShipControl>();
		control.shipTransform = geometry.transform;
		control.barrelRollShield = shield;
		control.explode = Effect("ShipExplosion", 2);
		control.respawnBurst = Splash("RespawnBurst", true);
		control.powerupSnd = Clip("powerup", 1);
		control.pickupSnd = Clip("pickup", 0.5f);
		control.hurtSnd = Clip("hurt", 0.5f);

		FireGun fire = ship.AddComponent<FireGun>();
		fire.bullet = Bullet("FireShot");
		fire.chargeBullet = Charge<ChargeShot>("FireCharge").gameObject;
		IceGun ice = ship.AddComponent<IceGun>();
		ice.bullet = Bullet("IceShot");
		// The component is added to the prefab, so every copy Instantiate makes from IceShot
		// carries its own FrostComponent.
		ice.bullet.AddComponent<FrostComponent>();
		IceChargeShield iceCharge = Charge<IceChargeShield>("IceCharge");
		iceCharge.tag = "IceShield";
		GameObject drill = Prefab("IceDrill", "IceDrill", 1);
		IceDrill d = drill.AddComponent<IceDrill>();
		d.boomhit = Effect("IceDrillPoof");
		d.enterExitPoof = Effect("IceDrillEnterExit");
		d.lifeTime = 3;
		Audio(drill);
		// This replaces the splash burst that Charge set, so for the ice charge, overdriveBurst is
		// the IceDrill prefab.
		iceCharge.overdriveBurst = drill;
		ice.chargeBullet = iceCharge.gameObject;
		LightningGun lightning = ship.AddComponent<LightningGun>();
		// A strike is a still projectile at the target; its hit effect "LightningPoof" marks lightning.
		lightning.bullet = Bullet("Lightning", "Projectile", 1, 0);
		lightning.lightbolt = Bolt();
		LightningChargeShot lightningCharge = Charge<LightningChargeShot>("LightningCharge");
		// The charge shot reuses the plain gun's strike bullet and bolt prefabs, not copies of
		// them.
		lightningCharge.bullet = lightning.bullet;
		lightningCharge.lightbolt = lightning.lightbolt;
		lightningCharge.lightningsparks = Effect("LightningSparks", 0.3f);
		// RangeMarker is a child of the charge prefab, so Host.Copy remaps targetCube in each copy
		// to that copy's own marker.
		lightningCharge.targetCube = Child(lightningCharge.gameObject, "RangeMarker", Vector3.zero);
		lightning.chargeBullet = lightningCharge.gameObject;

		WeaponSelection selection = ship.AddComponent<WeaponSelection>();
		selection.weapons = new Weapon[] { fire, ice, lightning };
		// The gun positions are children of the ship and move with it; with the ship unrotated at
		// (0, 0, -10), LeftGun sits at (-1, 0, -9).
		selection.gunPositions = new Transform[] {
			Child(ship, "FrontGun", new Vector3(0, 0, 1.5f)).transform,
			Child(ship, "LeftGun", new Vector3(-1, 0, 1)).transform,
			Child(ship, "RightGun", new Vector3(1, 0, 1)).transform };
		ship.AddComponent<TrinityOverdriveGUI>();
		return ship;
	}

	public static GameObject Bolt()
	{
		GameObject bolt = Prefab("LightningBolt");
		bolt.AddComponent<LineRenderer>();
		LightningBolt b = bolt.AddComponent<LightningBolt>();
		b.bolts = new Material[] { new Material(), new Material(), new Material() };
		b.matSwitch = 0.05f;
		bolt.AddComponent<DestroyAfterXseconds>().killTime = 0.2f;
		Audio(bolt);
		return bolt;
	}

	/// <summary>An enemy facing the ship (toward -z) with its explosion, ice block and drops.</summary>
	public static T Enemy<T>(string name, Vector3 position, int hp, int scoreValue) where T : Enemy, new()
	{
		GameObject go = Make(name, position, "Enemy", 1);
		// Euler(0, 180, 0) turns the enemy's forward direction from +z to -z, toward the ship,
		// which starts at z = -10.
		go.transform.rotation = Quaternion.Euler(0, 180, 0);
		go.AddComponent<MeshRenderer>();
		Audio(go);
		T e = go.AddComponent<T>();
		e.name = name;
		e.hp = hp;
		e.scoreValue = scoreValue;
		e.explode = Effect("Explosion");
		e.iceExplode = Effect("IceExplosion");
		// Each Enemy call makes its own set of effect, drop and ice-block prefabs; four enemies
		// make four sets, and the host updates none of them.
		e.powerUpDrop = Prefab("PowerUpDrop", "PowerUp", 1);
		e.healthDrop = Prefab("HealthDrop", "Health", 1);
		e.scoreDrop = Prefab("ScoreDrop", "Score", 1);
		e.lifeDrop = Prefab("LifeDrop", "Life", 1);
		e.iceblock = Prefab("IceBlock");
		e.iceblock.AddComponent<IceHandler>();
		return e;
	}

	public static ScoreTracker Tracker()
	{
		GameObject go = Make("ScoreTracker", Vector3.zero);
		Audio(go);
		ScoreTracker t = go.AddComponent<ScoreTracker>();
		// The pause textures are blank at the sizes given; where no size is passed, it defaults to
		// 100 by 100.
		t.pauseMenu = Blank("PauseMenu", 250, 500);
		t.highlight = Blank("Highlight");
		t.exitHelp = Blank("ExitHelp");
		t.helpTex = Blank("Help", 500, 600);
		t.pauseSound = Clip("pause", 0.3f);
		return t;
	}

	public static MusicHandler Music()
	{
		GameObject go = Make("MusicHandler", Vector3.zero);
		// The AudioSource is added without a clip, unlike Audio, so the handler's source starts
		// with none.
		go.AddComponent<AudioSource>();
		MusicHandler m = go.AddComponent<MusicHandler>();
		m.titleSong = Clip("title", 60);
		m.loopSong = Clip("game", 60);
		m.bossIntroSong = Clip("bossIntro", 10);
		m.bossSong = Clip("boss", 60);
		m.creditsSong = Clip("credits", 60);
		m.gameOverSong = Clip("gameOver", 60);
		m.victorySong = Clip("victory", 5);
		return m;
	}
}
