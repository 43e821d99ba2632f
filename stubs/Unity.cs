// Stand-in for the Unity engine, written from the scripts' calls: only the members they use, and the
// engine's own part that runs them (frame loop, scene loading, input). No rendering, no collisions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		/// <summary>
		/// Takes the object and its children out at once in this stub, unlike Unity, which carries
		/// out Destroy only after the current Update loop.
		/// </summary>
		public static void Destroy(GameObject gameObject)
		{
			gameObject.gone = true;
			GameObject.all.Remove(gameObject);
			foreach(var child in gameObject.children)
				Destroy(child);
		}
	}

	public class GameObject : Object
	{
		public static List<GameObject> all = new List<GameObject>();
		public string name;
		public bool active = true, gone;
		public List<Component> parts = new List<Component>();
		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			all.Add(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var part = new T { gameObject = this };
			parts.Add(part);
			return part;
		}

		public T GetComponent<T>() where T : Component => parts.OfType<T>().FirstOrDefault();
		public void SetActive(bool value) => active = value;
		public bool live => !gone && active && (transform.parent == null || transform.parent.gameObject.live);
		public List<GameObject> children => all.Where(g => g.transform.parent == transform).ToList();
		public static GameObject Find(string name) => all.FirstOrDefault(g => g.name == name && g.live);

		public void SendMessage(string method)
		{
			// A method that no script has is skipped in silence in this stub, unlike Unity, whose
			// SendMessage logs an error by default when nothing receives it.
			foreach(var script in parts.OfType<MonoBehaviour>())
				script.Call(method);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public Rigidbody2D rigidbody2D => GetComponent<Rigidbody2D>();
		public Collider2D collider2D => GetComponent<Collider2D>();
		public AudioSource audio => GetComponent<AudioSource>();
		public Renderer renderer => GetComponent<Renderer>();
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

		public T GetComponentInChildren<T>() where T : Component
		{
			return GetComponent<T>() ?? gameObject.children.Where(g => g.live).Select(g => g.transform.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
		}

		// What the engine does to this part each frame (physics, sound).
		public virtual void Step()
		{
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public bool awake, started;

		public void Call(string method)
		{
			GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
		}

		public void StartCoroutine(IEnumerator routine)
		{
			if(routine.MoveNext())
				Engine.routines.Add((gameObject, routine));
		}
	}

	public class Transform : Component
	{
		public Vector3 position, localScale = new Vector3(1, 1, 1);
		public Transform parent;
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;

		public void AddForce(Vector2 force)
		{
			// Changes velocity at once, as for a mass of 1, in this stub, unlike Unity, which
			// divides the force by the body's mass.
			velocity = new Vector2(velocity.x + force.x * Time.deltaTime, velocity.y + force.y * Time.deltaTime);
		}

		public override void Step()
		{
			// Moves by velocity alone, with no gravity, unlike Unity, where a Rigidbody2D falls
			// under gravity by default.
			transform.position += new Vector3(velocity.x * Time.deltaTime, velocity.y * Time.deltaTime);
		}
	}

	public class Collider2D : Behaviour
	{
	}

	public class Renderer : Behaviour
	{
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class AudioClip
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float time;
		bool playing;

		public void Play()
		{
			playing = true;
			time = 0;
		}

		public override void Step()
		{
			if(playing && (time += Time.deltaTime) >= clip.length)
				playing = false;
		}
	}

	public class WaitForSeconds
	{
		public float end;

		public WaitForSeconds(float seconds)
		{
			end = Time.time + seconds;
		}
	}

	public struct Vector2
	{
		public float x, y;
		public static Vector2 zero;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		/// <summary>
		/// Compares exactly in this stub, unlike Unity's operator, which counts vectors within a
		/// small distance of each other as equal.
		/// </summary>
		public static bool operator ==(Vector2 a, Vector2 b) => a.x == b.x && a.y == b.y;
		public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z = 0)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			t = Math.Clamp(t, 0, 1);
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}

		public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
	}

	public enum Color { black, red }

	public enum KeyCode { Escape }

	public static class Random
	{
		static System.Random random = new System.Random();
		public static int Range(int min, int max) => random.Next(min, max);
		public static float Range(float min, float max) => min + (max - min) * random.Next(16777217) / 16777216f;
	}

	public static class Time
	{
		/// <summary>
		/// deltaTime is fixed at 1/32 second in this stub, unlike Unity, where it is measured each
		/// frame.
		/// </summary>
		public static float time, deltaTime = 1 / 32f;
	}

	public static class Screen
	{
		public static int width, height;
	}

	public static class Input
	{
		public static KeyCode? down;
		public static bool GetKeyDown(KeyCode key) => down == key;
	}

	public static class Debug
	{
		static string last;

		// Like the console's Collapse, a message the same as the one before it is not printed again.
		public static void Log(object message)
		{
			if(message + "" != last)
				Console.WriteLine(last = message + "");
		}

		public static void LogError(object message) => Log(message);
	}

	// Kept in a plain file in the working directory, so the values outlive the run.
	public static class PlayerPrefs
	{
		public const string file = "PlayerPrefs.txt";

		static Dictionary<string, int> Load()
		{
			return File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
		}

		public static int GetInt(string key, int defaultValue) => Load().TryGetValue(key, out var value) ? value : defaultValue;

		public static void SetInt(string key, int value)
		{
			var values = Load();
			values[key] = value;
			File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class Application
	{
		// The scenes by index, each built in code by the start.
		public static List<(string name, Action build)> scenes = new List<(string, Action)>();
		public static int loadedLevel, next = -1;
		public static bool quit;
		public static void LoadLevel(int index) => next = index;
		public static void LoadLevel(string name) => next = scenes.FindIndex(s => s.name == name);
		public static void Quit() => quit = true;
	}

	// The engine's loop: a pending scene load, then Awake, Start and Update, coroutines, physics and sound.
	public static class Engine
	{
		public static List<(GameObject owner, IEnumerator routine)> routines = new List<(GameObject, IEnumerator)>();

		public static void Frame()
		{
			if(Application.next >= 0)
			{
				foreach(var g in GameObject.all.ToList())
					Object.Destroy(g);
				routines.Clear();
				Application.loadedLevel = Application.next;
				Application.next = -1;
				Application.scenes[Application.loadedLevel].build();
			}
			var scripts = GameObject.all.SelectMany(g => g.parts).OfType<MonoBehaviour>().ToList();
			foreach(var s in scripts.Where(s => !s.awake && s.gameObject.live))
			{
				s.awake = true;
				s.Call("Awake");
			}
			foreach(var s in scripts.Where(s => s.awake && !s.started && s.enabled && s.gameObject.live))
			{
				s.started = true;
				s.Call("Start");
			}
			foreach(var s in scripts)
				if(s.started && s.enabled && s.gameObject.live)
					s.Call("Update");
			foreach(var r in routines.ToList())
				if(r.owner.gone || !(r.routine.Current is WaitForSeconds w && Time.time < w.end) && !r.routine.MoveNext())
					routines.Remove(r);
			foreach(var part in GameObject.all.Where(g => g.live).SelectMany(g => g.parts).ToList())
				part.Step();
			Time.time += Time.deltaTime;
		}
	}
}
