/*
 * Plays one clip per game event as a one-shot on the AudioSource of the same object. Each call
 * looks up the AudioSource anew, so one must be on the object before the first call.
 */
using UnityEngine;

/// <summary>
/// Plays each game event's clip through this object's AudioSource.
/// </summary>
public class MySoundManager : MonoBehaviour {
	public AudioClip ClickClip, EndLevelClip, EndStageClip, EndCategoryClip, EndGameClip, CoinDropClip;

	public void PlaySoundClick() {
		GetComponent<AudioSource>().PlayOneShot(ClickClip);
	}

	public void PlaySoundEndLevel() {
		GetComponent<AudioSource>().PlayOneShot(EndLevelClip);
	}

	public void PlaySoundEndStage() {
		GetComponent<AudioSource>().PlayOneShot(EndStageClip);
	}

	public void PlaySoundEndCategory() {
		GetComponent<AudioSource>().PlayOneShot(EndCategoryClip);
	}

	public void PlaySoundEndGame() {
		GetComponent<AudioSource>().PlayOneShot(EndGameClip);
	}

	public void PlaySoundCoinDrop() {
		GetComponent<AudioSource>().PlayOneShot(CoinDropClip);
	}
}
