/*
 * Drives the end-of-level, end-of-stage, end-of-category and end-of-game dialogs, the heart shop,
 * the message dialog and the exit dialog through their buttons and the back key. Each test then
 * checks the labels, saved prefs, database rows, the screens left open and the sound lines written
 * to the captured console. The base class gives each test a fresh data folder, so the only state
 * comes from prefs set beforehand and the clicks made. Coins are read both from prefs and from the
 * play screen's label, because the label trails the saved total while the coin animation runs.
 */
using UnityEngine;
using Xunit;

public class DialogTests : GameTest {
	[Fact]
	public void EndLevelShowsTheAnswerAndNextOpensTheNextLevel() {
		StartGame();
		// Solve picks the picture the question manager holds as the answer and verifies it, which
		// is what opens the end-of-level dialog.
		Solve();
		Assert.Contains("Sound: endlevel", output.ToString());
		Assert.Equal("A cat among birds", Label(MyScreensEnum.EndLevelDialogBox, "LabelAnswer"));
		Assert.Equal("img1_3", Screen(MyScreensEnum.EndLevelDialogBox).transform.Find("ImageAnswer").GetComponent<UITexture>().mainTexture.name);
		// One solved-level record now exists for category 1, stage 1.
		Assert.Equal(1, MyDatabaseManager.GetNumberOfSolvedLevelFromDB(1, 1));

		// Next moves from level 1-1 to 1-2 and saves 2 as the level to play.
		Click(MyScreensEnum.EndLevelDialogBox, "NextButton");
		Assert.False(IsOpen(MyScreensEnum.EndLevelDialogBox));
		Assert.Equal("Level: 1-2", Play.LevelLabel.text);
		Assert.Equal("img2_1", Play.QuestionImage1.GetComponent<UITexture>().mainTexture.name);
		Assert.Equal(2, MyPlayerPrefsManager.loadLevelToPlay());
	}

	[Fact]
	public void LevelSolvedAgainIsRecordedOnce() {
		StartGame();
		Solve();
		// GoBack closes the end-of-level dialog without picking anew, so the next verify checks
		// the already-solved level a second time; the solved count staying at 1 shows no duplicate
		// record is written.
		Loader.GoBack();
		Click(Play.VerifyAnswerButton);
		Assert.True(IsOpen(MyScreensEnum.EndLevelDialogBox));
		Assert.Equal(1, MyDatabaseManager.GetNumberOfSolvedLevelFromDB(1, 1));
	}

	[Fact]
	public void LastLevelOfAnUnfinishedStageGoesBack() {
		// Starts directly on level 2 with level 1 unsolved, so the stage is not finished and Next
		// must not open the end-of-stage dialog.
		MyPlayerPrefsManager.saveLevelToPlay(2);
		StartGame();
		Solve();
		Click(MyScreensEnum.EndLevelDialogBox, "NextButton");
		Assert.False(IsOpen(MyScreensEnum.EndStageDialogBox));
		Assert.Equal("Level: 1-2", Play.LevelLabel.text);
		// The query's first column comes back as a long, hence 1L; the stage's last-played row
		// holds level 1.
		Assert.Equal(1L, MyDatabaseManager.Query(MyGameConstants.DB_CONNECTION_STRING_FILE_GAMESTATE,
			"SELECT level FROM lastplaylevel WHERE category = 1 AND stage = 1")[0]);
	}

	[Fact]
	public void EndStagePaysFiftyCoinsIntoTheTopBarAndNextOpensChooseStage() {
		StartGame();
		FinishStage();
		Assert.True(IsOpen(MyScreensEnum.EndStageDialogBox));
		Assert.Equal("50", Label(MyScreensEnum.EndStageDialogBox, "LabelCoin"));
		Assert.Equal(300, MyPlayerPrefsManager.loadCoin());

		Click(MyScreensEnum.EndStageDialogBox, "NextButton");
		// The back key is pressed mid-animation and the end-of-stage dialog stays open, while the
		// coin label still shows a partial amount.
		EngineHost.PressBack();
		Assert.True(IsOpen(MyScreensEnum.EndStageDialogBox));
		Assert.Equal("262", Play.CoinLabel.text);
		// After two seconds the animation has played four coin-drop sounds, the label has caught
		// up to 300, and only the choose-stage screen remains.
		EngineHost.Wait(2);
		Assert.Equal(4, Count("Sound: coindrop"));
		Assert.Equal("300", Play.CoinLabel.text);
		Assert.True(IsOpen(MyScreensEnum.ChooseStageScreen));
		Assert.False(IsOpen(MyScreensEnum.PlayScreen));
		Assert.False(IsOpen(MyScreensEnum.EndStageDialogBox));
	}

