// Stand-in for Unity's player loop, for the host that plays the game: scenes are registered by
// name with the code that builds their objects (no scene files are read), then each frame loads a
// requested scene and calls Awake, Start and Update on the scripts as Unity does.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// The frame loop: scene loads, Awake, Start and Update.
	/// </summary>
	public static class Engine
	{
		internal static readonly List<GameObject> _Objects = new List<GameObject>();
		private static readonly Dictionary<string, System.Action> _Builders = new Dictionary<string, System.Action>();
		private static string _PendingScene;
		private static bool _IsBuilding;

		/// <summary>
		/// The scene loaded last.
		/// </summary>
		public static string Scene { get; private set; }

		/// <summary>
		/// The objects of the scene, and those kept from the scenes before.
		/// </summary>
		public static IReadOnlyList<GameObject> Objects => _Objects;

		/// <summary>
		/// Gives a scene the code that builds its objects; a scene with none loads empty.
		/// </summary>
		public static void Register(string scene, System.Action build)
		{
			_Builders[scene] = build;
		}

		/// <summary>
		/// Asks for a scene; it loads at the start of the next frame.
		/// </summary>
		public static void Load(string scene)
		{
			_PendingScene = scene;
		}

		/// <summary>
		/// Plays one frame: a requested scene loads, new scripts start, every running script updates,
		/// and the frame's input is cleared.
		/// </summary>
		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			if (_PendingScene != null)
			{
				LoadPendingScene();
			}
			List<MonoBehaviour> scripts = _Objects.SelectMany(o => o._Components.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour script in scripts.Where(s => !s._Started && IsRunning(s)))
			{
				script._Started = true;
				Call(script, "Start");
			}
			foreach (MonoBehaviour script in scripts.Where(s => s._Started && IsRunning(s)))
			{
				Call(script, "Update");
			}
			Input.touchCount = 0;
			Input.keyUp = KeyCode.None;
		}

		/// <summary>
		/// Wakes the scripts of an active object and its active children that have not woken yet.
		/// </summary>
		internal static void Wake(GameObject gameObject)
		{
			if (_IsBuilding || !gameObject.activeInHierarchy)
			{
				return;
			}
			foreach (MonoBehaviour script in gameObject._Components.OfType<MonoBehaviour>().Where(s => !s._Awoken).ToList())
			{
				script._Awoken = true;
				Call(script, "Awake");
			}
			for (int i = 0; i < gameObject.transform.childCount; i++)
			{
				Wake(gameObject.transform.GetChild(i).gameObject);
			}
		}

		/// <summary>
		/// Calls a method by name, private or not, with the value when it takes one.
		/// </summary>
		internal static void Call(object target, string methodName, object value = null)
		{
			MethodInfo method = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			method?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { value }, null);
		}

		private static bool IsRunning(MonoBehaviour script) => script.enabled && script.gameObject.activeInHierarchy;

		private static bool IsKept(GameObject gameObject) => gameObject._Kept || (gameObject.transform.parent != null && IsKept(gameObject.transform.parent.gameObject));

		private static void LoadPendingScene()
		{
			Scene = _PendingScene;
			_PendingScene = null;
			_Objects.RemoveAll(o => !IsKept(o));
			_IsBuilding = true;
			if (_Builders.TryGetValue(Scene, out System.Action build))
			{
				build();
			}
			_IsBuilding = false;
			Debug.Log("Scene loaded: " + Scene);
			foreach (GameObject gameObject in _Objects.ToList())
			{
				Wake(gameObject);
			}
		}
	}
}
