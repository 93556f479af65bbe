/*
 * Runs the end-of-game popup. Each time it is enabled it plays the end-game sound and records the
 * game as solved, with no prior check and no coins. Next plays a click, goes back a screen and
 * calls dialogBoxDelegate; clickDisabled, cleared only by OnEnable, makes that happen once per
 * showing.
 */
using UnityEngine;

public class MyEndGameDialogBoxManager : MonoBehaviour {

	//Popup fields
	public UnityEngine.GameObject NextButton;
	private bool clickDisabled;

	public MyQuestionManager QuestionManager;

	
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
		
		GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundEndGame();
		//Save to the DB
		QuestionManager.SaveNewSolvedGameToDB();


		clickDisabled = false;
	}
	
	
	public void NextButtonOnClick(GameObject go) {
		if (clickDisabled) {
			return;
		}

		clickDisabled = true;

		GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();
		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().GoBack();
		dialogBoxDelegate();
	}
}
