/*
 * Creates the scene's objects, hands each manager component the objects and other managers it
 * works with, and only then lets them wake. The three roots are switched off before anything is
 * added, so that no Awake or OnEnable runs on a half-wired component. Switching the roots back on
 * at the end wakes everything in one pass. Every screen is made once, as a closed child of Camera,
 * and later lookups find it by its enum name instead of making it again.
 */
using System;
using UnityEngine;

/// <summary>
/// The host's part of the scene, as the editor would hold it: the screens under "UI Root/Camera"
/// (closed), each with its manager and the objects its public fields name, "GameManager" and
/// "SoundManager". Build wires it, then activates it.
/// </summary>
public static class Scene {
	public static void Build() {
		GameObject uiRoot = Add(null, "UI Root");
		GameObject gameManager = Add(null, "GameManager");
		GameObject soundManager = Add(null, "SoundManager");
		// A new object starts active, so each root is switched off here. Every AddComponent below
		// then lands in an inactive hierarchy and defers Awake and OnEnable until the roots are
		// switched on again.
		uiRoot.SetActive(false);
		gameManager.SetActive(false);
		soundManager.SetActive(false);
		GameObject camera = Add(uiRoot, "Camera");
		// Makes one child per MyScreensEnum value and switches each off on its own flag, so it
		// stays closed when UI Root comes on. The start, category, stage and coin-shop screens get
		// no manager below and stay empty objects.
		foreach (MyScreensEnum screen in Enum.GetValues<MyScreensEnum>()) {
			Add(camera, screen.ToString()).SetActive(false);
		}

		// These two sit on the still-inactive GameManager, so neither wakes yet.
		MyScreensLoader screensLoader = gameManager.AddComponent<MyScreensLoader>();
		MyQuestionManager questionManager = gameManager.AddComponent<MyQuestionManager>();

		// Screen returns the child made in the loop above. The dialogs are siblings of the play
		// screen under Camera, not its children, so each is switched on and off on its own and the
		// host lists it as a separate screen.
		MyPlayScreenManager play = Screen(camera, MyScreensEnum.PlayScreen).AddComponent<MyPlayScreenManager>();
		GameObject playScreen = play.gameObject;
		play.CoinLabel = Label(playScreen, "CoinLabel");
		play.CategoryLabel = Label(playScreen, "CategoryLabel");
		play.LevelLabel = Label(playScreen, "LevelLabel");
		play.HeartCountLabel = Label(playScreen, "HeartCountLabel");
		play.HeartTimeLabel = Label(playScreen, "HeartTimeLabel");
		play.HeartButton = Button(playScreen, "HeartButton");
		// Kept in a local because the end-stage and end-category dialogs below share it; the play
		// screen manager itself is not given it.
		GameObject topBarCoin = Add(playScreen, "TopBarCoin");
		// The four picture frames are built by Picture inside this frame, each named by its
		// number.
		play.QuestionImagesFrame = Add(playScreen, "QuestionImagesFrame");
		(play.QuestionImage1Frame, play.QuestionImage1, play.QuestionImage1Check) = Picture(play.QuestionImagesFrame, 1);
		(play.QuestionImage2Frame, play.QuestionImage2, play.QuestionImage2Check) = Picture(play.QuestionImagesFrame, 2);
		(play.QuestionImage3Frame, play.QuestionImage3, play.QuestionImage3Check) = Picture(play.QuestionImagesFrame, 3);
		(play.QuestionImage4Frame, play.QuestionImage4, play.QuestionImage4Check) = Picture(play.QuestionImagesFrame, 4);
		play.VerifyAnswerButton = Button(playScreen, "VerifyAnswerButton");
		// Each dialog field gets the closed screen object of its enum name, not a new object.
		play.MessageDialogBox = Screen(camera, MyScreensEnum.MessageDialogBox);
		play.WrongAnswerDialogBox = Screen(camera, MyScreensEnum.WrongAnswerDialogBox);
		play.EndLevelDialogBox = Screen(camera, MyScreensEnum.EndLevelDialogBox);
		play.EndStageDialogBox = Screen(camera, MyScreensEnum.EndStageDialogBox);
		play.EndCategoryDialogBox = Screen(camera, MyScreensEnum.EndCategoryDialogBox);
		play.EndGameDialogBox = Screen(camera, MyScreensEnum.EndGameDialogBox);
		play.QuestionManager = questionManager;

		// Message gives a dialog its manager, Close button and message label. The plain message
		// dialog's text is left empty here, while the wrong-answer dialog gets a fixed text.
		Message(play.MessageDialogBox);
		Message(play.WrongAnswerDialogBox).text = "Wrong answer: one heart less.";

		// ImageAnswer gets a UITexture so that the host prints which texture it shows; until one
		// is set, the name printed is empty.
		MyEndLevelDialogBoxManager endLevel = play.EndLevelDialogBox.AddComponent<MyEndLevelDialogBoxManager>();
		endLevel.NextButton = Button(play.EndLevelDialogBox, "NextButton");
		endLevel.LabelAnswer = Label(play.EndLevelDialogBox, "LabelAnswer");
		endLevel.ImageAnswer = Add(play.EndLevelDialogBox, "ImageAnswer");
		endLevel.ImageAnswer.AddComponent<UITexture>();
		endLevel.QuestionManager = questionManager;

		// The end-stage and end-category dialogs are built alike by Reward, whose tuple order
		// matches NextButton, LabelCoin, Coin, Coin_InitialPosition. Both are also given the
		// shared TopBarCoin and the play screen's coin label.
		MyEndStageDialogBoxManager endStage = play.EndStageDialogBox.AddComponent<MyEndStageDialogBoxManager>();
		(endStage.NextButton, endStage.LabelCoin, endStage.Coin, endStage.Coin_InitialPosition) = Reward(play.EndStageDialogBox);
		endStage.TopBarCoin = topBarCoin;
		endStage.LabelTopBarCoin = play.CoinLabel;
		endStage.QuestionManager = questionManager;

		MyEndCategoryDialogBoxManager endCategory = play.EndCategoryDialogBox.AddComponent<MyEndCategoryDialogBoxManager>();
		(endCategory.NextButton, endCategory.LabelCoin, endCategory.Coin, endCategory.Coin_InitialPosition) = Reward(play.EndCategoryDialogBox);
		endCategory.TopBarCoin = topBarCoin;
		endCategory.LabelTopBarCoin = play.CoinLabel;
		endCategory.QuestionManager = questionManager;

		MyEndGameDialogBoxManager endGame = play.EndGameDialogBox.AddComponent<MyEndGameDialogBoxManager>();
		endGame.NextButton = Button(play.EndGameDialogBox, "NextButton");
		endGame.QuestionManager = questionManager;

		GameObject heartShopScreen = Screen(camera, MyScreensEnum.HeartShopDialogBox);
		MyHeartShopScreenManager heartShop = heartShopScreen.AddComponent<MyHeartShopScreenManager>();
		heartShop.CloseButton = Button(heartShopScreen, "CloseButton");
		heartShop.HeartPack1Button = Button(heartShopScreen, "HeartPack1Button");
		heartShop.HeartPack2Button = Button(heartShopScreen, "HeartPack2Button");
		heartShop.HeartPack3Button = Button(heartShopScreen, "HeartPack3Button");
		heartShop.HeartPack4Button = Button(heartShopScreen, "HeartPack4Button");
		heartShop.HeartPack5Button = Button(heartShopScreen, "HeartPack5Button");
		// The heart shop has no heart or coin labels of its own. It gets the play screen's, so
		// anything it sets on them shows on the play screen, and it reuses the message dialog.
		heartShop.HeartCountLabel = play.HeartCountLabel;
		heartShop.HeartTimeLabel = play.HeartTimeLabel;
		heartShop.CoinLabel = play.CoinLabel;
		heartShop.MessageDialogBox = play.MessageDialogBox;
		heartShop.PlayScreen = playScreen;

		GameObject exitScreen = Screen(camera, MyScreensEnum.ExitDialogBox);
		MyExitDialogBox exit = exitScreen.AddComponent<MyExitDialogBox>();
		exit.ExitButton = Button(exitScreen, "ExitButton");
		exit.BackButton = Button(exitScreen, "BackButton");

		// The toast label is a direct child of Camera and starts off. While it is on, the host
		// lists it as one more open screen, because the host lists every active child of Camera.
		// ShowToast keeps it on for 2 seconds, which is 16 frames at 0.125 s each.
		screensLoader.ToastLabel = Label(camera, "Toast");
		screensLoader.ToastLabel.gameObject.SetActive(false);
		gameManager.AddComponent<MyFacebookManager>().TopBarCoinLabel = play.CoinLabel;
		// The Flurry manager's two helpers sit on the same GameManager object as the other
		// managers.
		MyFlurryManager flurry = gameManager.AddComponent<MyFlurryManager>();
		flurry.AdNetworkSelectManager = gameManager.AddComponent<MyAdNetworkSelectManager>();
		flurry.VideoAdManager = gameManager.AddComponent<MyVideoAdManager>();

		// The AudioSource must be on this object, because every MySoundManager method fetches it
		// with GetComponent on each call and that call returns null without it.
		soundManager.AddComponent<AudioSource>();
		MySoundManager sound = soundManager.AddComponent<MySoundManager>();
		// The clips carry only names, and PlayOneShot prints that name, for example "Sound:
		// click".
		sound.ClickClip = new AudioClip { name = "click" };
		sound.EndLevelClip = new AudioClip { name = "endlevel" };
		sound.EndStageClip = new AudioClip { name = "endstage" };
		sound.EndCategoryClip = new AudioClip { name = "endcategory" };
		sound.EndGameClip = new AudioClip { name = "endgame" };
		sound.CoinDropClip = new AudioClip { name = "coindrop" };

		// In this order, turning on GameManager runs MyScreensLoader's Awake, which sets first-run
		// coins and hearts and prepares the databases, before UI Root comes on. Its Start, which
		// opens the play screen, waits for the host's first frame.
		soundManager.SetActive(true);
		gameManager.SetActive(true);
		uiRoot.SetActive(true);
	}

