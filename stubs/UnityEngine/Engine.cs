// Stand-in for the Unity engine's loop and services: scenes, frames, time, input, saved values, simple motion,
// cameras, GUI and sound. What a player would hear or see outside the scene is one log line each.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Application
	{
		/// <summary>Stand-in: the loaded scene's objects, prefabs left out.</summary>
		public static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
		static readonly List<Routine> routines = new List<Routine>();
		public static int loadedLevel = -1;
		public static string loadedLevelName;
		/// <summary>Stand-in: set by Quit, so that the host ends.</summary>
		public static bool hasQuit;
		static int requested = -1;
		static AsyncOperation loading;

		/// <summary>Stand-in: a scene's builder; the order of registration is the build index.</summary>
		public static void AddScene(string name, Action build) => scenes.Add((name, build));
		public static void LoadLevel(string name) => LoadLevel(scenes.FindIndex(s => s.name == name));
		public static void LoadLevel(int index) => requested = index;
		/// <summary>The scene loads a quarter at a frame.</summary>
		public static AsyncOperation LoadLevelAsync(string name) => loading = new AsyncOperation { level = scenes.FindIndex(s => s.name == name) };
		public static void Quit()
		{
			Debug.Log("game quit");
			hasQuit = true;
		}
		/// <summary>
		/// The URL is only logged in this stub; Unity's Application.OpenURL opens it in the
		/// system's browser or handler.
		/// </summary>
		public static void OpenURL(string url) => Debug.Log("opened " + url);

		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public float due;
			public int frame;
			public string invoked;
		}
		internal static void Run(MonoBehaviour owner, IEnumerator steps, string invoked = null)
		{
			Routine r = new Routine { owner = owner, steps = steps, invoked = invoked };
			routines.Add(r);
			Resume(r);
		}
		internal static void Cancel(MonoBehaviour owner, string invoked) => routines.RemoveAll(r => r.owner == owner && r.invoked == invoked);
		static void Resume(Routine r)
		{
			if (!r.steps.MoveNext())
			{
				routines.Remove(r);
				return;
			}
			r.due = Time.time + (r.steps.Current is WaitForSeconds wait ? wait.seconds : 0);
			r.frame = Time.frameCount;
		}

		/// <summary>Stand-in: one frame, Time.fixedDeltaTime of game time times the time scale.</summary>
		public static void Frame()
		{
			Time.frameCount++;
			float dt = Time.fixedDeltaTime * Time.timeScale;
			Time.time += dt;
			GameObject[] scene = objects.ToArray();
			foreach (MonoBehaviour b in Behaviours(scene))
				if (!b.awoken)
					Wake(b);
			foreach (MonoBehaviour b in Behaviours(scene))
				if (b.enabled && !b.started)
				{
					b.started = true;
					Component.Call(b, "Start");
				}
			foreach (MonoBehaviour b in Behaviours(scene))
				if (b.enabled && b.started)
					Component.Call(b, "Update");
			foreach (Routine r in routines.ToArray())
				if (!r.owner)
					routines.Remove(r);
				else if (r.frame < Time.frameCount && r.due <= Time.time && r.owner.gameObject.activeInHierarchy)
					Resume(r);
			foreach (GameObject g in scene)
				if (g.activeInHierarchy && !g.destroyed)
					Move(g, dt);
			GUI.drawn.Clear();
			foreach (MonoBehaviour b in Behaviours(scene))
				if (b.enabled && b.started)
					Component.Call(b, "OnGUI");
			foreach (GameObject g in objects.ToArray())
				if (g.destroyAt <= Time.time)
					Remove(g);
			Input.down = KeyCode.None;
			if (loading != null && (loading.progress = MathF.Min(1, loading.progress + 0.25f)) == 1)
				requested = loading.level;
			if (requested >= 0)
				Load(requested);
		}
		static IEnumerable<MonoBehaviour> Behaviours(GameObject[] scene)
		{
			foreach (GameObject g in scene)
				if (g.activeInHierarchy && !g.destroyed)
					foreach (Component c in g.components.ToArray())
						if (c is MonoBehaviour b)
							yield return b;
		}
		static void Wake(MonoBehaviour b)
		{
			if (!b.awoken)
			{
				b.awoken = true;
				Component.Call(b, "Awake");
			}
			if (b.enabled)
				Component.Call(b, "OnEnable");
		}
		/// <summary>An object that becomes active wakes its behaviours and those of its active children.</summary>
		internal static void Enable(GameObject g)
		{
			foreach (Component c in g.components.ToArray())
				if (c is MonoBehaviour b)
					Wake(b);
			foreach (Transform child in g.transform.children.ToArray())
				if (child.gameObject.activeSelf)
					Enable(child.gameObject);
		}
		/// <summary>A Rigidbody falls and moves by its velocity and tells its behaviours of each Collider it is within;
		/// a NavMeshAgent drives straight to its destination.</summary>
		static void Move(GameObject g, float dt)
		{
			Rigidbody body = g.rigidbody;
			if (body)
			{
				body.velocity += Physics.gravity * dt;
				g.transform.position += body.velocity * dt;
				foreach (GameObject other in objects.ToArray())
				{
					Collider c = other.GetComponent<Collider>();
					if (c && other != g && other.activeInHierarchy && g.destroyAt > Time.time
						&& Vector3.Distance(g.transform.position, other.transform.position) < c.radius)
						g.SendMessage("OnCollisionEnter", new Collision { gameObject = other, collider = c }, SendMessageOptions.DontRequireReceiver);
				}
			}
			NavMeshAgent agent = g.GetComponent<NavMeshAgent>();
			if (agent && !agent.stopped)
			{
				Vector3 way = agent.destination - g.transform.position;
				g.transform.position += way.normalized * MathF.Min(agent.speed * dt, way.magnitude);
			}
		}
		static void Remove(GameObject g)
		{
			objects.Remove(g);
			g.destroyed = true;
			foreach (Component c in g.components)
				c.destroyed = true;
			foreach (Transform child in g.transform.children)
				Remove(child.gameObject);
		}
		static void Load(int index)
		{
			foreach (GameObject g in objects.ToArray())
				Remove(g);
			routines.Clear();
			loading = null;
			requested = -1;
			loadedLevel = index;
			loadedLevelName = scenes[index].name;
			Debug.Log("scene " + loadedLevelName + " loaded");
			scenes[index].build();
		}
	}

	public class AsyncOperation
	{
		public float progress;
		internal int level;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Time
	{
		public static float time, timeScale = 1, fixedDeltaTime = 0.02f;
		public static int frameCount;
	}

	public enum KeyCode { None, Escape, Space, Return, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z }

	public static class Input
	{
		internal static KeyCode down;
		/// <summary>Stand-in: the key is down in the next frame only.</summary>
		public static void Press(KeyCode key) => down = key;
		public static bool GetKeyDown(KeyCode key) => key != KeyCode.None && down == key;
		public static bool anyKeyDown => down != KeyCode.None;
	}

	public static class Screen
	{
		public static int width = 1280, height = 720;
	}

	public static class PlayerPrefs
	{
		/// <summary>Stand-in: the saved values by key.</summary>
		public static readonly SortedDictionary<string, int> values = new SortedDictionary<string, int>();
		static string file;
		public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out int v) ? v : defaultValue;
		public static bool HasKey(string key) => values.ContainsKey(key);
		public static void SetInt(string key, int value)
		{
			values[key] = value;
			if (file != null)
				File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
		}
		/// <summary>
		/// The saved file keeps its old lines until the next SetInt rewrites it, while Unity's
		/// DeleteAll removes the keys from storage at once.
		/// </summary>
		public static void DeleteAll() => values.Clear();
		/// <summary>Stand-in: keeps the values in this file from now on, starting from what it holds.</summary>
		public static void KeepIn(string path)
		{
			file = path;
			if (File.Exists(path))
				foreach (string[] pair in File.ReadAllLines(path).Select(l => l.Split('=')))
					values[pair[0]] = int.Parse(pair[1]);
		}
	}

	public static class Debug
	{
		/// <summary>Stand-in: every line logged, in order.</summary>
		public static readonly List<string> log = new List<string>();
		public static void Log(object message)
		{
			log.Add("" + message);
			Console.WriteLine(message);
		}
		/// <summary>
		/// The body is empty in this stub, unlike Unity, which draws the line in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		/// <summary>The only thing a ray hits is the ground, the plane y = 0, from above.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit)
		{
			hit = new RaycastHit { point = origin + direction * (-origin.y / direction.y) };
			return direction.y < 0 && origin.y >= 0;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		/// <summary>Mass 1.</summary>
		public void AddForce(Vector3 force) => velocity += force * Time.fixedDeltaTime;
	}

	/// <summary>A sphere of this radius round its object.</summary>
	public class Collider : Component
	{
		public float radius = 1;
	}

	public class Collision
	{
		public GameObject gameObject;
		public Collider collider;
	}

	public class NavMeshAgent : Behaviour
	{
		public Vector3 destination;
		public float speed = 3.5f;
		internal bool stopped;
		public void Stop(bool stopUpdates) => stopped = true;
		public void Resume() => stopped = false;
	}

	public class Camera : Behaviour
	{
		public Rect pixelRect = new Rect(0, 0, Screen.width, Screen.height);
		public static Camera main => Application.objects.Find(g => g.tag == "MainCamera" && g.activeInHierarchy && g.camera)?.camera;
		/// <summary>A 60 degree vertical view: pixels with y up from the bottom, z the depth.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float scale = Screen.height / 2f / MathF.Tan(30 * Mathf.Deg2Rad) / v.z;
			return new Vector3(Screen.width / 2f + v.x * scale, Screen.height / 2f + v.y * scale, v.z);
		}
	}

	public class Renderer : Component
	{
		public bool isVisible
		{
			get
			{
				Vector3 p = Camera.main.WorldToScreenPoint(transform.position);
				// The object's centre is tested against the main camera's view only, while Unity's
				// isVisible is true when any camera, including the Scene view, renders any part of
				// the renderer.
				return p.z > 0 && p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height;
			}
		}
	}

	public static class GUI
	{
		public static GUISkin skin;
		/// <summary>Stand-in: what this frame's OnGUI drew.</summary>
		public static readonly List<(Texture texture, Rect rect)> drawn = new List<(Texture, Rect)>();
		public static void DrawTexture(Rect position, Texture image) => drawn.Add((image, position));
		/// <summary>
		/// The value comes back unchanged, unlike Unity, where the player's dragging of the slider
		/// changes the returned value.
		/// </summary>
		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue) => value;
		public static float VerticalSlider(Rect position, float value, float topValue, float bottomValue) => value;
	}

	public class GUISkin : Object { }
	public class Texture : Object { }
	public class Sprite : Object { }
	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public void Play() => Debug.Log("music " + clip.name + " playing");
		public void Stop() => Debug.Log("music " + clip.name + " stopped");
		/// <summary>
		/// Only the clip's name is logged, and the position goes unused, while Unity creates a
		/// temporary AudioSource at that position and plays the clip there.
		/// </summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Debug.Log("sound " + clip.name);
	}

	public static class AudioListener
	{
		public static float volume = 1;
		public static bool pause;
	}
}
