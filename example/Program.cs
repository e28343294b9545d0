// The example host: it does Unity's part for the game's three scenes. Each scene's objects are
// built in code, with the names the scripts look up, as the scene file would hold them; then it
// plays frames and reads commands from standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TitleScene = com.selredor.salvation.scene.titlescene;
using FilmScene = com.selredor.salvation.scene.titlemoviescene;
using LevelSelectScene = com.selredor.salvation.scene.levelselectscene;

/// <summary>
/// Plays the scenes: `touch`, `escape`, `click NAME`, `load SCENE`, `wait SECONDS` and `show`, one a
/// line, each followed by 2 s of frames.
/// </summary>
public static class Program
{
	private const float FRAME_TIME = 1f / 30f;

	/// <summary>
	/// The buttons of the scene by name, each with its handler.
	/// </summary>
	private static readonly Dictionary<string, (GameObject Button, System.Action OnClick)> _Buttons = new Dictionary<string, (GameObject, System.Action)>();

	public static void Main(string[] args)
	{
		RegisterScenes();
		SceneManager.LoadSceneAsync(args.Length > 0 ? args[0] : "Title");
		Play(2f);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			Run(line);
		}
	}

	/// <summary>
	/// Gives the engine the builder of each scene of this code.
	/// </summary>
	public static void RegisterScenes()
	{
		Engine.Register("Title", BuildTitle);
		Engine.Register("Title Movie", BuildTitleMovie);
		Engine.Register("Level Select", BuildLevelSelect);
	}

	/// <summary>
	/// Carries out one command, then plays 2 s of frames.
	/// </summary>
	public static void Run(string line)
	{
		string[] words = line.Trim().Split(' ', 2);
		string argument = words.Length > 1 ? words[1] : "";
		switch (words[0])
		{
			case "touch":
				Input.touchCount = 1;
				break;
			case "escape":
				Input.keyUp = KeyCode.Escape;
				break;
			case "click":
				Click(argument);
				break;
			case "load":
				SceneManager.LoadSceneAsync(argument);
				break;
			case "wait":
				Play(float.Parse(argument, CultureInfo.InvariantCulture));
				break;
			case "show":
				Show();
				break;
			default:
				Console.WriteLine("Commands: touch, escape, click NAME, load SCENE, wait SECONDS, show");
				break;
		}
		Play(2f);
	}

	/// <summary>
	/// Plays frames of 1/30 s for that long.
	/// </summary>
	public static void Play(float seconds)
	{
		for (int i = 0; i < Math.Round(seconds / FRAME_TIME); i++)
		{
			Engine.Frame(FRAME_TIME);
		}
	}

	/// <summary>
	/// Calls a button's handler when the button shows and no canvas above it blocks clicks.
	/// </summary>
	private static void Click(string name)
	{
		if (!_Buttons.TryGetValue(name, out var button) || !button.Button.activeInHierarchy)
		{
			Console.WriteLine("No button " + name + " shows");
			return;
		}
		for (Transform above = button.Button.transform; above != null; above = above.parent)
		{
			if (above.GetComponent<GraphicRaycaster>()?.enabled == false)
			{
				Console.WriteLine("The canvas takes no clicks");
				return;
			}
		}
		button.OnClick();
	}

	/// <summary>
	/// Prints the scene: each object under its parent, hidden ones marked, with its text and alpha.
	/// </summary>
	private static void Show()
	{
		Console.WriteLine("Scene " + Engine.Scene + ":");
		foreach (GameObject gameObject in Engine.Objects)
		{
			if (gameObject.transform.parent == null)
			{
				Show(gameObject.transform, 1);
			}
		}
	}

	private static void Show(Transform transform, int depth)
	{
		Text text = transform.GetComponent<Text>();
		SpriteRenderer sprite = transform.GetComponent<SpriteRenderer>();
		Console.WriteLine(new string(' ', depth * 2) + transform.gameObject.name
			+ (transform.gameObject.activeSelf ? "" : " (hidden)")
			+ (text != null ? " \"" + text.text?.Replace("\r\n", "\\n") + "\" alpha " + text.color.a.ToString("0.00") : "")
			+ (sprite != null ? " alpha " + sprite.color.a.ToString("0.00") : ""));
		for (int i = 0; i < transform.childCount; i++)
		{
			Show(transform.GetChild(i), depth + 1);
		}
	}

	/// <summary>
	/// Makes an object under a parent (none for a root).
	/// </summary>
	private static GameObject Child(GameObject parent, string name, bool active = true)
	{
		GameObject child = new GameObject(name);
		child.transform.SetParent(parent?.transform);
		child.SetActive(active);
		return child;
	}

	private static void BuildTitle()
	{
		_Buttons.Clear();
		GameObject goOnText = Child(null, "GoOnText", false);
		goOnText.AddComponent<Text>().text = "Touch to go on";
		TitleScene.ui.PressGoOn pressGoOn = goOnText.AddComponent<TitleScene.ui.PressGoOn>();
		Child(null, "Manager").AddComponent<TitleScene.Manager>().GoOnText = goOnText.transform;
		_Buttons["GoOnText"] = (goOnText, pressGoOn.OnClick);
	}

	private static void BuildTitleMovie()
	{
		_Buttons.Clear();
		GameObject rain = Actor("Rain", 1f, 0f);
		rain.AddComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
		GameObject caption = Actor("Caption", 1f, 0.5f);
		Text text = caption.AddComponent<Text>();
		text.text = "It has not rained for a year.";
		text.color = new Color(1f, 1f, 1f, 0f);

		GameObject director = Child(null, "Director");
		director.AddComponent<FilmScene.Director>().Actions = new List<Transform>
		{
			Step(director, "Show", FilmScene.ActorAction.ACTION.Show, 1f, rain, caption),
			Step(director, "Hide", FilmScene.ActorAction.ACTION.Hide, 0.5f, caption),
		};
		Child(null, "Manager").AddComponent<FilmScene.Manager>().Director = director.transform;
	}

	private static GameObject Actor(string name, float showTime, float delay)
	{
		GameObject actor = Child(null, name, false);
		FilmScene.Action action = actor.AddComponent<FilmScene.Action>();
		action.ShowTime = showTime;
		action.Delay = delay;
		return actor;
	}

	private static Transform Step(GameObject director, string name, FilmScene.ActorAction.ACTION kind, float changeActionTime, params GameObject[] actors)
	{
		FilmScene.ActorAction step = Child(director, name).AddComponent<FilmScene.ActorAction>();
		step.Action = kind;
		step.ChangeActionTime = changeActionTime;
		step.Actors = new List<Transform>();
		foreach (GameObject actor in actors)
		{
			step.Actors.Add(actor.transform);
		}
		return step.transform;
	}

	private static void BuildLevelSelect()
	{
		_Buttons.Clear();
		GameObject canvas = Child(null, "Canvas");
		canvas.AddComponent<GraphicRaycaster>();
		LevelSelectScene.Manager manager = Child(null, "Manager").AddComponent<LevelSelectScene.Manager>();
		manager.UICanvas = canvas.transform;
		manager.Title = Child(canvas, "Title").AddComponent<Text>();
		manager.LevelButtons = new List<Transform>();
		for (int i = 1; i <= 4; i++)
		{
			GameObject level = Child(canvas, "Level_" + i, false);
			LevelSelectScene.LevelBtn levelBtn = level.AddComponent<LevelSelectScene.LevelBtn>();
			_Buttons[level.name + "/Btn"] = (Child(level, "Btn", false), levelBtn.OnClick);
			Child(level, "Logo_Lock", false);
			_Buttons[level.name + "/UnlockBtn"] = (Child(level, "UnlockBtn", false), levelBtn.OnUnlockClick);
			manager.LevelButtons.Add(level.transform);
		}
		_Buttons["TargetBtn"] = (Child(canvas, "TargetBtn"), manager.ShowTarget);

		GameObject chapterTarget = Child(canvas, "ChapterTarget", false);
		for (int chapter = 1; chapter <= 2; chapter++)
		{
			GameObject target = Child(Child(chapterTarget, "Chapter_" + chapter, false), "Target");
			for (int care = 1; care <= 3; care++)
			{
				Child(target, "Care_" + care, false);
			}
		}
		manager.ChapterTarget = chapterTarget.transform;
	}
}
