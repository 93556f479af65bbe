using UnityEngine;

/// <summary>
/// Shown when the whole game is finished; records the solved game on every enable and awards no
/// coins.
/// </summary>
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
	
	
	/// <summary>
	/// Unlike the other dialogs, clickDisabled is not checked here, so repeated clicks each call
	/// GoBack and the delegate.
	/// </summary>
	public void NextButtonOnClick(GameObject go) {
		clickDisabled = true;

		GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();
		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().GoBack();
		dialogBoxDelegate();
	}
}
