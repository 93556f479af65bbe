/*
 * Runs the end-of-level popup. OnEnable records the level as solved if it is not yet, shows the
 * answer text and image from QuestionManager, and clears the option and solve-hint state; no coins
 * are granted here. Next goes back a screen and calls dialogBoxDelegate once per showing.
 */
using UnityEngine;

public class MyEndLevelDialogBoxManager : MonoBehaviour {

	//Popup fields
	public UnityEngine.GameObject NextButton;
	public UILabel LabelAnswer;
	public UnityEngine.GameObject ImageAnswer;
	

	public MyQuestionManager QuestionManager;
	
	//Useful fields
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

		GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundEndLevel();

		if (!QuestionManager.VerifyIfSolvedLevelFromDB()) {
			//Save to the DB
			QuestionManager.SaveNewSolvedLevelToDB();
		}

		//Present the "answer save" data
		LabelAnswer.text = QuestionManager.answertext;
		string ImagePath;
		string Prefix; 
		string Root;
		
		Root = "Textures/";
		
		//Final Image path
		Prefix = "img" + QuestionManager.image.ToString() + "_" + QuestionManager.answerimagenumber.ToString();
		// With image 3 and answerimagenumber 2 the path is Textures/img3_2, which Resources.Load
		// looks up under a Resources folder.
		ImagePath = Root + Prefix;
		
		//Show the new Level image
		UITexture uitex;
		Texture2D tex = (Texture2D) Resources.Load(ImagePath);
		
		uitex = ImageAnswer.GetComponent<UITexture>();				
		uitex.mainTexture = tex;

		//resets the starting state
		QuestionManager.removeOptionsState();
		// This reset and the option reset before it run only after answertext, image and
		// answerimagenumber have been read above.
		QuestionManager.removeSolveQuestionHint();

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
