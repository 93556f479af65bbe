using System;
using System.Globalization;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;

// The engine stand-in is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the example does, with the example's scene, in a fresh data folder, and
/// reaches into that scene.
/// </summary>
public abstract class GameTest : IDisposable {
	protected readonly StringWriter output = new StringWriter();

	protected GameTest() {
		EngineHost.Reset();
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid());
		Console.SetOut(output);
	}

	public void Dispose() {
		EngineHost.Reset();
		if (Directory.Exists(Application.persistentDataPath)) {
			Directory.Delete(Application.persistentDataPath, true);
		}
	}

	/// <summary>Builds the scene and runs the first frame, which opens the play screen.</summary>
	protected static void StartGame() {
		Scene.Build();
		EngineHost.Frame();
	}

	/// <summary>Prefs as a player who started before and last got a heart secondsAgo.</summary>
	protected static void Player(int coins, int hearts, int secondsAgo = 0) {
		MyPlayerPrefsManager.saveZeroIfFirstTime(1);
		MyPlayerPrefsManager.saveCoin(coins);
		MyPlayerPrefsManager.saveHeart(hearts);
		PlayerPrefs.SetString("lastFreeHeartDateTime1",
			DateTime.Now.AddSeconds(-secondsAgo).ToString("MM-dd-yy HH:mm:ss", CultureInfo.InvariantCulture));
	}

	/// <summary>
	/// Waits for the wall clock's next second: the game counts heart time in whole seconds of
	/// DateTime.Now, so a save and a read that straddle a second would be one second apart.
	/// </summary>
	protected static void AtNextSecond() {
		int second = DateTime.Now.Second;
		while (DateTime.Now.Second == second) {
			Thread.Sleep(1);
		}
	}

	protected static GameObject Screen(MyScreensEnum screen) {
		return GameObject.Find("/UI Root/Camera").transform.Find(screen.ToString()).gameObject;
	}

	protected static bool IsOpen(MyScreensEnum screen) {
		return Screen(screen).activeSelf;
	}

	protected static MyPlayScreenManager Play {
		get { return Screen(MyScreensEnum.PlayScreen).GetComponent<MyPlayScreenManager>(); }
	}

	protected static MyScreensLoader Loader {
		get { return GameObject.Find("GameManager").GetComponent<MyScreensLoader>(); }
	}

	protected static void Click(GameObject go) {
		UIEventListener.Click(go);
	}

	protected static void Click(MyScreensEnum screen, string button) {
		Click(Screen(screen).transform.Find(button).gameObject);
	}

	protected static string Label(MyScreensEnum screen, string label) {
		return Screen(screen).transform.Find(label).GetComponent<UILabel>().text;
	}

	/// <summary>Picks picture n and verifies it.</summary>
	protected static void Answer(int n) {
		Click(new[] { null, Play.QuestionImage1Frame, Play.QuestionImage2Frame, Play.QuestionImage3Frame, Play.QuestionImage4Frame }[n]);
		Click(Play.VerifyAnswerButton);
	}

	/// <summary>Answers the open level right.</summary>
	protected static void Solve() {
		Answer(GameObject.Find("GameManager").GetComponent<MyQuestionManager>().answerimagenumber);
	}

	/// <summary>Solves both levels of the stage being played, up to the end-of-stage dialog.</summary>
	protected static void FinishStage() {
		Solve();
		Click(MyScreensEnum.EndLevelDialogBox, "NextButton");
		Solve();
		Click(MyScreensEnum.EndLevelDialogBox, "NextButton");
	}

	/// <summary>Finishes both stages, stage 2 opened as the choose-stage screen would, and the coin animations.</summary>
	protected static void FinishCategory() {
		FinishStage();
		Click(MyScreensEnum.EndStageDialogBox, "NextButton");
		EngineHost.Wait(2);
		MyPlayerPrefsManager.saveStageToPlay(2);
		MyPlayerPrefsManager.saveLevelToPlay(1);
		Loader.OpenSpecificScreen(MyScreensEnum.PlayScreen);
		FinishStage();
		Click(MyScreensEnum.EndStageDialogBox, "NextButton");
		EngineHost.Wait(2);
	}

	protected int Count(string text) {
		return output.ToString().Split(text).Length - 1;
	}
}
