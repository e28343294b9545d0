/*
 * Drives the game's scenes end to end by sending text commands to Program.Run and advancing time
 * with Program.Play, then checks scene objects, Engine.Scene and the reloaded save file. Every
 * test calls Begin first: it starts from an empty save folder, writes a two-chapter save,
 * registers the scenes and loads Title, so commands only follow it. Find locates objects among
 * Engine.Objects by a root name plus an optional child path.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;
using Xunit;
using com.selredor.utils;
using com.selredor.salvation.common;

namespace Tests
{
	/// <summary>
	/// The scene jobs, played through the example's scenes and commands as a user would.
	/// </summary>
	public class SceneTests
	{
		/// <summary>
		/// Starts the game at the title, with chapter 1's levels in "sub" and "getTarget" in the save.
		/// </summary>
		private static void Begin(int failCount = 0, string sub = "\"L_1\"", string getTarget = "")
		{
			// An empty save folder keeps files from earlier tests out, so the Save below writes
			// the only save there.
			UtilTests.NewPlayer();
			Application.systemLanguage = SystemLanguage.English;
			// The sub and getTarget arguments are spliced raw into JSON arrays, so callers pass
			// quoted, comma-separated items; for example "\"L_1\", \"L_2\"" becomes ["L_1",
			// "L_2"], and the default empty getTarget gives []. Chapter 2 always has only L_1.
			SaveFileUtil.Instance().Save(JsonMapper.ToObject("{\"failCount\": " + failCount + ", \"unlock\": ["
				+ "{\"name\": 1, \"sub\": [" + sub + "], \"getTarget\": [" + getTarget + "], \"isShowFilm\": false},"
				+ "{\"name\": 2, \"sub\": [\"L_1\"], \"getTarget\": [], \"isShowFilm\": false}]}"));
			// Scenes are registered before Run so that "load Title" can find its scene.
			Program.RegisterScenes();
			Program.Run("load Title");
		}

		/// <summary>
		/// An object of the scene by its path, such as "Canvas/Level_1/Btn".
		/// </summary>
		private static GameObject Find(string path)
		{
			// A split limit of 2 keeps the rest of the path whole: "Canvas/Level_1/Btn" gives
			// "Canvas" and "Level_1/Btn", which transform.Find resolves as a child path.
			string[] names = path.Split('/', 2);
			foreach (GameObject gameObject in Engine.Objects)
			{
				// Only root objects are matched, so a nested object with the same name is never
				// the starting point.
				if (gameObject.name == names[0] && gameObject.transform.parent == null)
				{
					return names.Length == 1 ? gameObject : gameObject.transform.Find(names[1]).gameObject;
				}
			}
			// Null comes back only when no root object has the first name.
			return null;
		}

		[Fact]
		public void TitleShowsThePromptThenATouchOrAClickGoesOn()
		{
			Begin();
			Assert.True(Find("GoOnText").activeSelf);
			Program.Run("touch");
			Assert.Equal("Chapter Select", Engine.Scene);

			// Reloading Title lets the click path be checked apart from the touch path.
			Program.Run("load Title");
			Program.Run("click GoOnText");
			Assert.Equal("Chapter Select", Engine.Scene);
		}

		[Fact]
		public void FilmPlaysItsStepsThenMarksTheChapterAndOpensLevelSelect()
		{
			Begin();
			Program.Run("load Title Movie");
			Assert.Equal(1f, Find("Rain").GetComponent<SpriteRenderer>().color.a);
			Assert.Equal(1f, Find("Caption").GetComponent<Text>().color.a);
			// After 2.1 seconds the caption is expected to have faded to alpha 0, and the extra
			// second ends the film at 3.1 seconds in all.
			Program.Play(2.1f);
			Assert.Equal(0f, Find("Caption").GetComponent<Text>().color.a);
			Program.Play(1f);

			Assert.Equal("Level Select", Engine.Scene);
			JsonData unlock = SaveFileUtil.Instance().Load()["unlock"];
			// Only chapter 1's isShowFilm flag is set, and chapter 2's stays false.
			Assert.True((bool)unlock[0]["isShowFilm"]);
			Assert.False((bool)unlock[1]["isShowFilm"]);
		}

		[Fact]
		public void LevelSelectShowsTheTitleAndEachLevelUnlockedLockedOrUnlockable()
		{
			// With failCount 9 and L_1, L_2 unlocked, levels 1 and 2 show buttons, level 3 shows
			// its lock without an unlock button, and level 4 is hidden.
			Begin(9, "\"L_1\", \"L_2\"");
			Program.Run("load Level Select");
			Assert.Equal("Chapter 1\r\nRain, Then the Drop", Find("Canvas/Title").GetComponent<Text>().text);
			Assert.True(Find("Canvas/Level_1/Btn").activeSelf);
			Assert.True(Find("Canvas/Level_2/Btn").activeSelf);
			Assert.True(Find("Canvas/Level_3/Logo_Lock").activeSelf);
			Assert.False(Find("Canvas/Level_3/UnlockBtn").activeSelf);
			Assert.False(Find("Canvas/Level_4").activeSelf);

			// The in-memory save is changed rather than the file, and reloading the scene at 10
			// swaps level 3's lock for its unlock button.
			GlobalManager.Instance().SaveData["failCount"] = 10;
			Program.Run("load Level Select");
			Assert.False(Find("Canvas/Level_3/Logo_Lock").activeSelf);
			Assert.True(Find("Canvas/Level_3/UnlockBtn").activeSelf);
		}

		[Fact]
		public void UnlockedLevelsButtonLoadsItsScene()
		{
			Begin();
			Program.Run("load Level Select");
			Program.Run("click Level_1/Btn");
			Assert.Equal("Chapter_1_Level_1", Engine.Scene);
		}

		[Fact]
		public void UnlockAdAddsTheLevelAndTheTargetToTheSave()
		{
			// At failCount 10 the unlock is expected to reset failCount to 0, append L_3, record
			// target "2", stay on Level Select and leave the music at volume 0.5.
			Begin(10, "\"L_1\", \"L_2\"");
			Program.Run("load Level Select");
			Program.Run("click Level_3/UnlockBtn");

			JsonData save = SaveFileUtil.Instance().Load();
			Assert.Equal("0", save["failCount"].ToString());
			Assert.Equal("[\"L_1\",\"L_2\",\"L_3\"]", save["unlock"][0]["sub"].ToJson());
			Assert.Equal("[\"2\"]", save["unlock"][0]["getTarget"].ToJson());
			Assert.Equal("Level Select", Engine.Scene);
			Assert.True(Find("Canvas/Level_3/Btn").activeSelf);
			Assert.Equal(0.5f, MusicPlayer.Instance.GetComponent<AudioSource>().volume);
		}

		[Fact]
		public void ChapterTargetShowsEachTargetAndATouchHidesIt()
		{
			// getTarget "1" and "3" should show Care_1 and Care_3 and hide Care_2.
			Begin(0, "\"L_1\"", "\"1\", \"3\"");
			Program.Run("load Level Select");
			Program.Run("click TargetBtn");
			Assert.True(Find("Canvas/ChapterTarget/Chapter_1").activeInHierarchy);
			Assert.True(Find("Canvas/ChapterTarget/Chapter_1/Target/Care_1").activeSelf);
			Assert.False(Find("Canvas/ChapterTarget/Chapter_1/Target/Care_2").activeSelf);
			Assert.True(Find("Canvas/ChapterTarget/Chapter_1/Target/Care_3").activeSelf);
			// With the raycaster disabled, canvas buttons get no clicks while the target panel is
			// open; a touch closes it and enables them again.
			Assert.False(Find("Canvas").GetComponent<GraphicRaycaster>().enabled);

			Program.Run("touch");
			Assert.False(Find("Canvas/ChapterTarget").activeSelf);
			Assert.True(Find("Canvas").GetComponent<GraphicRaycaster>().enabled);
		}

		[Fact]
		public void EscapeGoesBackToChapterSelect()
		{
			Begin();
			Program.Run("load Level Select");
			Program.Run("escape");
			Assert.Equal("Chapter Select", Engine.Scene);
		}
	}
}
