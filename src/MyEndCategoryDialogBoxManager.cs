/*
 * Runs the end-of-category popup. OnEnable records the category as solved and adds
 * COIN_SOLVE_CATEGORY to the saved coin balance only when VerifyIfSolvedCategoryFromDB reports it
 * unsolved; a repeat showing grants zero. Next starts CoinAnimation. CoinAnimation counts the
 * top-bar label up while a coin flies to it four times, then goes back a screen and calls
 * dialogBoxDelegate. AmountOfReceivedCoins carries the grant from OnEnable to the animation, and
 * clickDisabled lets a press start it once per showing.
 */
using UnityEngine;
using System.Collections;
using Prime31;

public class MyEndCategoryDialogBoxManager : MonoBehaviour {

	//Popup fields
	public UnityEngine.GameObject NextButton;
	public UILabel LabelCoin;
	public UnityEngine.GameObject Coin;
	public UnityEngine.GameObject Coin_InitialPosition;
	public UnityEngine.GameObject TopBarCoin;
	public UILabel LabelTopBarCoin;

	public MyQuestionManager QuestionManager;

	private int AmountOfReceivedCoins;
	private bool clickDisabled;



	//Event delegate
	public delegate void DialogBoxResultDelegate();
	public DialogBoxResultDelegate dialogBoxDelegate;
	
	void Awake() {
		if (NextButton != null) {
			UIEventListener.Get(NextButton).onClick = NextButtonOnClick;
		}
	}
	
	void OnEnable() {
		clickDisabled = true;
		NextButton.GetComponent<UIButton>().isEnabled = true;

		GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundEndCategory();

		if (!QuestionManager.VerifyIfSolvedCategoryFromDB()) {
			//Save to the DB
			QuestionManager.SaveNewSolvedCategoryToDB();

			AmountOfReceivedCoins = MyGameConstants.COIN_SOLVE_CATEGORY;
			// The balance is saved before any animation runs; CoinAnimation later recovers the old
			// balance by subtracting AmountOfReceivedCoins from the saved one.
			MyPlayerPrefsManager.saveCoin(MyPlayerPrefsManager.loadCoin() + AmountOfReceivedCoins);
			LabelCoin.text = AmountOfReceivedCoins.ToString();
		} else {
			LabelCoin.text = "0";
			AmountOfReceivedCoins = 0;
		}

		clickDisabled = false;
	}
	
	
	public void NextButtonOnClick(GameObject go) {
		if (clickDisabled) {
			return;
		}

		clickDisabled = true;
		GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();

		StartCoroutine(CoinAnimation());	
	}
	
	IEnumerator CoinAnimation() {
		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().IsBusyCurrentScreenByScreen = true;
		NextButton.GetComponent<UIButton>().isEnabled = false;

		if (AmountOfReceivedCoins > 0) {
			int numberOfIterationsAnimation = 4;
			int currentAmountOfCoin = MyPlayerPrefsManager.loadCoin() - AmountOfReceivedCoins;
			// With 100 coins and a saved balance of 1000, the start is 900 and each step adds 25,
			// so the label reads 925, 950 and 975 on the first three steps.
			int coinsPerAnimation = AmountOfReceivedCoins / numberOfIterationsAnimation;

			Transform fromTransform = Coin_InitialPosition.transform;
			
			Coin.SetActive(true);
			Coin_InitialPosition.SetActive(true);

			for (int i = 1; i <= numberOfIterationsAnimation; i++) {
				// A zero-length tween snaps the coin back to its start, then a 0.24 s tween flies
				// it to the top-bar coin; the 0.241 s wait lets each flight end before the next
				// snap.
				TweenTransform.Begin(Coin, 0.0f, fromTransform);
				TweenTransform.Begin(Coin, 0.24f, fromTransform, TopBarCoin.transform);
				GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundCoinDrop();
				
				if (i < numberOfIterationsAnimation) {
					LabelTopBarCoin.text = (currentAmountOfCoin + (i * coinsPerAnimation)).ToString();
				}
				
				yield return new WaitForSeconds(0.241f);
			}

			Coin.SetActive(false);
			Coin_InitialPosition.SetActive(false);

			// The label is set from the full grant rather than the last step, so any remainder
			// dropped by the integer division still shows: 1000 in the example.
			LabelTopBarCoin.text = (currentAmountOfCoin + AmountOfReceivedCoins).ToString();

			yield return new WaitForSeconds(0.1f);
		}

		NextButton.GetComponent<UIButton>().isEnabled = true;
		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().IsBusyCurrentScreenByScreen = false;
		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().GoBack();
		dialogBoxDelegate();
	}
}
