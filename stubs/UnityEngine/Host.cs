// Stand-in for the Unity 4 engine: the host loop that plays the engine's own part, and the small
// host API the example and the tests drive it with. Each frame: Awake, Start, FixedUpdate with
// rigidbody motion, the sphere contact pass, Update, OnGUI, then due Destroys and a requested
// level change.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		static List<GameObject> objects = new List<GameObject>();
		static List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
		static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static double clock;
		static bool levelChange;

		/// <summary>Forgets every object, key, click, pref and log line, and sets the clock to 0.</summary>
		public static void Reset()
		{
			objects.Clear();
			destroys.Clear();
			contacts.Clear();
			clock = 0;
			levelChange = false;
			Time.time = 0;
			Time.frameCount = 0;
			Time.deltaTime = 1f / 60f;
			Time.timeScale = 1;
			Screen.width = 500;
			Screen.height = 600;
			Input.held.Clear();
			Input.down.Clear();
			Application.requestedLevel = null;
			PlayerPrefs.values.Clear();
			Physics.ignored.Clear();
			Debug.lines.Clear();
			Random.seed = 0;
			GUI.skin = new GUISkin();
			GUI.contentColor = Color.white;
			GUI.drawn.Clear();
			GUI.click = null;
			GUI.typed = null;
		}

		/// <summary>Makes the object an asset: not in the scene, found, updated or touched; Instantiate copies it.</summary>
		public static GameObject Prefab(GameObject go)
		{
			go.asset = true;
			return go;
		}

		/// <summary>Gives the object's Animation (added when missing) a clip of that name and length, as its scene would.</summary>
		public static AnimationState Animate(GameObject go, string clip, float length)
		{
			Animation animation = go.GetComponent<Animation>();
			if (animation == null) animation = go.AddComponent<Animation>();
			AnimationState state = new AnimationState { name = clip, length = length };
			animation.states.Add(state);
			return state;
		}

		public static float FrameTime { get { return Time.deltaTime; } set { Time.deltaTime = value; } }
		public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }
		public static void Hold(string key) { if (Input.held.Add(key)) Input.down.Add(key); }
		public static void Release(string key) { Input.held.Remove(key); }
		/// <summary>A click at screen point (x, y) in the next frame's OnGUI.</summary>
		public static void Click(float x, float y) { GUI.click = new Vector2(x, y); }
		/// <summary>Characters typed into the next frame's text field; '\b' erases one.</summary>
		public static void Type(string text) { GUI.typed = text; }
		/// <summary>What the last frame's OnGUI passes drew.</summary>
		public static List<GUIRecord> Drawn { get { return GUI.drawn; } }
		public static List<string> Log { get { return Debug.lines; } }
		public static bool PrintLog { get { return Debug.print; } set { Debug.print = value; } }
		public static string LevelRequested { get { return Application.requestedLevel; } }

		public static void Step(int frames)
		{
			for (int i = 0; i < frames; i++) Frame();
		}

		static void Frame()
		{
			clock += Time.deltaTime;
			Time.time = (float)clock;
			Time.frameCount++;
			string levelBefore = Application.requestedLevel;
			Application.requestedLevel = null;

			List<MonoBehaviour> behaviours = Behaviours();
			foreach (MonoBehaviour b in behaviours) Wake(b);
			foreach (MonoBehaviour b in behaviours)
				if (Runs(b) && !b.started) { b.started = true; Call(b, "Start", null); }
			// In this stub, FixedUpdate runs once a frame with deltaTime; Unity runs it at its
			// fixed step, zero or several times a frame.
			foreach (MonoBehaviour b in behaviours) if (Runs(b) && b.started) Call(b, "FixedUpdate", null);
			foreach (GameObject go in SceneObjects())
			{
				Rigidbody body = go.GetComponent<Rigidbody>();
				// Velocity alone moves a body in this stub, with no gravity, mass or collision
				// response, unlike Unity's physics.
				if (body != null && go.activeInHierarchy) go.transform.position += body.velocity * Time.deltaTime;
			}
			ContactPass();
			foreach (MonoBehaviour b in behaviours) if (Runs(b) && b.started) Call(b, "Update", null);
			foreach (GameObject go in SceneObjects())
			{
				AudioSource source = go.GetComponent<AudioSource>();
				if (source != null) source.Advance(Time.deltaTime);
				Animation animation = go.GetComponent<Animation>();
				if (animation != null && animation.enabled && go.activeInHierarchy) animation.Advance(Time.deltaTime);
			}
			GUI.drawn.Clear();
			// This stub makes one OnGUI call a frame per behaviour; Unity calls OnGUI several
			// times a frame, once per GUI event.
			foreach (MonoBehaviour b in behaviours)
				if (Runs(b) && b.started) { GUI.BeginPass(); Call(b, "OnGUI", null); }

			foreach (KeyValuePair<Object, double> d in destroys.ToArray())
				if (d.Value <= clock + 1e-6) { destroys.Remove(d); Remove(d.Key); }
			levelChange = Application.requestedLevel != null;
			// In this stub, only root objects not kept on load are removed and no scene is loaded;
			// Unity would bring in the requested scene's objects.
			if (levelChange)
				foreach (GameObject go in SceneObjects())
					if (go.transform.parent == null && !go.keptOnLoad) Remove(go);
			if (!levelChange) Application.requestedLevel = levelBefore;
			Input.down.Clear();
			GUI.click = null;
			GUI.typed = null;
		}

		static bool Runs(MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

		static void Wake(MonoBehaviour b)
		{
			if (!b.awoken && !b.destroyed && b.gameObject.activeInHierarchy) { b.awoken = true; Call(b, "Awake", null); }
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in SceneObjects())
				foreach (Component c in go.components)
					if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
			return list;
		}

		internal static void Register(GameObject go) { objects.Add(go); }

		internal static GameObject[] SceneObjects()
		{
			return objects.FindAll(go => !go.destroyed && !go.IsAsset).ToArray();
		}

		/// <summary>Calls the named method, public or not, the most derived declaration; false when there is none.</summary>
		internal static bool Call(Component target, string name, object argument)
		{
			Type type = target.GetType();
			MethodInfo m;
			if (!methods.TryGetValue((type, name), out m))
			{
				for (Type t = type; t != null && m == null; t = t.BaseType)
					foreach (MethodInfo candidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (candidate.Name == name && candidate.GetParameters().Length <= 1) { m = candidate; break; }
				methods[(type, name)] = m;
			}
			if (m == null) return false;
			try
			{
				m.Invoke(target, m.GetParameters().Length == 0 ? null : new object[] { argument });
			}
			catch (TargetInvocationException e)
			{
				// As in the engine, a script's exception is logged and the frame goes on.
				Debug.Log("Exception in " + type.Name + "." + name + ": " + e.InnerException);
			}
			return true;
		}

		internal static IEnumerable<Collider> Colliders()
		{
			foreach (GameObject go in SceneObjects())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is Collider && ((Collider)c).enabled && !c.destroyed) yield return (Collider)c;
		}

		internal static float Radius(Collider c)
		{
			Transform t = c.transform;
			Vector3 s = t.localScale;
			for (Transform p = t.parent; p != null; p = p.parent) s = Vector3.Scale(s, p.localScale);
			float r = c is SphereCollider ? ((SphereCollider)c).radius : 0.5f;
			return r * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
		}

		static void ContactPass()
		{
			List<Collider> all = new List<Collider>(Colliders());
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					// In this stub, any two colliders meet, with or without a rigidbody; Unity
					// sends collision and trigger messages only when one of the pair has a
					// rigidbody.
					if (a.gameObject == b.gameObject || Physics.ignored.Contains((a, b))) continue;
					if (Vector3.Distance(a.transform.position, b.transform.position) > Radius(a) + Radius(b)) continue;
					now.Add((a, b));
					Contact(a, b, contacts.Contains((a, b)) || contacts.Contains((b, a)) ? "Stay" : "Enter");
				}
			foreach ((Collider, Collider) pair in contacts)
				if (!now.Contains(pair) && !now.Contains((pair.Item2, pair.Item1)) && pair.Item1 && pair.Item2)
					Contact(pair.Item1, pair.Item2, "Exit");
			contacts = now;
		}

		static void Contact(Collider a, Collider b, string phase)
		{
			if (a.destroyed || b.destroyed) return;
			bool trigger = a.isTrigger || b.isTrigger;
			string name = (trigger ? "OnTrigger" : "OnCollision") + phase;
			Deliver(a.gameObject, name, trigger ? (object)b : new Collision { collider = b });
			Deliver(b.gameObject, name, trigger ? (object)a : new Collision { collider = a });
		}

		static void Deliver(GameObject go, string name, object argument)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour && !c.destroyed) Call(c, name, argument);
		}

		internal static void ScheduleDestroy(Object obj, float delay) { destroys.Add(new KeyValuePair<Object, double>(obj, clock + delay)); }

		static void Remove(Object obj)
		{
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			if (go == null)
			{
				Component c = obj as Component;
				if (c is MonoBehaviour) Call(c, "OnDestroy", null);
				obj.destroyed = true;
				if (c != null) c.gameObject.components.Remove(c);
				return;
			}
			foreach (Transform child in go.transform.children.ToArray()) Remove(child.gameObject);
			foreach (Component c in go.components)
				if (c is MonoBehaviour && ((MonoBehaviour)c).awoken) Call(c, "OnDestroy", null);
			foreach (Component c in go.components) c.destroyed = true;
			go.destroyed = true;
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			objects.Remove(go);
		}

		/// <summary>Instantiate: copies the hierarchy with its components; references inside it point at the copies.</summary>
		internal static GameObject Copy(GameObject source)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(source, null, map);
			copy.name = source.name + "(Clone)";
			copy.activeSelfFlag = true;
			foreach (Object o in map.Values)
			{
				if (!(o is Component) || o is Transform) continue;
				for (Type t = o.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.Name != "<gameObject>k__BackingField") f.SetValue(o, Remap(f.GetValue(o), map));
			}
			foreach (Component c in copy.GetComponentsInChildren<MonoBehaviour>()) Wake((MonoBehaviour)c);
			return copy;
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = (GameObject)source.CloneShallow();
			go.asset = false;
			go.keptOnLoad = false;
			go.components = new List<Component>();
			Register(go);
			map[source] = go;
			foreach (Component c in source.components)
			{
				Component k = (Component)c.CloneShallow();
				k.gameObject = go;
				if (k is MonoBehaviour) { ((MonoBehaviour)k).awoken = false; ((MonoBehaviour)k).started = false; }
				go.components.Add(k);
				map[c] = k;
			}
			Transform t = go.transform;
			t.children = new List<Transform>();
			t.SetParentOnly(parent);
			foreach (Transform child in source.transform.children) CopyTree(child.gameObject, t, map);
			return go;
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			// In this stub, each copy gets its own Material; Unity's Instantiate keeps references
			// to material assets outside the copied hierarchy as they are.
			if (o is Material) return ((Material)o).CloneShallow();
			if ((object)o != null) { Object mapped; return map.TryGetValue(o, out mapped) ? mapped : o; }
			if (value is Array)
			{
				Array a = (Array)((Array)value).Clone();
				for (int i = 0; i < a.Length; i++) a.SetValue(Remap(a.GetValue(i), map), i);
				return a;
			}
			if (value is IList && value.GetType().IsGenericType)
			{
				IList list = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in (IList)value) list.Add(Remap(item, map));
				return list;
			}
			if (value is AnimationState)
			{
				AnimationState s = (AnimationState)value;
				return new AnimationState { name = s.name, length = s.length, speed = s.speed };
			}
			return value;
		}
	}
}
