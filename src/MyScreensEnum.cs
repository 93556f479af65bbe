/// <summary>
/// The screens and dialogs; each names a child of "/UI Root/Camera".
/// </summary>
public enum MyScreensEnum {
	StartScreen,
	ChooseCategoryScreen,
	ChooseStageScreen,
	PlayScreen,
	MessageDialogBox,
	WrongAnswerDialogBox,
	EndLevelDialogBox,
	EndStageDialogBox,
	EndCategoryDialogBox,
	EndGameDialogBox,
	HeartShopDialogBox,
	CoinShopDialogBox,
	ExitDialogBox
}
