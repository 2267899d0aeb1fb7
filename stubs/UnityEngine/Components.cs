// Stand-in for the Unity 4 engine: the components the game scripts use. They hold state for the
// scripts and the host to read; nothing is drawn or heard. Colliders are spheres for the host's
// contact pass, and a rigidbody is moved by its velocity (Host.cs).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Rigidbody attachedRigidbody { get { return gameObject.GetComponent<Rigidbody>(); } }
	}

	/// <summary>Every collider here is a sphere: radius times the largest scale component.</summary>
	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1;
		/// <summary>
		/// In this stub, velocity changes at once by force × 0.02 / mass, Unity's default fixed
		/// step, instead of at the next physics step; there is also no gravity, whereas a Unity
		/// rigidbody falls by default.
		/// </summary>
		public void AddForce(Vector3 force) { velocity += force * 0.02f / mass; }
	}

	public class Collision
	{
		public Collider collider { get; internal set; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public struct RaycastHit
	{
		public Transform transform { get; internal set; }
		public float distance { get; internal set; }
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		internal float playedTime = -1;
		public bool isPlaying { get { return playedTime >= 0; } }
		public void Play() { playedTime = clip != null ? 0 : -1; }
		public void Stop() { playedTime = -1; }
		internal void Advance(float dt)
		{
			if (playedTime < 0) return;
			playedTime += dt;
			if (playedTime >= clip.length && !loop) playedTime = -1;
		}
	}

	public class AnimationState
	{
		public string name;
		public float length;
		public float speed = 1;
		public float time;
		internal bool playing;
	}

	public class Animation : Behaviour, IEnumerable
	{
		internal List<AnimationState> states = new List<AnimationState>();
		public AnimationState this[string name] { get { return states.Find(s => s.name == name); } }
		public IEnumerator GetEnumerator() { return states.GetEnumerator(); }
		public bool isPlaying { get { return states.Exists(s => s.playing); } }

		public bool Play()
		{
			if (states.Count == 0) return false;
			return Play(states[0].name);
		}
		public bool Play(string name)
		{
			AnimationState s = this[name];
			if (s == null) return false;
			foreach (AnimationState o in states) o.playing = false;
			s.playing = true;
			return true;
		}
		public void Stop() { foreach (AnimationState s in states) { s.playing = false; s.time = 0; } }
		public void Rewind() { foreach (AnimationState s in states) s.time = 0; }
		internal void Advance(float dt)
		{
			foreach (AnimationState s in states)
			{
				if (!s.playing) continue;
				s.time += dt * s.speed;
				if (s.time >= s.length) { s.time = 0; s.playing = false; }
			}
		}
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		/// <summary>
		/// In this stub, material is a plain shared field; in Unity, reading renderer.material
		/// gives the renderer its own copy of the material.
		/// </summary>
		public Material material = new Material();
	}

	public class MeshRenderer : Renderer { }
	public class ParticleRenderer : Renderer { }

	public class LineRenderer : Renderer
	{
		public int vertexCount;
		public Vector3[] positions = new Vector3[0];
		public float startWidth, endWidth;
		public Color startColor, endColor;
		public void SetVertexCount(int count) { vertexCount = count; System.Array.Resize(ref positions, count); }
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
		public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
	}

	public class Light : Behaviour
	{
		public float intensity = 1;
		public float range = 10;
		public Color color = Color.white;
	}

	public class ParticleEmitter : Component
	{
		public bool enabled = true;
		public bool emit = true;
		/// <summary>
		/// Empty in this stub: no particles exist here.
		/// </summary>
		public void ClearParticles() { }
	}

	public class ParticleSystem : Component
	{
		public bool isPaused { get; private set; }
		public void Pause() { isPaused = true; }
		public void Clear() { }
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Rect pixelInset;
	}

	public class Font : Object { }
}
