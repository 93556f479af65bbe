/*
 * Controls one answer-option button on the play screen. Assigning state changes how it looks: it
 * is shown with its button enabled or disabled, or shrunk out of sight. Move and Popup run NGUI
 * tweens that either slide it onto a named slot under the play screen or grow it from zero scale.
 * reset clears the data fields without touching the visuals.
 */
using UnityEngine;
using System.Collections;

public class MyOptionButton : MonoBehaviour {
    public string id;
    public string text = string.Empty; 
    private MyOptionStatesEnum _state;
    [HideInInspector]
    public MyOptionStatesEnum state {
        get {
            return _state;
        }
        set {
            _state = value;
            // Every assignment reruns ChangeState, even one that repeats the current value, so
            // going through this setter keeps the visuals in step with the state.
            ChangeState();
        }
    }
    public string destinationWhenMove;

    private void ChangeState() {
        switch (_state) {
            case MyOptionStatesEnum.HINT_SHOW_LETTER:
                gameObject.SetActive(true);
                // A hint-revealed option stays visible, but its button cannot be pressed.
                gameObject.GetComponentInChildren<UIButton>().isEnabled = false;
                break;

            case MyOptionStatesEnum.HINT_REMOVE_LETTER:
                // The object is scaled to zero rather than deactivated, so it stays active while
                // hidden.
                StartCoroutine(Desactivate());
                break;

            case MyOptionStatesEnum.NONSELECTED:
                gameObject.SetActive(true);
                gameObject.GetComponentInChildren<UIButton>().isEnabled = true;
                break;

            case MyOptionStatesEnum.SELECTED:
                gameObject.SetActive(true);
                gameObject.GetComponentInChildren<UIButton>().isEnabled = true;
                break;

        }
    }

    public void reset() {
        id = string.Empty;
        // Writes the backing field and bypasses the setter, so the object's active flag and the
        // button's enabled flag stay as they were.
        _state = MyOptionStatesEnum.NONSELECTED;
        text = string.Empty;
        destinationWhenMove = string.Empty;
    }

    IEnumerator Desactivate() {
        TweenScale animation = TweenScale.Begin(gameObject, 0.3f, new Vector3(0,0,0));
        animation.style = UITweener.Style.Once;
        animation.delay = 0.01f;
        animation.Play(true);
        yield return new WaitForSeconds(0.3f);
    }

    public bool isSELECTED() {
        if (state == MyOptionStatesEnum.SELECTED) {
            return true;
        } 
        return false; 
    }

    public bool isNONSELECTED() {
        if (state == MyOptionStatesEnum.NONSELECTED) {
            return true;
        }
        return false;
    }

    IEnumerator Move() {
        string pathPlayScreen = "/UI Root/Camera/PlayScreen";
        GameObject playScreen = GameObject.Find(pathPlayScreen);
        Transform[] children = playScreen.GetComponentsInChildren<Transform>();

        foreach (Transform child in children) {
            if (child.name == destinationWhenMove) {
                TweenTransform tween = TweenTransform.Begin(gameObject, 0.3f, gameObject.transform, child.transform);
                tween.delay = 0.01f;
                tween.Play(true);
                break;
            }
        }

        yield return new WaitForSeconds(0.3f);
    }

    public void Move(float tweenSpeed) {
        string pathPlayScreen = "/UI Root/Camera/PlayScreen";
        GameObject playScreen = GameObject.Find(pathPlayScreen);
        Transform[] children = playScreen.GetComponentsInChildren<Transform>();

        // GetComponentsInChildren includes the play screen itself. The first transform whose name
        // equals destinationWhenMove is the target, and with no match nothing moves.
        foreach (Transform child in children) {
            if (child.name == destinationWhenMove) {
                TweenTransform tween = TweenTransform.Begin(gameObject, tweenSpeed , gameObject.transform, child.transform);
                tween.delay = 0.01f;
                tween.Play(true);
                break;
            }
        }
    }

    public void Popup(float tweenSpeed, float tweenDelay) {
        // The zero-length tween sets the scale to zero first, so the second tween always grows the
        // object from nothing to full size after tweenDelay.
        TweenScale animation = TweenScale.Begin(gameObject, 0.0f, new Vector3(0, 0, 0));
        animation = TweenScale.Begin(gameObject, tweenSpeed, new Vector3(1, 1, 1));
        animation.delay = tweenDelay;
        animation.Play(true);
    }
}
