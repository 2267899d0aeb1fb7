/*
 * Checks scenery and effect scripts by building each one in a fresh game, advancing frames and
 * reading back positions, rotations, colours, intensities and lifetimes. Each test starts with
 * Compose.NewGame, makes its objects through the local Add helper or Compose, and drives time with
 * Host.Step and input with Host.Hold. Each test ends with NoExceptions, so an error logged in any
 * stepped frame fails it. Several tests set the static ScoreTracker.pause near the end and step
 * again to show that the script holds still while paused.
 */
using System.Collections.Generic;
using Assets.Script.Utility;
using UnityEngine;
using Xunit;

// Scenery and effects: each composed as its scene holds it, stepped, read from the scripts.
public class SceneryTests
{
	/// <summary>
	/// Makes a named object on the ground plane at (x, 0, z) with the Untagged tag and the given
	/// radius through Compose.Make, then adds a T and returns that component, so callers reach the
	/// object through gameObject.
	/// </summary>
	static T Add<T>(string name, float x = 0, float z = 0, float radius = 0) where T : Component, new()
	{
		return Compose.Make(name, new Vector3(x, 0, z), "Untagged", radius).AddComponent<T>();
	}

	/// <summary>
	/// Passes when got lies within want ± tol; with the default 0.01, a reading of 0.995 against 1
	/// passes and 0.98 fails.
	/// </summary>
	static void Near(float want, float got, float tol = 0.01f) { Assert.InRange(got, want - tol, want + tol); }
	static void Near(Vector3 want, Vector3 got) { Assert.True(Vector3.Distance(want, got) < 0.01f, want + " != " + got); }
	static void Near(Quaternion want, Transform t) { Assert.True(Quaternion.Angle(want, t.rotation) < 0.1f, want + " != " + t.rotation); }
	/// <summary>
	/// Compares only r, g and b, each with the caller's tolerance; alpha is ignored.
	/// </summary>
	static void Near(Color want, Color got, float tol) { Near(want.r, got.r, tol); Near(want.g, got.g, tol); Near(want.b, got.b, tol); }
	/// <summary>
	/// Fails if any Host.Log line starts with "Exception in", catching script errors from any
	/// stepped frame even when every value check passed.
	/// </summary>
	static void NoExceptions() { Assert.DoesNotContain(Host.Log, l => l.StartsWith("Exception in")); }

	[Fact]
	public void DayLightNightKeepsARandomColourOrCyclesIn40Seconds()
	{
		Compose.NewGame();
		// With randomStick and cycle both set, this light must pick one of the four palette
		// colours in the first frame and keep it to the end, while the light on Sky cycles.
		DayLightNight stuck = Add<Light>("Sun").gameObject.AddComponent<DayLightNight>();
		stuck.randomStick = stuck.cycle = true;
		Light sky = Add<Light>("Sky");
		DayLightNight d = sky.gameObject.AddComponent<DayLightNight>();
		d.cycle = true;
		Host.Step(1);
		Color picked = stuck.light.color;
		Assert.Contains(picked, new[] { d.Day, d.Night, d.Sundown, d.Sunrise });
		Color w = Color.white, rise = d.Sunrise, night = d.Night;
		// Day held 10 s, each blend 5 s (read half way), night held 10 s, then day again.
		(float s, Color c)[] points = { (9.9f, w), (12.5f, Color.Lerp(w, rise, .5f)), (17.5f, Color.Lerp(rise, night, .5f)),
			(25, night), (32.5f, Color.Lerp(night, rise, .5f)), (37.5f, Color.Lerp(rise, w, .5f)), (45, w), (52.5f, Color.Lerp(w, rise, .5f)) };
		foreach ((float s, Color c) in points)
		{
			// Steps to the frame for time s at 60 frames per second, counted from Time.frameCount,
			// so each point is an absolute time rather than a sum of steps; 12.5 s targets frame
			// 750, half way through the white-to-sunrise blend that runs from 10 s to 15 s.
			Host.Step((int)(s * 60) - Time.frameCount);
			Near(c, sky.color, 0.03f);
		}
		// At 52.5 s, past one full 40 s cycle, the stuck light must still show the colour it
		// picked in frame 1.
		Assert.Equal(picked, stuck.light.color);
		NoExceptions();
	}

