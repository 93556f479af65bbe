using UnityEngine;

public class MyHeartShopScreenManager : MonoBehaviour {

	public GameObject CloseButton = null;
	public GameObject HeartPack1Button = null;
	public GameObject HeartPack2Button = null;
	public GameObject HeartPack3Button = null;
	public GameObject HeartPack4Button = null;
	public GameObject HeartPack5Button = null;
	public UILabel HeartCountLabel = null;
	public UILabel HeartTimeLabel = null;
	/// <summary>
	/// Must carry MyMessageDialogBoxManager; it is used only when the player is short of coins.
	/// </summary>
	public GameObject MessageDialogBox=null;
	public UILabel CoinLabel = null;
	/// <summary>
	/// Must carry MyPlayScreenManager; it is used only after a successful purchase.
	/// </summary>
	public GameObject PlayScreen=null;

	//Script Variables
	bool clickDisabled;

	/// <summary>
	/// Handlers are assigned with "=", so each replaces any earlier onClick listener on that
	/// button; every button field must be set before Awake runs.
	/// </summary>
	void  Awake () 
	{
		//clicks stay disabled until the screen is enabled
		clickDisabled= true;
		//each button calls back a method defined in this class when clicked

		UIEventListener.Get(HeartPack1Button).onClick = HeartPack1ButtonOnClick;
		UIEventListener.Get(HeartPack2Button).onClick = HeartPack2ButtonOnClick;
		UIEventListener.Get(HeartPack3Button).onClick = HeartPack3ButtonOnClick;
		UIEventListener.Get(HeartPack4Button).onClick = HeartPack4ButtonOnClick;
		UIEventListener.Get(HeartPack5Button).onClick = HeartPack5ButtonOnClick;
		UIEventListener.Get(CloseButton).onClick = CloseButtonOnClick;
	}


	/// <summary>
	/// Resuming clears the close lock even when the screen stayed enabled throughout.
	/// </summary>
	void OnApplicationPause(bool pause) {        
		//if the game is not paused, OnEnable function is called
		if (!pause) OnEnable();
	}

	void  OnEnable () {
		//When the screen is re-opened, reinitialize the variables,
		//otherwise the variable clickDisabled would keep the value true
		clickDisabled= false;
	}


	//Buys a package of hearts for the given amount of gold
	public void ExecuteBuyEnergy( int coin,   int heart) {

		//Loads the amount of gold
		int currentCoin = MyPlayerPrefsManager.loadCoin ();
		//Checks if the buyer has the amount of gold necessary for acquiring the package
		if (currentCoin>=coin) {
			//If the buyer has enough coins, then add the package of energy and save
			MyPlayerPrefsManager.saveHeart (MyPlayerPrefsManager.loadHeart () + heart);  
			//deduct the amount of coins spent package energy and save
			MyPlayerPrefsManager.saveCoin (currentCoin - coin);  

			//call the function that updates the counter, so the counter shows the new amount of money
			RefreshCoinText();
			//Displays a nice message that the purchase was successful
			GameObject.Find ("GameManager").GetComponent<MyScreensLoader> ().OpenToastMessage (string.Format (Localization.Get("SuccessHeartPurchase"),heart));
			//Revert to the previous screen
			GameObject.Find ("GameManager").GetComponent<MyScreensLoader> ().GoBack ();
			//Call the method to stop the heart fill timer and set the max text
			PlayScreen.GetComponent<MyPlayScreenManager>().StopTimerAndSetMaxText();
		} else {
			//if the user does not have the amount of gold as Pack
			//Revert to the previous screen
			GameObject.Find ("GameManager").GetComponent<MyScreensLoader> ().GoBack ();

			//The following lines open a message box telling the user that he does not have enough coins,
			//which leads to the gold store when confirmed
			MyMessageDialogBoxManager dlg = MessageDialogBox.GetComponent<MyMessageDialogBoxManager> ();
			// The text and callback are set on the dialog before it is opened, and the shop screen
			// has already gone back at this point.
			dlg.MessageText = Localization.Get("NoCoin");
			dlg.dialogBoxDelegate = ShowCoinShop;
			GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenDialogBox(MyScreensEnum.MessageDialogBox);


		}
	}

	//Opens the gold store
	private void ShowCoinShop() {
		// This runs only when the message dialog invokes its result delegate.
		GameObject.Find ("GameManager").GetComponent<MyScreensLoader> ().OpenDialogBox (MyScreensEnum.CoinShopDialogBox);
	}

	/// <summary>
	/// The label is read back from the saved value, so it matches what was stored.
	/// </summary>
	void  RefreshCoinText() {
		//Shows on the screen the total amount of gold the user has in Your backpack
		CoinLabel.text = MyPlayerPrefsManager.loadCoin().ToString();
	}

	/// <summary>
	/// Cost per heart falls as packs grow: 250/5 = 50, 490/12 ≈ 40.8, 990/25 = 39.6, 4990/130 ≈
	/// 38.4, 9990/270 = 37 coins.
	/// </summary>
	void  HeartPack1ButtonOnClick(GameObject GO_received) {
		// Every click button Play a sound
		GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();
		//calls the method that will issue the transaction of the purchase of the package with 5 energy
		ExecuteBuyEnergy (250, 5);

	}

	void  HeartPack2ButtonOnClick(GameObject GO_received) {

		GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();
		//calls the method that will issue the transaction of the purchase of the package with 12 energy
		ExecuteBuyEnergy (490, 12);
	}

	void  HeartPack3ButtonOnClick(GameObject GO_received) {

		GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();
		//calls the method that will issue the transaction of the purchase of the package with 25 energy
		ExecuteBuyEnergy (990, 25);
	}

	void  HeartPack4ButtonOnClick(GameObject GO_received) {

		GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();
		//calls the method that will issue the transaction of the purchase of the package with 130 energy
		ExecuteBuyEnergy (4990, 130);
	}

	void  HeartPack5ButtonOnClick(GameObject GO_received) {

		GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();
		//calls the method that will issue the transaction of the purchase of the package with 270 energy
		ExecuteBuyEnergy (9990, 270);
	}

	/// <summary>
	/// Only this handler reads clickDisabled, so a second close click is ignored until OnEnable or
	/// a resume clears the flag.
	/// </summary>
	void CloseButtonOnClick(GameObject GO_received) {

		//if clicks are disabled, abort
		if (clickDisabled)  return;
		//the clicks are disabled
		clickDisabled = true;

		//Play sound clicking
		GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();

		//Find the game manager and call the method to go back to the previous screen 
		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().GoBack();

	}
}
