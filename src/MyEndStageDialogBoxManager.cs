/*
 * Runs the end-of-stage popup in the same way as the end-of-category one, with COIN_SOLVE_STAGE.
 * OnEnable records the stage and credits coins only when VerifyIfSolvedStageFromDB reports it
 * unsolved, otherwise zero. Next starts CoinAnimation, which counts the top-bar label up as a coin
 * flies to it four times, then goes back a screen and calls dialogBoxDelegate.
 */
using UnityEngine;
using System.Collections;

public class MyEndStageDialogBoxManager : MonoBehaviour {

	//Popup fields
	public UnityEngine.GameObject NextButton;
	public UILabel LabelCoin;
	public UnityEngine.GameObject Coin;
	public UnityEngine.GameObject Coin_InitialPosition;
	public UnityEngine.GameObject TopBarCoin;
	public UILabel LabelTopBarCoin;

	public MyQuestionManager QuestionManager;
	
	//Useful fields
	private int AmountOfReceivedCoins;
	/// <summary>
	/// Set during OnEnable and again by the first press; only OnEnable clears it, so CoinAnimation
	/// runs at most once per showing.
	/// </summary>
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
		
		GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundEndStage();
		
		if (!QuestionManager.VerifyIfSolvedStageFromDB()) {
			//Save to the DB
			QuestionManager.SaveNewSolvedStageToDB();
			
			AmountOfReceivedCoins = MyGameConstants.COIN_SOLVE_STAGE;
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
		// The screen loader is marked busy and Next is disabled for the whole animation; both are
		// undone just before GoBack is called.
		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().IsBusyCurrentScreenByScreen = true;
		NextButton.GetComponent<UIButton>().isEnabled = false;
		
		if (AmountOfReceivedCoins > 0) {
			int numberOfIterationsAnimation = 4;
			int currentAmountOfCoin = MyPlayerPrefsManager.loadCoin() - AmountOfReceivedCoins;
			// Integer division: 50 coins give 12 per step, so with a saved 950 the start is 900
			// and the label reads 912, 924 and 936.
			int coinsPerAnimation = AmountOfReceivedCoins / numberOfIterationsAnimation;
			
			Transform fromTransform = Coin_InitialPosition.transform;
			
			Coin.SetActive(true);
			Coin_InitialPosition.SetActive(true);
			
			for (int i = 1; i <= numberOfIterationsAnimation; i++) {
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
			
			// This restores the 2 coins the division dropped, so the label ends at 950, matching
			// the saved balance.
			LabelTopBarCoin.text = (currentAmountOfCoin + AmountOfReceivedCoins).ToString();
			
			yield return new WaitForSeconds(0.1f);
		}
		
		NextButton.GetComponent<UIButton>().isEnabled = true;
		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().IsBusyCurrentScreenByScreen = false;
		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().GoBack();
		
		dialogBoxDelegate();
	}
}