	[Fact]
	public void TerrainGlowPulsesBetweenItsBoundsAndPauses()
	{
		Compose.NewGame();
		Light glow = Add<Light>("TerrainLight");
		glow.gameObject.AddComponent<TerrainGlow>();
		List<float> seen = new List<float>();
		for (int i = 0; i < 500; i++) { Host.Step(1); seen.Add(glow.intensity); }
		int turns = 0;
		// A sample is a turning point when the slopes before and after it have opposite signs, so
		// their product is negative; a top turn must lie between 1 and 1.005, any other between
		// 0.245 and 0.25, and 500 frames must show exactly two turns.
		for (int i = 1; i + 1 < seen.Count; i++)
			if ((seen[i] - seen[i - 1]) * (seen[i + 1] - seen[i]) < 0)
			{
				turns++;
				Assert.True(seen[i] > 1 ? seen[i] < 1.005f : seen[i] < 0.25f && seen[i] > 0.245f, "turned at " + seen[i]);
			}
		Assert.Equal(2, turns);
		// Thirty paused frames must leave the intensity exactly at the last sample, not merely
		// near it.
		ScoreTracker.pause = true;
		Host.Step(30);
		Assert.Equal(seen[seen.Count - 1], glow.intensity);
		NoExceptions();
	}

	[Fact]
	public void TerrainScrollsChangesSpeedAndJumpsBackAtItsMarker()
	{
		Compose.NewGame();
		MoveDownScript terrain = Add<MoveDownScript>("TerrainPrime", 0, 0, 1);
		terrain.speed = 60;
		LoopingTerrain loop = terrain.gameObject.AddComponent<LoopingTerrain>();
		loop.manualLooping = true;
		loop.LoopingPos = new Vector3(0, 0, 5);
		MoveDownScript far = Add<MoveDownScript>("Terrain2", 50, 0, 1);
		far.speed = 60;
		far.gameObject.AddComponent<LoopingTerrain>();
		Add<SphereCollider>("LoopingTerrainObject", 0, -10).radius = 1.5f;
		Add<SphereCollider>("LoopingTerrainObject", 50, -10).radius = 1.5f;
		Add<SphereCollider>("Rock", 0, -3);
		// At speed 60 the terrain moves one unit per frame, so it reads z = -5 after 5 frames.
		Host.Step(5);
		Near(new Vector3(0, 0, -5), terrain.transform.position);
		// Four frames later it reads z = 4: after z = -8 at frame 8, manualLooping has put it back
		// at LoopingPos (0, 0, 5) at its marker, and it has moved on one unit.
		Host.Step(4);
		Near(new Vector3(0, 0, 4), terrain.transform.position);
		Near(new Vector3(0, -150, 1681), far.transform.position);
		// The loop runs from z = 4 down to -8 and straight back to 4, which is 13 frames, so 13
		// more frames read z = 4 again.
		Host.Step(13);
		Near(new Vector3(0, 0, 4), terrain.transform.position);

		terrain.speed = -5;
		// Each MoveFaster multiplies speed by 1.005, so twenty of them take -5 to about -5.525.
		for (int i = 0; i < 20; i++) terrain.SendMessage("MoveFaster");
		Near(-5 * (float)System.Math.Pow(1.005, 20), terrain.speed, 0.001f);
		// One MoveSlower and three frames add 0.6 in total, giving about -4.925, and leave
		// speedlowering false.
		terrain.SendMessage("MoveSlower");
		Host.Step(3);
		Near(-5 * (float)System.Math.Pow(1.005, 20) + 0.6f, terrain.speed, 0.001f);
		Assert.False(terrain.speedlowering);
		ScoreTracker.pause = true;
		Vector3 at = terrain.transform.position;
		Host.Step(10);
		Near(at, terrain.transform.position);
		NoExceptions();
	}

	[Fact]
	public void PropsSpinWobbleFaceTheirTargetAndFPlaysThePincer()
	{
		Compose.NewGame();
		Add<Rotate>("Radar").speed = 90;
		// timeScale is lowered to 0.5 here and must read 1 again after the 30 frames below.
		Time.timeScale = 0.5f;
		RandomRotate rock = Add<RandomRotate>("Rock");
		rock.speed = 90;
		Add<SpinRound>("Fan").speed = 1;
		Add<Spiral>("Spiral");
		Add<ShipWobble>("Wreck");
		ObjectLookAt eye = Add<ObjectLookAt>("Eye");
		eye.obj = Compose.Make("Target", new Vector3(10, 0, 0));
		GameObject pincer = Compose.Make("PincerModel", Vector3.zero);
		Host.Animate(pincer, "PincerShoot", 0.5f);
		pincer.AddComponent<pincerShootScript>();
		// Holding g must leave the pincer animation stopped. Holding f later starts it, and the
		// 0.5 s clip is over within the next 30 frames.
		Host.Hold("g");
		Host.Step(30);
		Assert.False(pincer.animation.isPlaying);
		// The Radar, turning 90 degrees per second, reaches 45 degrees in these 30 frames.
		Near(Quaternion.Euler(0, 45, 0), GameObject.Find("Radar").transform);
		Near(Quaternion.Euler(0, 0, -30), GameObject.Find("Fan").transform);
		Near(Quaternion.Euler(0, 500, 0), GameObject.Find("Spiral").transform);
		Near(Quaternion.Euler(343, 270, Mathf.Sin(0.5f) * 20), GameObject.Find("Wreck").transform);
		// The eye faces the target at (10, 0, 0), so its forward is +x; after the target moves to
		// (0, 0, -10), one frame turns it to -z.
		Near(Vector3.right, eye.transform.forward);
		Assert.Equal(1, Time.timeScale);
		Assert.True(Quaternion.Angle(Quaternion.identity, rock.transform.rotation) > 1);

		eye.obj.transform.position = new Vector3(0, 0, -10);
		Host.Hold("f");
		Host.Step(1);
		Near(Vector3.back, eye.transform.forward);
		Assert.True(pincer.animation.isPlaying);
		Host.Step(30);
		Assert.False(pincer.animation.isPlaying);
		ScoreTracker.pause = true;
		Quaternion held = rock.transform.rotation;
		Host.Step(10);
		Assert.Equal(held, rock.transform.rotation);
		NoExceptions();
	}

