// Stand-in for the Unity engine (Unity 4 API): only the members and the lifecycle that the scripts, the start and the tests use.
// Engine is no Unity API: the start and the tests load the scene and run frames through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static bool loaded;
		public static bool quit;

		public static void Reset()
		{
			GameObject.all.Clear();
			loaded = quit = false;
		}

		public static void Load()
		{
			loaded = true;
			foreach(GameObject g in GameObject.all.ToList())
				if(!g.parent)
					g.Spread();
		}

		public static void Press(KeyCode key) { Input.down.Add(key); }

		public static void Frame()
		{
			Time.time += Time.deltaTime;
			foreach(Behaviour b in Live())
			{
				if(!b.started)
				{
					b.started = true;
					b.Call("Start");
				}
				b.Call("Update");
			}
			foreach(Behaviour b in Live())
			{
				(b as MonoBehaviour)?.Step();
				(b as Animation)?.Advance();
			}
			Input.down.Clear();
		}

		static List<Behaviour> Live()
		{
			return GameObject.all.SelectMany(g => g.components).OfType<Behaviour>().Where(b => b.live).ToList();
		}
	}

	public class Object
	{
		public virtual string name { get; set; }

		/// <summary>
		/// Only a null reference is false here; Unity's check is also false for destroyed objects.
		/// </summary>
		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null); }
	}

	public class GameObject : Object
	{
		internal static List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		bool self = true;
		public GameObject parent;
		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			all.Add(this);
		}

		public bool active { get { return self && (!parent || parent.active); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		public static GameObject Find(string name) { return all.FirstOrDefault(g => g.name == name && g.active); }

		public void SetActive(bool value)
		{
			self = value;
			Spread();
		}

		internal void Spread()
		{
			foreach(Behaviour b in components.OfType<Behaviour>().ToList())
				b.Refresh();
			foreach(GameObject g in all.ToList())
				if(g.parent == this)
					g.Spread();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public void SendMessage(string method, object value = null)
		{
			foreach(MonoBehaviour m in components.OfType<MonoBehaviour>().ToList())
				m.Call(method, value);
		}
	}

	public class Transform
	{
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);

		/// <summary>
		/// position is just localPosition, ignoring parents, where Unity's is in world space.
		/// </summary>
		public Vector3 position { get { return localPosition; } set { localPosition = value; } }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		bool on = true;
		bool awoke;
		internal bool live;
		internal bool started;

		public bool enabled
		{
			get { return on; }
			set
			{
				on = value;
				Refresh();
			}
		}

		// Awake once, then OnEnable each time it goes live in a loaded scene.
		internal void Refresh()
		{
			bool up = Engine.loaded && gameObject.active;
			if(up && !awoke)
			{
				awoke = true;
				Call("Awake");
			}
			bool was = live;
			live = up && on;
			// No OnDisable is called when it stops being live, unlike Unity.
			if(live && !was)
				Call("OnEnable");
		}

		internal void Call(string method, object value = null)
		{
			MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if(m == null)
				return;
			ParameterInfo[] p = m.GetParameters();
			// The value is converted to the parameter type, using the current culture for strings,
			// where Unity does no conversion; a missing method is skipped where Unity logs an
			// error by default.
			m.Invoke(this, p.Length == 0 ? null : new[] { Convert.ChangeType(value, p[0].ParameterType) });
		}
	}

	public class MonoBehaviour : Behaviour
	{
		List<IEnumerator> routines = new List<IEnumerator>();

		public void StartCoroutine(IEnumerator routine)
		{
			if(routine.MoveNext())
				routines.Add(routine);
		}

		public void StopAllCoroutines() { routines.Clear(); }

		// One step a frame: the routines that the scripts start yield null alone.
		internal void Step()
		{
			foreach(IEnumerator r in routines.ToList())
				if(!r.MoveNext())
					routines.Remove(r);
		}
	}

	public class WaitForSeconds
	{
		/// <summary>
		/// The seconds are ignored: a routine yielding this resumes next frame, unlike Unity, which
		/// waits that long.
		/// </summary>
		public WaitForSeconds(float seconds) { }
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime = 1f / 60;
	}

	public enum KeyCode
	{
		Escape,
	}

	public static class Input
	{
		internal static HashSet<KeyCode> down = new HashSet<KeyCode>();

		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
	}

	public static class Application
	{
		public static void Quit() { Engine.quit = true; }
	}

	public static class Screen
	{
		public static int width;
		public static int height;
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue = 0) { return ints.GetValueOrDefault(key, defaultValue); }

		public static void SetInt(string key, int value) { ints[key] = value; }

		public static void DeleteAll() { ints.Clear(); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public static Vector3 zero;

		public Vector3(float x, float y, float z = 0)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }

		public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }

		public static float Distance(Vector3 a, Vector3 b)
		{
			Vector3 d = a + b * -1;
			return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
		}

		// A critically damped spring, solved exactly over deltaTime.
		public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 velocity, float smoothTime, float maxSpeed, float deltaTime)
		{
			// maxSpeed is ignored, where Unity caps the change at maxSpeed times smoothTime.
			float omega = 2 / smoothTime;
			float e = (float)Math.Exp(-omega * deltaTime);
			Vector3 change = current + target * -1;
			Vector3 push = (velocity + change * omega) * deltaTime;
			velocity = (velocity + push * -omega) * e;
			return target + (change + push) * e;
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public static Color red = new Color { r = 1, a = 1 };
	}

	public class Sprite : Object { }
	public class AudioClip : Object { }

	public class SpriteRenderer : Component
	{
		public Color color = new Color { r = 1, g = 1, b = 1, a = 1 };
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool isPlaying { get; private set; }

		/// <summary>
		/// Only a flag: isPlaying stays true until Stop, where Unity's turns false when a
		/// non-looping clip finishes.
		/// </summary>
		public void Play() { isPlaying = true; }

		public void Stop() { isPlaying = false; }
	}

	public class AnimationState
	{
		public float speed = 1;
		public float time;
	}

	// Plays its clips by itself when enabled; Stop rewinds them, as Unity's does.
	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public bool isPlaying { get; private set; }

		public AnimationState this[string clip]
		{
			get
			{
				states.TryAdd(clip, new AnimationState());
				return states[clip];
			}
		}

		void OnEnable() { Play(); }

		public void Play() { isPlaying = true; }

		public void Stop()
		{
			isPlaying = false;
			foreach(AnimationState s in states.Values)
				s.time = 0;
		}

		internal void Advance()
		{
			if(isPlaying)
				foreach(AnimationState s in states.Values)
					s.time += s.speed * Time.deltaTime;
		}
	}

	public class Animator : Behaviour { }
}
