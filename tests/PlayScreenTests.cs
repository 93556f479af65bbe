/*
 * Checks what the play screen shows on start: the saved level, its pictures, coins, and hearts
 * refilled for the time away. It also checks how picking, verifying, the heart countdown and the
 * sounds behave. Heart timing uses Player's secondsAgo and EngineHost.Wait to move time, and
 * AtNextSecond keeps the whole-second counts from straddling a boundary.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayScreenTests : GameTest {
	[Fact]
	public void OpensOnTheSavedLevelWithHeartsRefilledForTheTimeAway() {
		// At 1800 seconds away and one heart per 600 seconds, 1 heart becomes 4. Stage 2 opens as
		// level 2-1 with the img3 pictures.
		Player(40, 1, 1800);
		MyPlayerPrefsManager.saveStageToPlay(2);
		StartGame();

		// The play screen is the only active child under the camera.
		Assert.Equal(new[] { Screen(MyScreensEnum.PlayScreen) }, GameObject.Find("/UI Root/Camera").transform.children.Select(c => c.gameObject).Where(g => g.activeSelf));
		Assert.Equal("4", Play.HeartCountLabel.text);
		Assert.Equal("40", Play.CoinLabel.text);
		Assert.Equal("Level: 2-1", Play.LevelLabel.text);
		Assert.Equal(new[] { "img3_1", "img3_2", "img3_3", "img3_4" },
			new[] { Play.QuestionImage1, Play.QuestionImage2, Play.QuestionImage3, Play.QuestionImage4 }.Select(i => i.GetComponent<UITexture>().mainTexture.name));
		// Opening stage 2 writes a last-played row with level 1.
		Assert.Equal(1L, MyDatabaseManager.Query(MyGameConstants.DB_CONNECTION_STRING_FILE_GAMESTATE,
			"SELECT level FROM lastplaylevel WHERE category = 1 AND stage = 2")[0]);
	}

	[Theory]
	[InlineData(4, "5")]
	[InlineData(7, "7")]
	public void HeartsRefilledForTheTimeAwayStopAtFive(int hearts, string shown) {
		Player(0, hearts, 1800);
		StartGame();
		EngineHost.Wait(2);
		Assert.Equal(shown, Play.HeartCountLabel.text);
		Assert.Equal("[MAX]", Play.HeartTimeLabel.text);
	}

	[Fact]
	public void FirstStartGivesCoinsAndHeartsOnceAndARestartKeepsProgress() {
		// A first start grants 250 coins and 5 hearts; after the restart, the saved 7 coins and
		// the solved level remain instead of a second grant.
		StartGame();
		Assert.Equal("250", Play.CoinLabel.text);
		Assert.Equal("5", Play.HeartCountLabel.text);
		Solve();
		MyPlayerPrefsManager.saveCoin(7);

		EngineHost.Reset();
		StartGame();
		Assert.Equal("7", Play.CoinLabel.text);
		Assert.Equal(1, MyDatabaseManager.GetNumberOfSolvedLevelFromDB(1, 1));
	}

	[Fact]
	public void PickingKeepsOneCheckMarkAndPickingItAgainClearsIt() {
		StartGame();
		Click(Play.QuestionImage1Frame);
		Click(Play.QuestionImage3Frame);
		Assert.False(Play.QuestionImage1Check.activeSelf);
		Assert.True(Play.QuestionImage3Check.activeSelf);
		Click(Play.QuestionImage3Frame);
		Assert.False(Play.QuestionImage3Check.activeSelf);
		Assert.Equal(3, Count("Sound: click"));
	}

	[Fact]
	public void VerifyWithNothingPickedAsksForAPicture() {
		StartGame();
		Click(Play.VerifyAnswerButton);
		Assert.True(IsOpen(MyScreensEnum.MessageDialogBox));
		Assert.Equal("Select an image first.", Label(MyScreensEnum.MessageDialogBox, "LabelMessage"));
	}

	[Fact]
	public void VerifyWithNoHeartsOffersTheHeartShopEvenForTheRightPicture() {
		Player(0, 0);
		StartGame();
		Solve();
		Assert.False(IsOpen(MyScreensEnum.EndLevelDialogBox));
		Assert.Equal("You have no hearts left. Get more in the heart shop.", Label(MyScreensEnum.MessageDialogBox, "LabelMessage"));
		Click(MyScreensEnum.MessageDialogBox, "CloseButton");
		Assert.True(IsOpen(MyScreensEnum.HeartShopDialogBox));
		Assert.False(IsOpen(MyScreensEnum.MessageDialogBox));
	}

	[Fact]
	public void WrongPictureCostsAHeartAndStartsTheCountdown() {
		StartGame();
		AtNextSecond();
		Answer(1);
		Assert.True(IsOpen(MyScreensEnum.WrongAnswerDialogBox));
		Assert.Equal("4", Play.HeartCountLabel.text);
		EngineHost.Wait(1);
		Assert.Equal("[9:59]", Play.HeartTimeLabel.text);
	}

	[Fact]
	public void CountdownAddsAHeartEvery599SecondsUpToFive() {
		AtNextSecond();
		Player(0, 3);
		StartGame();
		EngineHost.Wait(600);
		Assert.Equal("4", Play.HeartCountLabel.text);
		EngineHost.Wait(599);
		Assert.Equal("[0:01]", Play.HeartTimeLabel.text);
		EngineHost.Wait(1);
		Assert.Equal("5", Play.HeartCountLabel.text);
		Assert.Equal("[MAX]", Play.HeartTimeLabel.text);
		EngineHost.Wait(600);
		Assert.Equal(5, MyPlayerPrefsManager.loadHeart());
	}

	[Fact]
	public void EachSoundPlaysItsOwnClip() {
		StartGame();
		MySoundManager sound = GameObject.Find("SoundManager").GetComponent<MySoundManager>();
		// Clearing the output leaves only the six calls' lines, one clip name per call in order.
		output.GetStringBuilder().Clear();
		sound.PlaySoundClick();
		sound.PlaySoundEndLevel();
		sound.PlaySoundEndStage();
		sound.PlaySoundEndCategory();
		sound.PlaySoundEndGame();
		sound.PlaySoundCoinDrop();
		Assert.Equal("Sound: click|Sound: endlevel|Sound: endstage|Sound: endcategory|Sound: endgame|Sound: coindrop",
			string.Join("|", output.ToString().Split('\n', System.StringSplitOptions.RemoveEmptyEntries)));
	}
}
