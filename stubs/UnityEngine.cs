// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement): not the
// engine, only the members this game calls, so that its scripts build and run on a console host.
// Nothing is drawn or played. The frame loop that plays the scenes is in Engine.cs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// A label over a field in the editor; it changes nothing.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header) { }
	}

	/// <summary>
	/// The base of every engine object and asset.
	/// </summary>
	public class Object
	{
		public string name;

		/// <summary>
		/// Keeps the target's object, and what hangs under it, when another scene loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
			(target as GameObject ?? ((Component)target).gameObject)._Kept = true;
		}
	}

	/// <summary>
	/// A part of a GameObject.
	/// </summary>
	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform => gameObject.transform;

		public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
	}

	/// <summary>
	/// A component that can be turned off.
	/// </summary>
	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	/// <summary>
	/// A script: the frame loop calls its Awake, Start and Update.
	/// </summary>
	public class MonoBehaviour : Behaviour
	{
		internal bool _Awoken;
		internal bool _Started;
	}

	/// <summary>
	/// An object of the scene: a name, a Transform and components.
	/// </summary>
	public class GameObject : Object
	{
		internal readonly List<Component> _Components = new List<Component>();
		internal bool _Kept;
		private bool _ActiveSelf = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			_Components.Add(transform);
			Engine._Objects.Add(this);
		}

		public Transform transform { get; }

		public bool activeSelf => _ActiveSelf;

		public bool activeInHierarchy => _ActiveSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		/// <summary>
		/// Shows or hides the object; an object that shows for the first time wakes.
		/// </summary>
		public void SetActive(bool value)
		{
			_ActiveSelf = value;
			Engine.Wake(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			_Components.Add(component);
			Engine.Wake(this);
			return component;
		}

		public T GetComponent<T>() where T : class => _Components.OfType<T>().FirstOrDefault();

		/// <summary>
		/// Calls the method of that name, private or not, on every component that has one.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (Component component in _Components.ToList())
			{
				Engine.Call(component, methodName, value);
			}
		}
	}

	/// <summary>
	/// Where an object hangs in the scene, and its scale.
	/// </summary>
	public class Transform : Component
	{
		private readonly List<Transform> _Children = new List<Transform>();

		public Vector3 localScale = new Vector3(1f, 1f, 1f);

		public Transform parent { get; private set; }

		public int childCount => _Children.Count;

		public Transform GetChild(int index) => _Children[index];

		public void SetParent(Transform value)
		{
			parent?._Children.Remove(this);
			parent = value;
			value?._Children.Add(this);
		}

		/// <summary>
		/// Finds a descendant by a path of child names, such as "Target/Care_1"; null when none.
		/// </summary>
		public Transform Find(string path)
		{
			Transform found = this;
			foreach (string name in path.Split('/'))
			{
				found = found?._Children.FirstOrDefault(child => child.gameObject.name == name);
			}
			return found;
		}
	}

	/// <summary>
	/// A point or a scale.
	/// </summary>
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
	}

	/// <summary>
	/// A colour with its alpha.
	/// </summary>
	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color black => new Color(0f, 0f, 0f, 1f);

		public static Color white => new Color(1f, 1f, 1f, 1f);
	}

	/// <summary>
	/// Draws a sprite (here: only keeps its colour).
	/// </summary>
	public class SpriteRenderer : Component
	{
		public Color color = Color.white;
	}

	/// <summary>
	/// A font asset.
	/// </summary>
	public class Font : Object { }

	/// <summary>
	/// A text file of Resources.
	/// </summary>
	public class TextAsset : Object
	{
		public string text;
	}

	/// <summary>
	/// A sound asset.
	/// </summary>
	public class AudioClip : Object { }

	/// <summary>
	/// Plays a clip (here: writes it to the log).
	/// </summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;

		public void Play() => Debug.Log("Playing " + clip?.name);
	}

	/// <summary>
	/// The log, on standard output.
	/// </summary>
	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	/// <summary>
	/// Keys the game asks for.
	/// </summary>
	public enum KeyCode { None, Escape }

	/// <summary>
	/// This frame's input, set by the host and cleared after the frame.
	/// </summary>
	public static class Input
	{
		public static int touchCount;
		public static KeyCode keyUp;

		public static bool GetKeyUp(KeyCode key) => key == keyUp;
	}

	/// <summary>
	/// The length of the current frame.
	/// </summary>
	public static class Time
	{
		public static float deltaTime;
	}

	/// <summary>
	/// Low-level drawing; nothing is drawn.
	/// </summary>
	public static class GL
	{
		public static void Clear(bool clearDepth, bool clearColor, Color backgroundColor) { }
	}

	/// <summary>
	/// Languages of the device.
	/// </summary>
	public enum SystemLanguage { Chinese, ChineseSimplified, ChineseTraditional, English }

	/// <summary>
	/// The device: its language and the folder kept for the game's data, both settable.
	/// </summary>
	public static class Application
	{
		public static SystemLanguage systemLanguage = LanguageOf(CultureInfo.CurrentUICulture.Name);
		public static string persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "game-saves");

		private static SystemLanguage LanguageOf(string culture)
		{
			if (culture == "zh-TW" || culture.StartsWith("zh-Hant"))
			{
				return SystemLanguage.ChineseTraditional;
			}
			return culture.StartsWith("zh") ? SystemLanguage.ChineseSimplified : SystemLanguage.English;
		}
	}

	/// <summary>
	/// Assets from the Resources folder beside the program, by path without extension.
	/// </summary>
	public static class Resources
	{
		private static readonly string[] TEXT_EXTENSIONS = { ".txt", ".csv", ".json", ".xml" };

		public static Object Load(string path) => Load<Object>(path);

		/// <summary>
		/// A text file gives a TextAsset, another file a T named after it, a missing file null.
		/// </summary>
		public static T Load<T>(string path) where T : Object, new()
		{
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			string file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
			if (file == null)
			{
				return null;
			}
			Object asset = TEXT_EXTENSIONS.Contains(Path.GetExtension(file)) ? new TextAsset { text = File.ReadAllText(file) } : new T();
			asset.name = Path.GetFileName(path);
			return asset as T;
		}
	}
}

namespace UnityEngine.UI
{
	/// <summary>
	/// A UI label.
	/// </summary>
	public class Text : Behaviour
	{
		public string text;
		public Color color = Color.white;
		public Font font;
	}

	/// <summary>
	/// Lets a canvas take touches and clicks while enabled.
	/// </summary>
	public class GraphicRaycaster : Behaviour { }
}

namespace UnityEngine.SceneManagement
{
	/// <summary>
	/// Scene loads, carried out by the frame loop at the start of the next frame.
	/// </summary>
	public static class SceneManager
	{
		public static void LoadSceneAsync(string sceneName) => Engine.Load(sceneName);
	}
}
