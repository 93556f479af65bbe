/*
 * Tests smaller units directly: the option button's look per state, its move and pop-up, the
 * default play prefs, reading the last free heart time under another culture, and category names.
 * The Option helper builds an option with a child UIButton under the play screen.
 */
using System;
using System.Globalization;
using UnityEngine;
using Xunit;

public class RulesTests : GameTest {
	/// <summary>
	/// The UIButton sits on a child named "Button", and the option is parented to the play screen
	/// so that the named destination of Move can be found there.
	/// </summary>
	private static MyOptionButton Option(out UIButton button) {
		GameObject option = new GameObject("Option");
		option.transform.parent = Screen(MyScreensEnum.PlayScreen).transform;
		GameObject child = new GameObject("Button");
		child.transform.parent = option.transform;
		button = child.AddComponent<UIButton>();
		return option.AddComponent<MyOptionButton>();
	}

	[Fact]
	public void OptionLookFollowsItsStateButResetClearsDataOnly() {
		StartGame();
		MyOptionButton option = Option(out UIButton button);
		// HINT_SHOW_LETTER disables the button, SELECTED enables it, and HINT_REMOVE_LETTER
		// shrinks the option to zero scale while keeping it active.
		option.state = MyOptionStatesEnum.HINT_SHOW_LETTER;
		Assert.False(button.isEnabled);
		option.state = MyOptionStatesEnum.SELECTED;
		Assert.True(button.isEnabled);
		Assert.True(option.isSELECTED());
		option.state = MyOptionStatesEnum.HINT_REMOVE_LETTER;
		Assert.Equal(new Vector3(0, 0, 0), option.transform.localScale);
		Assert.True(option.gameObject.activeSelf);

		option.state = MyOptionStatesEnum.HINT_SHOW_LETTER;
		option.id = "7";
		// reset sets NONSELECTED and empties id, but the button stays disabled from the earlier
		// hint state: only the data is cleared.
		option.reset();
		Assert.True(option.isNONSELECTED());
		Assert.Equal("", option.id);
		Assert.False(button.isEnabled);
	}

	[Fact]
	public void OptionMovesToTheNamedChildOfThePlayScreenAndPopsUp() {
		StartGame();
		MyOptionButton option = Option(out _);
		Play.VerifyAnswerButton.transform.position = new Vector3(3, 4, 0);
		option.destinationWhenMove = "VerifyAnswerButton";
		// The position is checked right after Move, so the move to the named child completes
		// within the call here; Popup likewise restores scale 1.
		option.Move(0.3f);
		Assert.Equal(new Vector3(3, 4, 0), option.transform.position);
		option.transform.localScale = new Vector3(0, 0, 0);
		option.Popup(0.3f, 0.1f);
		Assert.Equal(new Vector3(1, 1, 1), option.transform.localScale);
	}

	[Fact]
	public void UnsetCategoryStageAndLevelReadAsOne() {
		// With nothing saved, category, stage and level all load as 1.
		Assert.Equal(1, MyPlayerPrefsManager.loadCategoryToPlay());
		Assert.Equal(1, MyPlayerPrefsManager.loadStageToPlay());
		Assert.Equal(1, MyPlayerPrefsManager.loadLevelToPlay());
		MyPlayerPrefsManager.saveStageToPlay(2);
		Assert.Equal(2, MyPlayerPrefsManager.loadStageToPlay());
	}

	[Fact]
	public void SecondsFromLastFreeEnergyCountFromTheSavedTimeOrStartNow() {
		// With no saved time, 0 seconds is returned and a time is saved; 1799 to 1801 allows for a
		// second boundary.
		Assert.Equal(0, MyPlayerPrefsManager.secondsFromLastFreeEnergy());
		Assert.NotEqual("", MyPlayerPrefsManager.loadLastFreeHeartDateTime());
		PlayerPrefs.SetString("lastFreeHeartDateTime1",
			DateTime.Now.AddSeconds(-1800).ToString("MM-dd-yy HH:mm:ss", CultureInfo.InvariantCulture));
		Assert.InRange(MyPlayerPrefsManager.secondsFromLastFreeEnergy(), 1799, 1801);
		CultureInfo system = CultureInfo.CurrentCulture, device = (CultureInfo)system.Clone();
		// With a "." time separator as the current culture, the saved time is still read and saved
		// in the invariant MM-dd-yy HH:mm:ss form; ParseExact would throw otherwise.
		device.DateTimeFormat.TimeSeparator = ".";
		CultureInfo.CurrentCulture = device;
		Assert.InRange(MyPlayerPrefsManager.secondsFromLastFreeEnergy(), 1799, 1801);
		MyPlayerPrefsManager.saveLastFreeHeartDateTime();
		CultureInfo.CurrentCulture = system;
		DateTime.ParseExact(MyPlayerPrefsManager.loadLastFreeHeartDateTime(), "MM-dd-yy HH:mm:ss",
			CultureInfo.InvariantCulture);
	}

	[Theory]
	[InlineData(2, "Category2")]
	[InlineData(4, "No category")]
	public void CategoryNames(int category, string name) {
		Assert.Equal(name, MyGameConstants.GetCategoryName(category));
	}
}
