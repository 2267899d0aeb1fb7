// Stand-in for the Unity 4 engine: time, input, screen, level requests, player prefs, resources,
// random numbers, debug log and the sphere raycast. Every value comes from what the host
// (Host.cs) and the scripts set.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; } = 1f / 60f;
		public static float time { get; internal set; }
		public static int frameCount { get; internal set; }
		/// <summary>
		/// Nothing in this stub reads timeScale, so unlike Unity, setting it to 0 does not stop
		/// deltaTime or FixedUpdate.
		/// </summary>
		public static float timeScale = 1;
	}

	public enum KeyCode { B, M, N, P, V, W, Return, Space }

	public static class Input
	{
		internal static HashSet<string> held = new HashSet<string>();
		internal static HashSet<string> down = new HashSet<string>();

		static string Name(KeyCode key) { return key.ToString().ToLowerInvariant(); }
		public static bool GetKey(string name) { return held.Contains(name); }
		public static bool GetKey(KeyCode key) { return GetKey(Name(key)); }
		public static bool GetKeyDown(string name) { return down.Contains(name); }
		public static bool GetKeyDown(KeyCode key) { return GetKeyDown(Name(key)); }

		/// <summary>"Horizontal" is right arrow minus left arrow, "Vertical" up arrow minus down arrow.</summary>
		public static float GetAxisRaw(string axis)
		{
			// Only the arrow keys count in this stub; Unity's default axes also read a/d and w/s.
			if (axis == "Horizontal") return (GetKey("right") ? 1 : 0) - (GetKey("left") ? 1 : 0);
			if (axis == "Vertical") return (GetKey("up") ? 1 : 0) - (GetKey("down") ? 1 : 0);
			throw new ArgumentException("Input Axis " + axis + " is not setup.");
		}
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 500;
		public static int height { get; internal set; } = 600;
	}

	public static class Application
	{
		internal static string requestedLevel;
		public static void LoadLevel(string name) { requestedLevel = name; }
	}

	public static class PlayerPrefs
	{
		internal static Dictionary<string, object> values = new Dictionary<string, object>();
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteKey(string key) { values.Remove(key); }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static int GetInt(string key) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : 0; }
		public static string GetString(string key) { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : ""; }
	}

	public static class Resources
	{
		/// <summary>The project's blank PNG at Assets/Resources/path.png beside the build, with its size.</summary>
		public static Object Load(string path)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Assets", "Resources", path + ".png");
			if (!File.Exists(file)) return null;
			byte[] png = File.ReadAllBytes(file);
			// The PNG header's IHDR chunk holds width and height as big-endian ints at 16 and 20.
			Texture2D texture = new Texture2D(BigEndian(png, 16), BigEndian(png, 20));
			texture.name = Path.GetFileName(path);
			return texture;
		}

		static int BigEndian(byte[] b, int at) { return b[at] << 24 | b[at + 1] << 16 | b[at + 2] << 8 | b[at + 3]; }
	}

	public static class Random
	{
		/// <summary>
		/// This stub seeds the generator with 0, so each run draws the same numbers; Unity seeds
		/// itself differently each run.
		/// </summary>
		static System.Random generator = new System.Random(0);
		public static int seed { set { generator = new System.Random(value); } }
		public static float value { get { return (float)generator.NextDouble(); } }
		public static int Range(int min, int max) { return max <= min ? min : generator.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)generator.NextDouble() * (max - min); }
	}

	public static class Debug
	{
		internal static List<string> lines = new List<string>();
		internal static bool print;
		public static void Log(object message)
		{
			lines.Add(message == null ? "Null" : message.ToString());
			if (print) Console.WriteLine(lines[lines.Count - 1]);
		}
	}

	public static class Physics
	{
		internal static HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();

		public static void IgnoreCollision(Collider a, Collider b)
		{
			ignored.Add((a, b));
			ignored.Add((b, a));
		}

		/// <summary>The nearest collider sphere that the ray meets within distance.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit();
			Vector3 d = Vector3.Normalize(direction);
			float best = float.MaxValue;
			foreach (Collider c in Host.Colliders())
			{
				Vector3 oc = origin - c.transform.position;
				float r = Host.Radius(c), b = Vector3.Dot(oc, d), disc = b * b - (oc.sqrMagnitude - r * r);
				if (disc < 0) continue;
				float t = -b - (float)Math.Sqrt(disc);
				// In this stub, a ray that starts inside a sphere hits it at its exit point;
				// Unity's raycast does not report colliders it starts inside.
				if (t < 0) t = -b + (float)Math.Sqrt(disc);
				if (t < 0 || t > distance || t >= best) continue;
				best = t;
				hit = new RaycastHit { transform = c.transform, distance = t };
			}
			return best < float.MaxValue;
		}
	}
}