	[Fact]
	public void StageFinishedAgainPaysNothing() {
		StartGame();
		FinishStage();
		Click(MyScreensEnum.EndStageDialogBox, "NextButton");
		EngineHost.Wait(2);
		// Reopening the dialog for an already-paid stage shows 0, leaves the total at 300 and adds
		// no coin-drop sound.
		Loader.OpenDialogBox(MyScreensEnum.EndStageDialogBox);
		Assert.Equal("0", Label(MyScreensEnum.EndStageDialogBox, "LabelCoin"));
		Click(MyScreensEnum.EndStageDialogBox, "NextButton");
		Assert.Equal(300, MyPlayerPrefsManager.loadCoin());
		Assert.Equal(4, Count("Sound: coindrop"));
		Assert.False(IsOpen(MyScreensEnum.EndStageDialogBox));
	}

	[Fact]
	public void EndCategoryPaysAHundredCoinsAndNextOpensEndGame() {
		StartGame();
		FinishCategory();
		Assert.True(IsOpen(MyScreensEnum.EndCategoryDialogBox));
		Assert.Contains("Sound: endcategory", output.ToString());
		Assert.Equal("100", Label(MyScreensEnum.EndCategoryDialogBox, "LabelCoin"));
		Assert.Equal(450, MyPlayerPrefsManager.loadCoin());

		Click(MyScreensEnum.EndCategoryDialogBox, "NextButton");
		EngineHost.Wait(2);
		Assert.Equal("450", Play.CoinLabel.text);
		Assert.True(IsOpen(MyScreensEnum.EndGameDialogBox));
		Assert.False(IsOpen(MyScreensEnum.EndCategoryDialogBox));
		// Reopening the end-of-category dialog after payment shows 0 and pays nothing more.
		Loader.OpenDialogBox(MyScreensEnum.EndCategoryDialogBox);
		Assert.Equal("0", Label(MyScreensEnum.EndCategoryDialogBox, "LabelCoin"));
		Assert.Equal(450, MyPlayerPrefsManager.loadCoin());
	}

	[Fact]
	public void EndGameIsRecordedAndNextOpensTheStartScreenOnce() {
		StartGame();
		FinishCategory();
		Click(MyScreensEnum.EndCategoryDialogBox, "NextButton");
		EngineHost.Wait(2);
		// The finished game is recorded in the database before the end-game dialog's Next is used.
		MyQuestionManager question = GameObject.Find("GameManager").GetComponent<MyQuestionManager>();
		Assert.True(question.VerifyIfSolvedGameFromDB());

		MyEndGameDialogBoxManager endGame = Screen(MyScreensEnum.EndGameDialogBox).GetComponent<MyEndGameDialogBoxManager>();
		// NextButtonOnClick is called twice, but only one click sound follows, so the second call
		// does nothing.
		int clicks = Count("Sound: click");
		endGame.NextButtonOnClick(endGame.NextButton);
		endGame.NextButtonOnClick(endGame.NextButton);
		Assert.Equal(clicks + 1, Count("Sound: click"));
		Assert.True(IsOpen(MyScreensEnum.StartScreen));
		Assert.False(IsOpen(MyScreensEnum.EndGameDialogBox));
		Assert.False(IsOpen(MyScreensEnum.PlayScreen));
	}

	[Fact]
	public void HeartPackBoughtWithCoins() {
		// 300 coins and 2 hearts; pack 1 costs 250 (300 to 50) and adds 5 hearts (2 to 7), which
		// is above five, so the timer shows [MAX].
		Player(300, 2);
		StartGame();
		Click(Play.HeartButton);
		Click(MyScreensEnum.HeartShopDialogBox, "HeartPack1Button");
		Assert.Equal(50, MyPlayerPrefsManager.loadCoin());
		Assert.Equal("50", Play.CoinLabel.text);
		Assert.Equal("7", Play.HeartCountLabel.text);
		Assert.Equal("[MAX]", Play.HeartTimeLabel.text);
		Assert.False(IsOpen(MyScreensEnum.HeartShopDialogBox));
		Assert.True(IsOpen(MyScreensEnum.PlayScreen));
		Assert.Equal("You bought 5 hearts!", Loader.ToastLabel.text);
		Assert.True(Loader.ToastLabel.gameObject.activeSelf);
		// The confirmation toast hides itself within two seconds.
		EngineHost.Wait(2);
		Assert.False(Loader.ToastLabel.gameObject.activeSelf);
	}

