using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Opens and closes the screens, the children of "/UI Root/Camera" named after MyScreensEnum, and
/// keeps the open ones in order, the top one last. It is also the game's start.
/// </summary>
public class MyScreensLoader : MonoBehaviour {
	public UILabel ToastLabel;
	/// <summary>
	/// Set by a screen while it animates; the back key does nothing meanwhile.
	/// </summary>
	[HideInInspector]
	public bool IsBusyCurrentScreenByScreen;
	private readonly List<GameObject> openScreens = new List<GameObject>();

	void Awake() {
		if (MyPlayerPrefsManager.loadZeroIfFirstTime() == 0) {
			MyPlayerPrefsManager.saveCoin(MyGameConstants.COIN_FIRST_TIME);
			MyPlayerPrefsManager.saveHeart(MyGameConstants.MAX_HEART);
			MyPlayerPrefsManager.saveZeroIfFirstTime(1);
		}
		MyDatabaseManager.PrepareDatabases();
	}

	void Start() {
		OpenSpecificScreen(MyScreensEnum.PlayScreen);
	}

	void Update() {
		if (Input.GetKeyDown(KeyCode.Escape) && !IsBusyCurrentScreenByScreen) {
			if (openScreens.Count > 1) {
				GoBack();
			} else {
				OpenDialogBox(MyScreensEnum.ExitDialogBox);
			}
		}
	}

	/// <summary>
	/// Closes every open screen and opens this one alone.
	/// </summary>
	public void OpenSpecificScreen(MyScreensEnum screen) {
		while (openScreens.Count > 0) {
			CloseTopScreen();
		}
		OpenDialogBox(screen);
	}

	/// <summary>
	/// Opens the dialog over what is open.
	/// </summary>
	public void OpenDialogBox(MyScreensEnum dialogBox) {
		GameObject screen = GameObject.Find("/UI Root/Camera").transform.Find(dialogBox.ToString()).gameObject;
		openScreens.Add(screen);
		screen.SetActive(true);
	}

	/// <summary>
	/// Closes the top screen; the last open one stays.
	/// </summary>
	public void GoBack() {
		if (openScreens.Count > 1) {
			CloseTopScreen();
		}
	}

	private void CloseTopScreen() {
		GameObject screen = openScreens[openScreens.Count - 1];
		openScreens.RemoveAt(openScreens.Count - 1);
		screen.SetActive(false);
	}

	public void OpenToastMessage(string text) {
		StartCoroutine(ShowToast(text));
	}

	IEnumerator ShowToast(string text) {
		ToastLabel.text = text;
		ToastLabel.gameObject.SetActive(true);
		yield return new WaitForSeconds(2f);
		ToastLabel.gameObject.SetActive(false);
	}
}
