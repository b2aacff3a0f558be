// Stand-in for the Unity engine, which does not run here: only the members that src/ and the start call.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	public class Object
	{
		// The GameObjects of the loaded scene, and those that a scene load keeps
		internal static List<GameObject> scene = new List<GameObject> ();
		internal static List<Object> kept = new List<Object> ();
		public virtual string name { get; set; }
		public static void DontDestroyOnLoad (Object target)
		{
			kept.Add (target);
		}
		public static void Destroy (GameObject obj)
		{
			// Removes the object at once, unlike Unity, which destroys it only after the current
			// Update loop.
			obj.transform.SetParent (null);
			scene.Remove (obj);
		}
		public static T Instantiate<T> (T original, Transform parent) where T : Component
		{
			GameObject copy = new GameObject (original.name + "(Clone)");
			foreach (Component component in original.gameObject.components) {
				Component clone = (Component) component.MemberwiseClone ();
				clone.gameObject = copy;
				copy.components.Add (clone);
			}
			copy.transform.position = original.transform.position;
			copy.transform.SetParent (parent);
			return copy.GetComponent<T> ();
		}
		public static T[] FindObjectsOfType<T> ()
		{
			// Includes components of inactive objects, unlike Unity, which by default returns only
			// active ones.
			return scene.SelectMany (g => g.components.OfType<T> ()).ToArray ();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
	}

	public class MonoBehaviour : Component
	{
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component> ();
		public Transform transform;
		public bool activeSelf { get; private set; } = true;
		public GameObject (string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			scene.Add (this);
		}
		public T AddComponent<T> () where T : Component, new ()
		{
			T component = new T { gameObject = this };
			components.Add (component);
			// Only Awake is called; Unity also calls OnEnable here and Start before the first
			// Update, which this stub never calls.
			Call (component, "Awake");
			return component;
		}
		public T GetComponent<T> ()
		{
			return components.OfType<T> ().FirstOrDefault ();
		}
		public void SetActive (bool value)
		{
			activeSelf = value;
		}
		// Calls the method, public or not, on each component that has it
		public void SendMessage (string methodName)
		{
			foreach (Component component in components)
				Call (component, methodName);
		}
		static void Call (Component component, string methodName)
		{
			component.GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (component, null);
		}
		public static GameObject Find (string name)
		{
			return scene.Find (g => g.name == name);
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		Transform parent;
		List<Transform> children = new List<Transform> ();
		public int childCount { get { return children.Count; } }
		public Transform GetChild (int index)
		{
			return children [index];
		}
		public void SetParent (Transform newParent)
		{
			parent?.children.Remove (this);
			parent = newParent;
			parent?.children.Add (this);
		}
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
		public static Vector3 operator - (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}
		public static Vector3 operator * (Vector3 a, float d)
		{
			return new Vector3 (a.x * d, a.y * d, a.z * d);
		}
		public Vector3 normalized { get { float length = System.MathF.Sqrt (x * x + y * y + z * z); return length > 0 ? this * (1 / length) : this; } }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color (float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public class Rigidbody2D : Component
	{
		public Vector3 velocity;
	}

	public static class Random
	{
		public static int Range (int min, int max)
		{
			return System.Random.Shared.Next (min, max);
		}
	}

	// Mouse state that the host sets for the frame in which the button is released
	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool buttonReleased;
		public static bool GetMouseButtonUp (int button)
		{
			return button == 0 && buttonReleased;
		}
	}

	public static class Application
	{
		// PERSISTENT_DATA_PATH, else save/ in the current folder
		public static string persistentDataPath
		{
			get { return Directory.CreateDirectory (System.Environment.GetEnvironmentVariable ("PERSISTENT_DATA_PATH") ?? "save").FullName; }
		}
	}

	public static class JsonUtility
	{
		static JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
		public static string ToJson (object obj)
		{
			return JsonSerializer.Serialize (obj, options);
		}
		public static T FromJson<T> (string json)
		{
			return JsonSerializer.Deserialize<T> (json, options);
		}
	}

	// One file a key under persistentDataPath
	public static class PlayerPrefs
	{
		public static int GetInt (string key, int defaultValue)
		{
			string path = Path.Combine (Application.persistentDataPath, key);
			return File.Exists (path) ? int.Parse (File.ReadAllText (path)) : defaultValue;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene (string sceneName)
		{
			// Drops all but kept objects at once and ignores the scene name, unlike Unity, which
			// loads the named scene in the next frame.
			Object.scene.RemoveAll (g => !Object.kept.Contains (g));
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}
}