	[Fact]
	public void PickupFxAndEffectsExpireFadeAndPause()
	{
		Compose.NewGame();
		Compose.Ship();
		Compose.Tracker();
		GameObject fx = Compose.Prefab("MedalFX");
		fx.AddComponent<MeshRenderer>();
		PickupFXFader fader = fx.AddComponent<PickupFXFader>();
		fader.killTime = 1;
		fader.moveDir = Vector3.up * 2;
		// The ship collects this Score-tagged drop in the first frame, which gives 1000 points and
		// brings out the fx.
		Compose.Make("ScoreDrop", new Vector3(0, 0, -8.5f), "Score", 1).AddComponent<PickUpFXSpawner>().FX = fx;
		Add<DestroyAfterXseconds>("Smoke").killTime = 1;
		Host.Step(1);
		Assert.Equal(1000, ScoreTracker.score);
		fader = Object.FindObjectOfType(typeof(PickupFXFader)) as PickupFXFader;
		Near(Quaternion.Euler(0, 180, 0), fader.transform);
		Host.Step(44);
		// moveDir (0, 2, 0) at 60 frames per second rises 2 × 44 / 60 = 44/30, about 1.47 units,
		// in 44 frames, while x and z stay put.
		Near(new Vector3(0, 44 / 30f, -8.5f), fader.transform.position);
		// Alpha is still full at this point and falls into 0.7 to 0.99 within three more frames.
		Assert.Equal(1, fader.renderer.material.color.a);
		Host.Step(3);
		Assert.InRange(fader.renderer.material.color.a, 0.7f, 0.99f);
		// killTime 1 is 60 frames, yet both objects survive 60 paused frames; after 1 + 44 + 3 +
		// 15 = 63 unpaused frames they are gone.
		ScoreTracker.pause = true;
		Host.Step(60);
		Assert.True(fader && GameObject.Find("Smoke"));
		ScoreTracker.pause = false;
		Host.Step(15);
		Assert.False(fader || GameObject.Find("Smoke"));
		NoExceptions();
	}

	[Fact]
	public void FrozenEnemyShattersIntoFourShardsAndItsIceBlockGoes()
	{
		Compose.NewGame();
		Compose.Ship();
		Compose.Tracker();
		Enemy e = Compose.Enemy<Enemy>("Gnat", new Vector3(0, 0, -4), 10, 100);
		e.moveSpeed = 0;
		GameObject shard = Compose.Prefab("IceShard");
		shard.AddComponent<Rigidbody>();
		IceShatterScript shatter = Compose.Prefab("IceExplosion").AddComponent<IceShatterScript>();
		shatter.iceshards = shard;
		e.iceExplode = shatter.gameObject;
		// Tap d for one frame, then hold w for 15 frames and wait 10 more; the enemy must be left
		// at 2 hp inside an IceBlock clone.
		Host.Hold("d");
		Host.Step(1);
		Host.Release("d");
		Host.Hold("w");
		Host.Step(15);
		Host.Release("w");
		Host.Step(10);
		Assert.Equal(2, e.hp);
		Assert.True(GameObject.Find("IceBlock(Clone)"));
		Host.Hold("a");
		Host.Step(1);
		Host.Hold("w");
		Host.Step(9);
		Assert.False(e);
		Assert.False(GameObject.Find("IceBlock(Clone)"));
		// Every Rigidbody in the scene counts as a shard. Shard i is expected to fly at speed 10
		// with its level heading at yaw 90·i.
		Rigidbody[] shards = Object.FindObjectsOfType(typeof(Rigidbody)) as Rigidbody[];
		Assert.Equal(4, shards.Length);
		for (int i = 0; i < 4; i++)
		{
			Vector3 v = shards[i].velocity;
			Near(10, v.magnitude);
			Near(Quaternion.Euler(0, 90 * i, 0) * Vector3.forward, new Vector3(v.x, 0, v.z).normalized);
			// A -v.y between 0 and 10 × sin 40°, about 6.43, means each shard flies level or
			// downward, by at most 40 degrees.
			Assert.InRange(-v.y, 0, 10 * Mathf.Sin(40 * Mathf.Deg2Rad));
		}
		NoExceptions();
	}