	[Fact]
	public void HeartPackWithTooFewCoinsLeadsToTheCoinShop() {
		// 100 coins is below the pack's 250 cost, so coins and hearts stay unchanged and a message
		// opens; its close leads to the coin shop.
		Player(100, 2);
		StartGame();
		Click(Play.HeartButton);
		Click(MyScreensEnum.HeartShopDialogBox, "HeartPack1Button");
		Assert.Equal(100, MyPlayerPrefsManager.loadCoin());
		Assert.Equal(2, MyPlayerPrefsManager.loadHeart());
		Assert.False(IsOpen(MyScreensEnum.HeartShopDialogBox));
		Assert.Equal("You do not have enough coins. Get more in the coin shop.", Label(MyScreensEnum.MessageDialogBox, "LabelMessage"));
		Click(MyScreensEnum.MessageDialogBox, "CloseButton");
		Assert.True(IsOpen(MyScreensEnum.CoinShopDialogBox));
	}

	[Fact]
	public void HeartShopCloseGoesBack() {
		StartGame();
		Click(Play.HeartButton);
		Assert.True(IsOpen(MyScreensEnum.HeartShopDialogBox));
		Click(MyScreensEnum.HeartShopDialogBox, "CloseButton");
		Assert.False(IsOpen(MyScreensEnum.HeartShopDialogBox));
		Assert.True(IsOpen(MyScreensEnum.PlayScreen));
	}

	[Fact]
	public void MessageShowsItsTextAndItsCloseRunsTheFollowUpOnce() {
		StartGame();
		// MessageText and dialogBoxDelegate are set before the dialog opens; closing twice runs
		// the delegate only once.
		MyMessageDialogBoxManager message = Screen(MyScreensEnum.MessageDialogBox).GetComponent<MyMessageDialogBoxManager>();
		int runs = 0;
		message.MessageText = "Hello";
		message.dialogBoxDelegate = () => runs++;
		Loader.OpenDialogBox(MyScreensEnum.MessageDialogBox);
		Assert.Equal("Hello", Label(MyScreensEnum.MessageDialogBox, "LabelMessage"));
		Click(message.CloseButton);
		Click(message.CloseButton);
		Assert.Equal(1, runs);
		Assert.False(IsOpen(MyScreensEnum.MessageDialogBox));
	}

	[Fact]
	public void FollowUpOfAnEarlierMessageDoesNotRunForTheNextOne() {
		// With zero hearts, the first verify's message closes into the heart shop. Once hearts are
		// restored, closing the second message must not run that earlier heart-shop follow-up
		// again.
		Player(0, 0);
		StartGame();
		Click(Play.VerifyAnswerButton);
		Click(MyScreensEnum.MessageDialogBox, "CloseButton");
		Click(MyScreensEnum.HeartShopDialogBox, "CloseButton");
		MyPlayerPrefsManager.saveHeart(5);
		Click(Play.VerifyAnswerButton);
		Click(MyScreensEnum.MessageDialogBox, "CloseButton");
		Assert.False(IsOpen(MyScreensEnum.HeartShopDialogBox));
		Assert.False(IsOpen(MyScreensEnum.MessageDialogBox));
	}

	[Fact]
	public void BackKeyOnTheLastScreenOpensExitWhoseExitQuits() {
		StartGame();
		EngineHost.PressBack();
		Assert.True(IsOpen(MyScreensEnum.ExitDialogBox));
		Click(MyScreensEnum.ExitDialogBox, "BackButton");
		Assert.False(IsOpen(MyScreensEnum.ExitDialogBox));
		Assert.False(EngineHost.HasQuit);
		EngineHost.PressBack();
		Click(MyScreensEnum.ExitDialogBox, "ExitButton");
		Assert.True(EngineHost.HasQuit);
	}

	[Fact]
	public void BackKeyClosesTheTopDialog() {
		StartGame();
		Click(Play.HeartButton);
		EngineHost.PressBack();
		Assert.False(IsOpen(MyScreensEnum.HeartShopDialogBox));
		Assert.False(IsOpen(MyScreensEnum.ExitDialogBox));
		Assert.True(IsOpen(MyScreensEnum.PlayScreen));
	}
}
