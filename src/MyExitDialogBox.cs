/*
 * Two-button exit prompt: both buttons play a click and go back a screen, and Exit then calls
 * Application.Quit, which closes the player but does nothing in the editor.
 */
using UnityEngine;

public class MyExitDialogBox: MonoBehaviour {
	public UnityEngine.GameObject ExitButton;
	public UnityEngine.GameObject BackButton;
	
	void Awake() {
		UIEventListener.Get(ExitButton).onClick = ExitButtonOnClick;
		UIEventListener.Get(BackButton).onClick = BackButtonOnClick;
	}
	
	public void ExitButtonOnClick(GameObject go) {
		GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();
		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().GoBack();
		Application.Quit();
	}
	
	public void BackButtonOnClick(GameObject go) {
		GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();
		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().GoBack();
	}
}