	/// <summary>
	/// Makes a new active object; a null parent leaves it a root. Setting parent also appends it to
	/// the parent's children list, which Find and the host's listing read.
	/// </summary>
	private static GameObject Add(GameObject parent, string name) {
		GameObject go = new GameObject(name);
		go.transform.parent = parent?.transform;
		return go;
	}

	/// <summary>
	/// Transform.Find matches a direct child whether it is active or not, which matters because
	/// every screen is still off here; GameObject.Find skips inactive objects. Build's loop made a
	/// child for every enum value, so the name is always present.
	/// </summary>
	private static GameObject Screen(GameObject camera, MyScreensEnum screen) {
		return camera.transform.Find(screen.ToString()).gameObject;
	}

	private static UILabel Label(GameObject parent, string name) {
		return Add(parent, name).AddComponent<UILabel>();
	}

	/// <summary>
	/// UIButton makes the host's click depend on isEnabled. No UIEventListener is added here, so a
	/// click reaches no handler until some code attaches an onClick.
	/// </summary>
	private static GameObject Button(GameObject parent, string name) {
		GameObject button = Add(parent, name);
		button.AddComponent<UIButton>();
		return button;
	}

	/// <summary>A clickable frame holding picture n and its check mark.</summary>
	private static (GameObject, GameObject, GameObject) Picture(GameObject parent, int n) {
		// For n = 2 this makes a button "QuestionImage2Frame" holding "QuestionImage2" with a
		// UITexture and a plain "QuestionImage2Check". The check object is created switched on,
		// and the host prints any active object whose name ends in "Check" as on.
		GameObject frame = Button(parent, "QuestionImage" + n + "Frame");
		GameObject image = Add(frame, "QuestionImage" + n);
		image.AddComponent<UITexture>();
		return (frame, image, Add(frame, "QuestionImage" + n + "Check"));
	}

	/// <summary>
	/// Returns the label so that the caller can set a fixed text.
	/// </summary>
	private static UILabel Message(GameObject dialogBox) {
		MyMessageDialogBoxManager message = dialogBox.AddComponent<MyMessageDialogBoxManager>();
		message.CloseButton = Button(dialogBox, "CloseButton");
		message.UILabelMessage = Label(dialogBox, "LabelMessage");
		return message.UILabelMessage;
	}

	/// <summary>An end dialog's Next button, coin label, and the coin that flies to the top bar.</summary>
	private static (GameObject, UILabel, GameObject, GameObject) Reward(GameObject dialogBox) {
		// Coin and Coin_InitialPosition start off, so GetComponentsInChildren, and with it the
		// host's listing, skips them until they are switched on.
		GameObject coin = Add(dialogBox, "Coin");
		GameObject coinStart = Add(dialogBox, "Coin_InitialPosition");
		coin.SetActive(false);
		coinStart.SetActive(false);
		return (Button(dialogBox, "NextButton"), Label(dialogBox, "LabelCoin"), coin, coinStart);
	}
}
