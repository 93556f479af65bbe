/*
 * Runs a one-button message box: setting MessageText copies the text into the label. Clicking the
 * close button plays a sound, asks the screens loader to go back, then calls any callback the
 * opener stored in dialogBoxDelegate.
 */
using UnityEngine;

public class MyMessageDialogBoxManager : MonoBehaviour {
    public GameObject CloseButton;
    public UILabel UILabelMessage;
    private string _MessageText;
    public string MessageText {
        get {
            return _MessageText;
        }
        set {
            _MessageText = value;
            UILabelMessage.text = _MessageText;
        }
    }

    public delegate void DialogBoxResultDelegate();

    public DialogBoxResultDelegate dialogBoxDelegate;

    private bool clickDisabled;

    void Awake () {
        clickDisabled = true;
        if(CloseButton != null) {
            UIEventListener.Get(CloseButton).onClick = CloseButtonOnClick;
        }
    }

    void OnEnable () {
        clickDisabled = false;
    }

    void CloseButtonOnClick(GameObject go) {
        if (clickDisabled) {
            return;
        }
        // Set before the sound and navigation so that repeat clicks do nothing until OnEnable
        // clears the flag on the next showing.
        clickDisabled = true;
        GameObject.Find("SoundManager").GetComponent<MySoundManager> ().PlaySoundClick ();
        GameObject.Find("GameManager").GetComponent<MyScreensLoader>().GoBack();
        if(dialogBoxDelegate != null) {
            dialogBoxDelegate();
        }
    }
}
