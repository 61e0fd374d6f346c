// Stand-in for the game engine (UnityEngine): the members that src/ calls, and Engine, through which the host runs frames.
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
		public string name;
		internal float destroyTime = float.PositiveInfinity;
		internal bool destroyed;

		public static void Destroy (Object obj, float t){
			obj.destroyTime = Time.time + t;
		}

		// A destroyed object compares equal to null, as in the engine.
		public static bool operator == (Object a, Object b) => !Alive(a) && !Alive(b) || ReferenceEquals(a, b);
		public static bool operator != (Object a, Object b) => !(a == b);
		public override bool Equals (object other) => ReferenceEquals(this, other);
		public override int GetHashCode () => base.GetHashCode();
		static bool Alive (Object obj) => !ReferenceEquals(obj, null) && !obj.destroyed;
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public AudioSource audio => gameObject.GetComponent<AudioSource>();
		public Animation animation => gameObject.GetComponent<Animation>();
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		public readonly List<Component> components = new List<Component>();

		public GameObject (string name){
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public T AddComponent<T> () where T : Component, new(){
			T component = new T { gameObject = this };
			// The engine's serializer gives each public GUIStyle field a style of its own.
			foreach (FieldInfo field in typeof(T).GetFields().Where(field => field.FieldType == typeof(GUIStyle) && field.GetValue(component) == null))
			{
				field.SetValue(component, new GUIStyle());
			}
			components.Add(component);
			return component;
		}

		public T GetComponent<T> () where T : Component => components.OfType<T>().FirstOrDefault();

		public void SendMessage (string methodName, object value = null){
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
			{
				behaviour.Call(methodName, value);
			}
		}

		public static GameObject Find (string name) => Engine.objects.FirstOrDefault(obj => obj.name == name);
		/// <summary>
		/// A tag that no object has gives null in this stub, unlike Unity, which throws for a tag
		/// that is not defined.
		/// </summary>
		public static GameObject FindWithTag (string tag) => Engine.objects.FirstOrDefault(obj => obj.tag == tag);
	}

	public class Transform : Component
	{
		public Vector3 position;
		Vector3 forward = Vector3.forward;

		public void LookAt (Transform target){
			Vector3 direction = target.position - position;
			if (direction.magnitude > 0)
			{
				forward = direction * (1 / direction.magnitude);
			}
		}

		// Moves along the object's own axes: right stays level, up is square to right and forward.
		public void Translate (Vector3 translation){
			Vector3 right = new Vector3(forward.z, 0, -forward.x);
			right = right * (1 / right.magnitude);
			Vector3 up = new Vector3(forward.y * right.z - forward.z * right.y, forward.z * right.x - forward.x * right.z, forward.x * right.y - forward.y * right.x);
			position = position + right * translation.x + up * translation.y + forward * translation.z;
		}
	}

	public class MonoBehaviour : Component
	{
		class Invocation
		{
			public string method;
			public float time;
			public float repeatRate;
		}

		internal bool started;
		readonly List<Invocation> invocations = new List<Invocation>();
		readonly List<IEnumerator> coroutines = new List<IEnumerator>();

		public void Invoke (string methodName, float time) => InvokeRepeating(methodName, time, 0);
		public void InvokeRepeating (string methodName, float time, float repeatRate) => invocations.Add(new Invocation { method = methodName, time = Time.time + time, repeatRate = repeatRate });
		public void CancelInvoke (string methodName) => invocations.RemoveAll(invocation => invocation.method == methodName);
		public static void print (object message) => Console.WriteLine(message);

		public void StartCoroutine (IEnumerator routine){
			if (routine.MoveNext())
			{
				coroutines.Add(routine);
			}
		}

		/// <summary>
		/// Only public methods are found here, and a missing method is skipped silently; Unity also
		/// calls private methods, and its SendMessage reports an error when nothing receives the
		/// message.
		/// </summary>
		internal void Call (string methodName, object value = null) => GetType().GetMethod(methodName)?.Invoke(this, value == null ? null : new[] { value });

		internal void RunInvocations (){
			foreach (Invocation invocation in invocations.Where(invocation => invocation.time <= Time.time).ToList())
			{
				// An earlier call of this pass may have cancelled it.
				if (!invocations.Contains(invocation))
				{
					continue;
				}
				if (invocation.repeatRate > 0)
				{
					invocation.time += invocation.repeatRate;
				}
				else
				{
					invocations.Remove(invocation);
				}
				Call(invocation.method);
			}
		}

		/// <summary>
		/// Whatever a coroutine yields, it resumes on the next frame, so a WaitForSeconds waits one
		/// frame in this stub, unlike Unity, which waits out the seconds.
		/// </summary>
		internal void StepCoroutines () => coroutines.RemoveAll(routine => !routine.MoveNext());
	}

	public class AudioSource : Component
	{
		/// <summary>
		/// A plain settable field here, whereas isPlaying is read-only in Unity.
		/// </summary>
		public bool isPlaying;

		public void Play (){
			isPlaying = true;
			Console.WriteLine("audio play: " + gameObject.name);
		}

		public void Stop (){
			isPlaying = false;
			Console.WriteLine("audio stop: " + gameObject.name);
		}
	}

	public enum PlayMode { StopAll }

	public class Animation : Component
	{
		public string clip;

		/// <summary>
		/// The mode is ignored and any name is accepted; Unity's Animation.Play returns false for a
		/// clip the component does not have.
		/// </summary>
		public void Play (string animation, PlayMode mode){
			clip = animation;
		}
	}

	public class Collision
	{
		public GameObject other;
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z){
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 forward => new Vector3(0, 0, 1);
		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static float Distance (Vector3 a, Vector3 b) => (a - b).magnitude;

		public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta){
			Vector3 rest = target - current;
			float distance = rest.magnitude;
			return distance <= maxDistanceDelta ? target : current + rest * (maxDistanceDelta / distance);
		}

		public override string ToString () => FormattableString.Invariant($"({x:0.##}, {y:0.##}, {z:0.##})");
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height){
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public bool Contains (Vector3 point) => point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		public override string ToString () => FormattableString.Invariant($"({x:0.##}, {y:0.##}, {width:0.##}, {height:0.##})");
	}

	public static class Random
	{
		static readonly System.Random generator = new System.Random();

		public static float Range (float min, float max) => min + (float)generator.NextDouble() * (max - min);
	}

	public static class Time
	{
		/// <summary>
		/// Time advances only by a fixed step per Engine.Frame, unlike Unity, which measures the
		/// time each frame takes.
		/// </summary>
		public static float time;
		// A power of two keeps every frame's time exact.
		public static float deltaTime = 1 / 64f;
	}

	public static class Screen
	{
		public static int width;
		public static int height;
	}

	public enum KeyCode { None, Escape }

	public static class Input
	{
		internal static KeyCode keyDown;

		public static bool GetKeyDown (KeyCode key) => key == keyDown;
	}

	public class Texture : Object { }

	public class Texture2D : Texture { }

	public class GUIStyleState
	{
		public Texture2D background;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyleState hover = new GUIStyleState();
		public GUIStyleState active = new GUIStyleState();
	}

	public static class GUI
	{
		internal static Vector3? tap;
		internal static bool repaint;

		public static void DrawTexture (Rect position, Texture image){
			if (repaint)
			{
				Engine.drawn.Add("texture " + image?.name + " " + position);
			}
		}

		// Only the event pass answers, and only the first button under the tap: it uses the tap up.
		public static bool Button (Rect position, string text, GUIStyle style){
			if (repaint)
			{
				Engine.drawn.Add("button " + style.normal.background?.name + " " + position);
			}
			if (tap == null || !position.Contains(tap.Value))
			{
				return false;
			}
			tap = null;
			return true;
		}
	}

	public static class Resources
	{
		/// <summary>
		/// Only a .png of that name in a Resources folder beside the program counts, and it comes
		/// back as a bare named Texture2D; Unity loads assets of any type from its Resources
		/// folders.
		/// </summary>
		public static Object Load (string path) => File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png")) ? new Texture2D { name = path } : null;
	}

	public static class PlayerPrefs
	{
		public static string path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
		internal static Dictionary<string, int> values;

		static Dictionary<string, int> Values (){
			if (values == null)
			{
				values = new Dictionary<string, int>();
				foreach (string line in File.Exists(path) ? File.ReadAllLines(path) : new string[0])
				{
					string[] pair = line.Split('=');
					values[pair[0]] = int.Parse(pair[1]);
				}
			}
			return values;
		}

		public static void SetInt (string key, int value) => Values()[key] = value;
		public static int GetInt (string key) => Values().TryGetValue(key, out int value) ? value : 0;
		public static void Save () => File.WriteAllLines(path, Values().Select(pair => pair.Key + "=" + pair.Value));
	}

	public static class Application
	{
		public static int loadedLevel;

		public static void OpenURL (string url) => Console.WriteLine("open URL: " + url);
		public static void LoadLevel (int index) => Engine.levelToLoad = index;

		public static void Quit (){
			Console.WriteLine("quit");
			Engine.quit = true;
		}
	}

	public enum AndroidActivityIndicatorStyle { Large }

	public static class Handheld
	{
		static AndroidActivityIndicatorStyle style;

		public static void SetActivityIndicatorStyle (AndroidActivityIndicatorStyle value) => style = value;
		public static void StartActivityIndicator () => Console.WriteLine("activity indicator: " + style);
	}

	public class WaitForSeconds
	{
		public WaitForSeconds (float seconds){ }
	}

	/// <summary>
	/// The host's side of the engine: the scene's objects, one frame at a time, and what the last
	/// repaint drew.
	/// </summary>
	public static class Engine
	{
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static readonly List<string> drawn = new List<string>();
		public static Action<int> buildScene;
		public static bool quit;
		internal static int levelToLoad = -1;

		public static void Reset (){
			objects.Clear();
			drawn.Clear();
			quit = false;
			levelToLoad = -1;
			Application.loadedLevel = 0;
			Time.time = 0;
			PlayerPrefs.values = null;
		}

		static List<MonoBehaviour> Behaviours () => objects.SelectMany(obj => obj.components).OfType<MonoBehaviour>().ToList();

		public static void Frame (Vector3? tap = null, KeyCode key = KeyCode.None, Action messages = null){
			Time.time += Time.deltaTime;
			Input.keyDown = key;
			foreach (MonoBehaviour behaviour in Behaviours().Where(behaviour => !behaviour.started))
			{
				behaviour.started = true;
				behaviour.Call("Start");
			}
			// Collisions and messages from other scripts come after Start and before Update.
			messages?.Invoke();
			Behaviours().ForEach(behaviour => behaviour.Call("Update"));
			Behaviours().ForEach(behaviour => behaviour.RunInvocations());
			Behaviours().ForEach(behaviour => behaviour.StepCoroutines());
			// OnGUI runs once for the tap, then once to repaint.
			if (tap != null)
			{
				GUI.tap = tap;
				Behaviours().ForEach(behaviour => behaviour.Call("OnGUI"));
				GUI.tap = null;
			}
			drawn.Clear();
			GUI.repaint = true;
			Behaviours().ForEach(behaviour => behaviour.Call("OnGUI"));
			GUI.repaint = false;
			foreach (GameObject obj in objects.Where(obj => obj.destroyTime <= Time.time).ToList())
			{
				obj.destroyed = true;
				objects.Remove(obj);
			}
			if (levelToLoad >= 0)
			{
				Application.loadedLevel = levelToLoad;
				levelToLoad = -1;
				objects.Clear();
				drawn.Clear();
				buildScene(Application.loadedLevel);
			}
		}
	}
}
