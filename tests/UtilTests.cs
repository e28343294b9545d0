/*
 * Checks the utility singletons: the save file round trip, localized text lookup, ad result
 * callbacks and leaderboard score totals. NewPlayer is shared with SceneTests so each test can
 * start from an empty save folder. Because the singletons and static callbacks keep state between
 * tests, the assembly runs tests one at a time and the ad test clears its callbacks at the end.
 */
using System.IO;
using UnityEngine;
using LitJson;
using Xunit;
using com.selredor.utils;
using com.selredor.salvation.common;

// The game's singletons and the stand-in engine are static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>
	/// The utilities' jobs: saved progress, localization, ads and the social leaderboard.
	/// </summary>
	public class UtilTests
	{
		/// <summary>
		/// Points the save folder at a new empty one, as for a new player.
		/// </summary>
		public static string NewPlayer()
		{
			// CreateTempSubdirectory makes a new, uniquely named directory on each call, so every
			// caller gets an empty folder.
			Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
			return Application.persistentDataPath;
		}

		[Fact]
		public void NewPlayerStartsFromDefaultSaveAndEverySaveIsReadBack()
		{
			NewPlayer();
			// On an empty folder, GameInit is expected to build the default save: failCount 0 and
			// chapter 1 with only L_1.
			GlobalManager.Instance().GameInit();
			JsonData save = GlobalManager.Instance().SaveData;
			Assert.True(GlobalManager.Instance().IsInitFinished());
			Assert.Equal("0", save["failCount"].ToString());
			Assert.Equal("[\"L_1\"]", save["unlock"][0]["sub"].ToJson());

			// Saving twice with a change in between checks that Load returns the latest write.
			SaveFileUtil.Instance().Save(save);
			save["unlock"][0]["sub"].Add("L_2");
			SaveFileUtil.Instance().Save(save);

			Assert.Equal("[\"L_1\",\"L_2\"]", SaveFileUtil.Instance().Load()["unlock"][0]["sub"].ToJson());
		}

		[Fact]
		public void LanguagePicksTheColumnAndMissingKeyGivesEmpty()
		{
			// Init chooses the language, and LoadLocalization must follow before GetText returns
			// that language's text.
			LocalizationUtil.Instance().Init(SystemLanguage.ChineseTraditional);
			LocalizationUtil.Instance().LoadLocalization();
			Assert.Equal("第二章#河流", LocalizationUtil.Instance().GetText("Chapter_2_Name"));
			Assert.Equal("第一章#墜落的水滴", LocalizationUtil.Instance().GetText("Chapter_1_Name"));

			LocalizationUtil.Instance().Init(SystemLanguage.English);
			LocalizationUtil.Instance().LoadLocalization();
			Assert.Equal("Chapter 2#The River", LocalizationUtil.Instance().GetText("Chapter_2_Name"));
			// A missing key gives an empty string rather than an exception.
			Assert.Equal("", LocalizationUtil.Instance().GetText("No_Such_Key"));
		}

		[Fact]
		public void AdResultsReachTheCallbacksWithTheStoredStyle()
		{
			// The callbacks append to one string, so the assertion checks both which callbacks
			// fired and their order; only the video ad is expected to raise the start callback.
			string events = "";
			ADUtil.AdStartShowCallback = () => events += "start ";
			ADUtil.AdShowSuccessCallback = style => events += "success " + style + " ";
			ADUtil.AdShowFailCallback = (style, message) => events += "fail " + style + " " + message;
			ADUtil.Instance().Init(false);
			Assert.True(ADUtil.Instance().IsAdReady());

			ADUtil.Instance().ShowVideoAD(ADUtil.AD_STYLE.UnlockLevel);
			ADUtil.Instance().ShowFullScreenAD(ADUtil.AD_STYLE.FunnyGame);
			// The SDK failure carries no style of its own, and the callback receives FunnyGame,
			// the style stored by the last Show call.
			ADFlyHiSDK.OnAdShowFail("no fill");

			Assert.Equal("start success UnlockLevel success FunnyGame fail FunnyGame no fill", events);
			// The static callbacks are cleared so later ad calls do not append to this test's
			// string.
			ADUtil.AdStartShowCallback = null;
			ADUtil.AdShowSuccessCallback = null;
			ADUtil.AdShowFailCallback = null;
		}

		[Fact]
		public void ReportScoreAddsEachScoreToTheRunningTotal()
		{
			const string board = "com.selredor.waterdropman.journeyrankinglist";
			string scores = "";
			// Scores add up across instances: 30 + 40 gives 70, then a new IOSUtil adds 30 to give
			// 100, so the running total outlives any one instance.
			IOSUtil social = new IOSUtil();
			social.ReportScore(30);
			social.ReportScore(40);
			Social.LoadScores(board, loaded => scores = loaded[0].formattedValue);
			Assert.Equal("70", scores);

			new IOSUtil().ReportScore(30);
			Social.LoadScores(board, loaded => scores = loaded[0].formattedValue);
			Assert.Equal("100", scores);
		}
	}
}
