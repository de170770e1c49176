// Stand-in for the Unity engine, which no registry serves: only the members that the scripts in src/
// call, behaving as they rely on. Nothing is drawn and no sound is played; Engine.cs runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class Object
	{
		private string objectName;

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		// Copies the object with its children, tags and components, at the given place.
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject copy = ((GameObject)(Object)original).Copy(null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return (T)(Object)copy;
		}

		// The components of that type on the objects active in the scene.
		public static T[] FindObjectsOfType<T>() where T : Component
		{
			List<T> found = new List<T>();
			foreach (GameObject gameObject in Engine.objects)
			{
				if (gameObject.activeInHierarchy && gameObject.GetComponent<T>() != null)
				{
					found.Add(gameObject.GetComponent<T>());
				}
			}
			return found.ToArray();
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";

		public readonly Transform transform;

		internal readonly List<Component> components = new List<Component>();

		// False for a prefab, which lies outside the scene with its children.
		internal bool inScene = true;

		private bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeSelf
		{
			get { return active; }
		}

		internal bool activeInHierarchy
		{
			get { return inScene && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			active = value;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			Add(component);
			return component;
		}

		private void Add(Component component)
		{
			component.gameObject = this;
			components.Add(component);
			if (component is MonoBehaviour)
			{
				((MonoBehaviour)component).started = false;
				Engine.behaviours.Add((MonoBehaviour)component);
			}
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)components.Find(c => c is T);
		}

		// Like the engine, these see only objects active in the hierarchy.
		public static GameObject Find(string name)
		{
			return Engine.objects.Find(o => o.activeInHierarchy && o.name == name);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.objects.FindAll(o => o.activeInHierarchy && o.tag == tag).ToArray();
		}

		internal GameObject Copy(Transform parent)
		{
			GameObject copy = new GameObject(name);
			copy.tag = tag;
			copy.active = active;
			copy.transform.SetParent(parent);
			copy.transform.localPosition = transform.localPosition;
			foreach (Component component in components)
			{
				if (component != transform)
				{
					copy.Add(component.Clone());
				}
			}
			foreach (Transform child in transform.children)
			{
				child.gameObject.Copy(copy.transform);
			}
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public string tag
		{
			get { return gameObject.tag; }
			set { gameObject.tag = value; }
		}

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		internal Component Clone()
		{
			return (Component)MemberwiseClone();
		}
	}

	public class Transform : Component
	{
		internal Vector3 localPosition;

		public Quaternion rotation;

		public Transform parent;

		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public void Translate(Vector3 translation)
		{
			localPosition = localPosition + translation;
		}

		// Keeps the place in the world, as the engine does by default.
		public void SetParent(Transform newParent)
		{
			Vector3 world = position;
			if (parent != null)
			{
				parent.children.Remove(this);
			}
			parent = newParent;
			if (parent != null)
			{
				parent.children.Add(this);
			}
			position = world;
		}

		public Transform Find(string childName)
		{
			return children.Find(c => c.name == childName);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void StartCoroutine(IEnumerator routine)
		{
			Engine.StartCoroutine(routine);
		}
	}

	public struct Vector3
	{
		public float x;

		public float y;

		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}
	}

	public struct Quaternion
	{
	}

	public class Material : Object
	{
	}

	public class Texture2D : Object
	{
	}

	public class Renderer : Component
	{
		public Material material;

		// No material is copied per object here, so both names are the same material.
		public Material sharedMaterial
		{
			get { return material; }
		}
	}

	public class Camera : Behaviour
	{
	}

	public class GUIText : Behaviour
	{
		public string text;
	}

	public class GUITexture : Behaviour
	{
		public Texture2D texture;
	}

	// No sound device here: Play plays nothing.
	public class AudioSource : Behaviour
	{
		public float volume = 1f;

		public void Play()
		{
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Random
	{
		private static System.Random generator = new System.Random();

		// The upper bound is excluded.
		public static int Range(int min, int max)
		{
			return generator.Next(min, max);
		}

		public static void InitState(int seed)
		{
			generator = new System.Random(seed);
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.Error.WriteLine(message);
		}
	}

	public static class Application
	{
		internal static bool quit;

		// The game ends after the current frame.
		public static void Quit()
		{
			quit = true;
		}
	}

	// Kept from one run of the game to the next in a plain file, PlayerPrefs.txt in the working folder
	// unless the setting PLAYERPREFS_FILE names another; an unknown key gives 0.
	public static class PlayerPrefs
	{
		private static readonly Dictionary<string, int> values = new Dictionary<string, int>();

		private static string file
		{
			get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "PlayerPrefs.txt"; }
		}

		public static int GetInt(string key)
		{
			int value;
			values.TryGetValue(key, out value);
			return value;
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value;
		}

		internal static void Load()
		{
			values.Clear();
			if (File.Exists(file))
			{
				foreach (string line in File.ReadAllLines(file))
				{
					int cut = line.LastIndexOf('=');
					values[line.Substring(0, cut)] = int.Parse(line.Substring(cut + 1));
				}
			}
		}

		internal static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, int> pair in values)
			{
				lines.Add(pair.Key + "=" + pair.Value);
			}
			File.WriteAllLines(file, lines);
		}
	}
}