	[Fact]
	public void LightningPoofSpawnsSparksThatJumpOnAndPause()
	{
		Compose.NewGame();
		GameObject spark = Compose.Prefab("Spark");
		spark.AddComponent<LineRenderer>();
		spark.AddComponent<LightningSpark>().jumpdist = 2;
		Vector3 at = new Vector3(3, 0, 4);
		Add<LightningPoof>("LightningPoof", at.x, at.z).bolts = spark;
		Host.Step(2);
		LightningSpark[] sparks = Object.FindObjectsOfType(typeof(LightningSpark)) as LightningSpark[];
		// The poof must have made four sparks, and the first one's start point must lie 2 units,
		// the jump distance, from the poof.
		Assert.Equal(4, sparks.Length);
		LineRenderer line = sparks[0].GetComponent<LineRenderer>();
		Near(2, Vector3.Distance(at, line.positions[0]));
		int jumps = 0;
		for (int i = 0; i < 12; i++)
		{
			Vector3[] was = (Vector3[])line.positions.Clone();
			Host.Step(1);
			// A frame with an unchanged end point is not a jump. On a jump, the new start is the
			// old end, the new segment is 2 units long and its end stays at y = 0.
			if (line.positions[1] == was[1]) continue;
			jumps++;
			Near(was[1], line.positions[0]);
			Near(2, Vector3.Distance(line.positions[0], line.positions[1]));
			Near(0, line.positions[1].y);
		}
		Assert.Equal(3, jumps);
		ScoreTracker.pause = true;
		Vector3 end = line.positions[1];
		Host.Step(10);
		Assert.Equal(end, line.positions[1]);
		NoExceptions();
	}

	[Fact]
	public void WarpEffectTumblesHidesAtScaleZeroAndParticlesPause()
	{
		Compose.NewGame();
		GameObject warp = Compose.Make("WarpEffect", Vector3.zero);
		warp.AddComponent<WarpEffect>();
		ParticleEmitter warpParticles = Compose.Child(warp, "WarpParticles", Vector3.zero).AddComponent<ParticleEmitter>();
		ParticleEmitter embers = Add<ParticleEmitter>("Embers");
		embers.gameObject.AddComponent<ParticlePauser>();
		Host.Step(1);
		// One frame turns the warp by Euler(6, 12, 3).
		Quaternion turn = Quaternion.Euler(6, 12, 3);
		Near(turn, warp.transform);
		// At scale zero the child emitter is disabled and the tumble stops; once scale is
		// restored, the emitter is enabled again and one frame applies the turn a second time.
		warp.transform.localScale = Vector3.zero;
		Host.Step(5);
		Assert.False(warpParticles.enabled);
		Near(turn, warp.transform);
		warp.transform.localScale = Vector3.one;
		Host.Step(1);
		Assert.True(warpParticles.enabled && embers.enabled);
		Near(turn * turn, warp.transform);
		// Pause disables both the child emitter and the one with ParticlePauser and holds the
		// rotation; one unpaused frame enables both again.
		ScoreTracker.pause = true;
		Host.Step(5);
		Assert.False(warpParticles.enabled || embers.enabled);
		Near(turn * turn, warp.transform);
		ScoreTracker.pause = false;
		Host.Step(1);
		Assert.True(warpParticles.enabled && embers.enabled);
		NoExceptions();
	}

	[Fact]
	public void FireParticlesHurtOnlyTheShipAndNotWhileInvincible()
	{
		Compose.NewGame();
		ShipControl ship = Compose.Ship().GetComponent<ShipControl>();
		Compose.Tracker();
		GameObject fire = Compose.Make("FireParticles", Vector3.zero);
		fire.AddComponent<DamageFireParticle>();
		GameObject gnat = Compose.Make("Gnat", new Vector3(0, 0, 20), "Enemy");
		Host.Step(1);
		fire.SendMessage("OnParticleCollision", gnat);
		Assert.Equal(10, ship.hp);
		// Two hits in one frame take hp from 10 to 8, and one hit after 62 more frames takes it to
		// 6, so the test expects the second same-frame hit to be ignored while the ship is
		// invincible.
		fire.SendMessage("OnParticleCollision", ship.gameObject);
		fire.SendMessage("OnParticleCollision", ship.gameObject);
		Assert.Equal(8, ship.hp);
		Host.Step(62);
		fire.SendMessage("OnParticleCollision", ship.gameObject);
		Assert.Equal(6, ship.hp);
		NoExceptions();
	}
}
