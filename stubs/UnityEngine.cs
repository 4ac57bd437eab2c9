/*
 * Stand-in for the Unity engine, which cannot run here: only the members that the game's scripts
 * call, plus Engine, through which a host builds a scene and runs its frames as Unity's player would.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public record struct Vector3(float x, float y, float z) {
		public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
	}

	public record struct Quaternion(float x, float y, float z, float w) {
		public static Quaternion identity => new(0, 0, 0, 1);
	}

	public record struct Color(float r, float g, float b, float a) {
		public static Color red => new(1, 0, 0, 1);
		public static Color green => new(0, 1, 0, 1);
	}

	public record struct Rect(float x, float y, float width, float height);

	public class Object {
		public virtual string name { get; set; }

		public static Object Instantiate(Object original) {
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			return Instantiate(original, source.transform.localPosition, source.transform.rotation);
		}

		// Clones the original's whole object into the scene; given a component, returns the clone's.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			GameObject copy = source.Copy(null);
			copy.name = source.name + "(Clone)";
			copy.transform.localPosition = position;
			copy.transform.rotation = rotation;
			copy.Enter();
			return original is Component ? copy.GetComponent(original.GetType().Name) : copy;
		}

		// The object and its children leave the scene at the end of the frame.
		public static void Destroy(Object obj) {
			Engine.dying.Add((GameObject)obj);
		}
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new();
		public Transform transform { get; }

		// A prefab is made with inScene false: Find does not see it and it gets no messages.
		public GameObject(string name, bool inScene = true) {
			this.name = name;
			transform = new Transform { gameObject = this };
			if (inScene) {
				Enter();
			}
		}

		internal void Enter() {
			Engine.scene.Add(this);
			foreach (Transform child in transform.children) {
				child.gameObject.Enter();
			}
		}

		internal GameObject Copy(Transform parent) {
			GameObject copy = new GameObject(name, false);
			copy.transform.SetParent(parent);
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localEulerAngles = transform.localEulerAngles;
			copy.transform.rotation = transform.rotation;
			foreach (Component component in components) {
				component.CopyTo(copy);
			}
			foreach (Transform child in transform.children) {
				child.gameObject.Copy(copy.transform);
			}
			return copy;
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);

		public static GameObject Find(string name) => Engine.scene.FirstOrDefault(o => o.name == name);
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public T GetComponent<T>() => gameObject.GetComponent<T>();

		// Copies every field's value, as the clone of a prefab that has never run.
		internal void CopyTo(GameObject owner) {
			Component copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			owner.components.Add(copy);
		}
	}

	public class Transform : Component {
		internal Transform parent;
		internal readonly List<Transform> children = new();
		public Vector3 localPosition { get; set; }
		public Vector3 localEulerAngles { get; set; }
		public Quaternion rotation { get; set; } = Quaternion.identity;
		public Vector3 position => (parent == null ? new Vector3() : parent.position) + localPosition;

		public void SetParent(Transform newParent) {
			parent?.children.Remove(this);
			parent = newParent;
			newParent?.children.Add(this);
		}

		public Transform FindChild(string name) => children.FirstOrDefault(c => c.name == name);
	}

	public class MonoBehaviour : Component {
		internal bool started;
	}

	public class Canvas : Component {}

	// Only an object that has one gets OnMouseDown.
	public class Collider : Component {}

	public class Camera : Component {
		public static Camera main => Engine.FindObject<Camera>();
	}

	public class Texture : Object {}

	public class GUISkin : Object {}

	public static class Random {
		// max is excluded.
		public static int Range(int min, int max) => System.Random.Shared.Next(min, max);
	}

	public static class Time {
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
	}

	public static class Input {
		internal static Vector3? click;

		public static bool GetMouseButtonDown(int button) => button == 0 && click != null;
	}

	public static class Screen {
		public static int width => 1000;
		public static int height => 1000;
	}

	public static class PlayerPrefs {
		internal static readonly Dictionary<string, int> ints = new();

		public static int GetInt(string key, int defaultValue = 0) => ints.GetValueOrDefault(key, defaultValue);

		public static void SetInt(string key, int value) {
			ints[key] = value;
		}
	}

	public static class Application {
		internal static int? levelToLoad;

		public static void LoadLevel(int index) {
			levelToLoad = index;
		}
	}

	public static class GUI {
		public static GUISkin skin { get; set; }

		// True when the frame's click lies in the rect; the label is kept for the host to show.
		public static bool Button(Rect position, string text) {
			Engine.buttons.Add(text);
			return Input.click is Vector3 p && p.x >= position.x && p.x < position.x + position.width
				&& p.y >= position.y && p.y < position.y + position.height;
		}

		public static bool Button(Rect position, Texture image) => Button(position, image.name);
	}

	// No Android device here: prints the Java object that would be made.
	public class AndroidJavaObject {
		public AndroidJavaObject(string className, params object[] args) {
			Console.WriteLine("java " + className + "(" + string.Join(", ", args) + ")");
		}
	}

	// The player's side: a host starts a run with the builder of its scenes, then runs frames.
	public static class Engine {
		public static readonly List<GameObject> scene = new();
		public static readonly List<string> buttons = new();
		internal static readonly List<GameObject> dying = new();
		static Action<int> build;

		// A new run: PlayerPrefs and timeScale as at launch, then scene 0.
		public static void Run(Action<int> builder) {
			build = builder;
			scene.Clear();
			dying.Clear();
			PlayerPrefs.ints.Clear();
			Time.timeScale = 1;
			Application.levelToLoad = null;
			build(0);
		}

		// One frame; a click has its GUI point (origin top left) and the object under it, if any.
		public static void Frame(float seconds, Vector3? click = null, GameObject hit = null) {
			Time.deltaTime = seconds * Time.timeScale;
			Input.click = click;
			buttons.Clear();
			List<MonoBehaviour> behaviours = scene.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started)) {
				behaviour.started = true;
				Send(behaviour, "Start");
			}
			if (Time.timeScale > 0) {
				behaviours.ForEach(b => Send(b, "FixedUpdate"));
			}
			if (scene.Contains(hit) && hit.GetComponent<Collider>() != null) {
				hit.components.OfType<MonoBehaviour>().ToList().ForEach(b => Send(b, "OnMouseDown"));
			}
			behaviours.ForEach(b => Send(b, "Update"));
			behaviours.ForEach(b => Send(b, "OnGUI"));
			dying.ForEach(Remove);
			dying.Clear();
			if (Application.levelToLoad is int level) {
				scene.Clear();
				Application.levelToLoad = null;
				build(level);
			}
			Input.click = null;
		}

		// The first component of that type in the scene, or null.
		internal static T FindObject<T>() where T : Component => scene.Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);

		static void Send(MonoBehaviour behaviour, string message) {
			behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)
				?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
		}

		static void Remove(GameObject obj) {
			scene.Remove(obj);
			foreach (Transform child in obj.transform.children) {
				Remove(child.gameObject);
			}
		}
	}
}

namespace UnityEngine.UI {

	public class Text : Component {
		public string text { get; set; } = "";
		public Color color { get; set; } = new(0.2f, 0.2f, 0.2f, 1);
	}
}
