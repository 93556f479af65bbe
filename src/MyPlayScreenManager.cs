/*
 * Drives the four-image question screen. Each time it is enabled it credits regenerated hearts,
 * refreshes the labels, reads the saved category, stage and level, loads that question and shows
 * its four textures. The player toggles at most one image and presses verify. A right answer opens
 * the end-level dialog, whose callback can chain on through the end-stage, end-category and
 * end-game dialogs. A wrong answer costs a heart. Hearts regenerate through a once-per-second
 * InvokeRepeating countdown, whose starting value SetTimer derives from the timestamp kept in
 * player prefs.
 */
using UnityEngine;

public class MyPlayScreenManager : MonoBehaviour {
    public UILabel CoinLabel;
    public UILabel CategoryLabel;
    public UILabel LevelLabel;
    public UILabel HeartTimeLabel;
    public UILabel HeartCountLabel;
    public GameObject HeartButton;
    public GameObject QuestionImagesFrame;
    public GameObject QuestionImage1, QuestionImage2, QuestionImage3, QuestionImage4;
    public GameObject QuestionImage1Frame, QuestionImage2Frame, QuestionImage3Frame , QuestionImage4Frame;
    public GameObject QuestionImage1Check, QuestionImage2Check, QuestionImage3Check, QuestionImage4Check;
    public GameObject VerifyAnswerButton;
    public GameObject MessageDialogBox;
    public GameObject EndLevelDialogBox;
    public GameObject EndStageDialogBox;
    public GameObject EndCategoryDialogBox;
    public GameObject EndGameDialogBox;
    public GameObject WrongAnswerDialogBox;
    public MyQuestionManager QuestionManager;
    private bool clickDisabled;
    /// <summary>
    /// 0 means no image is picked. Values 1 to 4 name the picked image and are compared with
    /// QuestionManager.answerimagenumber.
    /// </summary>
    private int selectedImage;

    /// <summary>
    /// Seconds left until the next free heart. HeartTimeCount counts it down, and SetTimer
    /// recomputes it from the saved timestamp.
    /// </summary>
    private int heartTimeCountVar = MyGameConstants.HEART_RECHARGE_TIME_IN_SECONDS;
    
    
    public void restartTimerTask() {
        // Calls HeartTimeCount by name every second, starting after one second. SetTimer cancels
        // any earlier repeat before calling this, so only one countdown ticks.
        InvokeRepeating("HeartTimeCount", 1f, 1f);
    }

    public void HeartTimeCount() {
        // With 125 seconds left the label reads [2:05]. The label shows the value from before this
        // tick's decrement.
        int seconds = heartTimeCountVar % 60;
        int minutes = heartTimeCountVar / 60;
        HeartTimeLabel.text = string.Format("[{0:0}:{1:00}]", minutes, seconds);
        // At zero, one heart is added and the timestamp is saved as now, so the next heart is
        // timed from this moment. The countdown restarts at the full recharge time, and the repeat
        // stops once the count reaches MAX_HEART.
        if (heartTimeCountVar <= 0) {
            int newEnergy = MyPlayerPrefsManager.loadHeart() + 1;
            MyPlayerPrefsManager.saveHeart(newEnergy);
            MyPlayerPrefsManager.saveLastFreeHeartDateTime();
            heartTimeCountVar = MyGameConstants.HEART_RECHARGE_TIME_IN_SECONDS;
            if (newEnergy >= MyGameConstants.MAX_HEART) {
                CancelInvoke();
            }
            RefreshHeartLabel();
        } else {
            heartTimeCountVar -= 1;
        }
    }

    private void RefreshHeartLabel() {
        int currentEnergy = MyPlayerPrefsManager.loadHeart();
        HeartCountLabel.text = currentEnergy.ToString();
        // At or above the cap, the max text replaces the countdown. Below it, the timer label is
        // left for HeartTimeCount to update.
        if (currentEnergy >= MyGameConstants.MAX_HEART) {
            HeartTimeLabel.text = MyGameConstants.MAX_HEART_TEXT;
        }
    }

    public void StopTimerAndSetMaxText() {
        CancelInvoke();
        HeartCountLabel.text = MyPlayerPrefsManager.loadHeart().ToString();
        HeartTimeLabel.text = MyGameConstants.MAX_HEART_TEXT;
    }

    /// <summary>
    /// Credits hearts earned while away: each whole recharge period since the saved timestamp adds
    /// one heart, up to MAX_HEART. With a 300-second recharge and 700 seconds elapsed, two hearts
    /// are added and the timestamp is saved as now. seconds is then read again as about 0, so the
    /// countdown starts at 300. With 120 seconds elapsed, no heart is added and the countdown
    /// starts at 180.
    /// </summary>
    public void SetTimer() {
        long seconds = MyPlayerPrefsManager.secondsFromLastFreeEnergy();
        int timesEnergySpent;
        try {
            timesEnergySpent = (int)(seconds / MyGameConstants.HEART_RECHARGE_TIME_IN_SECONDS);
        } catch (System.Exception) {
            timesEnergySpent = MyGameConstants.MAX_HEART;
        }
        int currentEnergy = MyPlayerPrefsManager.loadHeart();

        if (timesEnergySpent >= 1) {
            // Only a count at or below the cap is topped up; a count already above it is saved
            // unchanged.
            if (currentEnergy <= MyGameConstants.MAX_HEART) {
                int soma = timesEnergySpent + currentEnergy;
                if (soma >= MyGameConstants.MAX_HEART) {
                    currentEnergy = MyGameConstants.MAX_HEART;
                } else {
                    currentEnergy += timesEnergySpent;
                }
            }
            MyPlayerPrefsManager.saveHeart(currentEnergy);
            MyPlayerPrefsManager.saveLastFreeHeartDateTime();
            seconds = MyPlayerPrefsManager.secondsFromLastFreeEnergy();
        }

        // Only below the cap does a countdown start, set to whatever remains of the current
        // recharge period.
        if (currentEnergy < MyGameConstants.MAX_HEART) {
            heartTimeCountVar = MyGameConstants.HEART_RECHARGE_TIME_IN_SECONDS - (int)(seconds % MyGameConstants.HEART_RECHARGE_TIME_IN_SECONDS);
            CancelInvoke();
            restartTimerTask();
        }
    }

    void Start(){
    }

    /// <summary>
    /// Order matters here. SetTimer saves any earned hearts before RefreshHeartLabel reads them,
    /// and StartQuestion then loads the level stored in player prefs.
    /// </summary>
    void OnEnable () {
        SetTimer();
        RefreshHeartLabel();
        RefreshCoinText();
        StartQuestion();
    }

    void OnDisable () {
        // Stops the countdown while the screen is hidden. OnEnable rebuilds it from the saved
        // timestamp, so time spent away still counts.
        CancelInvoke();
    }

    void Awake () {
        Debug.Log("MyPlayScreenManager Awake");
        UIEventListener.Get (QuestionImage1Frame).onClick = QuestionImage1FrameOnClick;
        UIEventListener.Get (QuestionImage2Frame).onClick = QuestionImage2FrameOnClick;
        UIEventListener.Get (QuestionImage3Frame).onClick = QuestionImage3FrameOnClick;
        UIEventListener.Get (QuestionImage4Frame).onClick = QuestionImage4FrameOnClick;
        UIEventListener.Get (HeartButton).onClick = HeartButtonOnClick;
        UIEventListener.Get (VerifyAnswerButton).onClick = VerifyAnswerButtonOnClick;
        QuestionImage1Check.SetActive(false);
        QuestionImage2Check.SetActive(false);
        QuestionImage3Check.SetActive(false);
        QuestionImage4Check.SetActive(false);
    }

    void HeartButtonOnClick(GameObject receivedObj){
        GameObject.Find("SoundManager").GetComponent<MySoundManager> ().PlaySoundClick ();
        GameObject.Find ("GameManager").GetComponent<MyScreensLoader> ().OpenDialogBox (MyScreensEnum.HeartShopDialogBox);
        
    }

    /// <summary>
    /// Checks run in this order. Having no hearts blocks any answer, then a missing selection asks
    /// for one, then the choice is compared with the answer. Only a wrong answer spends a heart.
    /// </summary>
    void VerifyAnswerButtonOnClick(GameObject receivedObj){
        GameObject.Find("SoundManager").GetComponent<MySoundManager> ().PlaySoundClick ();
        int heart = MyPlayerPrefsManager.loadHeart();

        if (heart <= 0) {
            ShowNoHeartDialogBox();
        } else if (selectedImage == 0) {
            MyMessageDialogBoxManager dialog = MessageDialogBox.GetComponent<MyMessageDialogBoxManager>();
            dialog.MessageText = Localization.Get("SelectAnImage");
            // The message dialog is shared, so this clears a callback left by an earlier use, such
            // as ShowHeartShop. Closing the dialog then only goes back.
            dialog.dialogBoxDelegate = null;
            GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenDialogBox(MyScreensEnum.MessageDialogBox);
        } else if(selectedImage == QuestionManager.answerimagenumber) {
           ShowEndLevelDialogBox();
        } else {
            // Dropping from a full count starts the recharge clock now. Below the cap the clock is
            // already running, and its timestamp is kept.
            if (heart == MyGameConstants.MAX_HEART) {
                MyPlayerPrefsManager.saveLastFreeHeartDateTime();
            }
            MyPlayerPrefsManager.saveHeart(heart - 1);
            SetTimer();
            RefreshHeartLabel();
            ShowWrongAnswerDialogBox();
        }
    }

    void ShowNoHeartDialogBox () {
        MyMessageDialogBoxManager dialog = MessageDialogBox.GetComponent<MyMessageDialogBoxManager>();
        dialog.MessageText = Localization.Get("NoHeart");
        // On close, the dialog first goes back and then runs this callback, which opens the heart
        // shop.
        dialog.dialogBoxDelegate = ShowHeartShop;
        GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenDialogBox(MyScreensEnum.MessageDialogBox);
    }

    void ShowWrongAnswerDialogBox () {
        GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenDialogBox(MyScreensEnum.WrongAnswerDialogBox);
    }

    /// <summary>
    /// Clicking the selected image clears the choice. Clicking any other image selects it and hides
    /// the other checks, so at most one check shows. The other three frame handlers follow the same
    /// pattern.
    /// </summary>
    void QuestionImage1FrameOnClick(GameObject receivedObj){
        GameObject.Find("SoundManager").GetComponent<MySoundManager> ().PlaySoundClick ();
        if (selectedImage == 1) {
            QuestionImage1Check.SetActive(false);
            selectedImage = 0;
        } else {
            QuestionImage1Check.SetActive(true);
            QuestionImage2Check.SetActive(false);
            QuestionImage3Check.SetActive(false);
            QuestionImage4Check.SetActive(false);
            selectedImage = 1;
        }
    }

    void QuestionImage2FrameOnClick(GameObject receivedObj){
        GameObject.Find("SoundManager").GetComponent<MySoundManager> ().PlaySoundClick ();
        if (selectedImage == 2) {
            QuestionImage2Check.SetActive(false);
            selectedImage = 0;
        } else {
            QuestionImage1Check.SetActive(false);
            QuestionImage2Check.SetActive(true);
            QuestionImage3Check.SetActive(false);
            QuestionImage4Check.SetActive(false);
            selectedImage = 2;
        }
    }

    void QuestionImage3FrameOnClick(GameObject receivedObj){
        GameObject.Find("SoundManager").GetComponent<MySoundManager> ().PlaySoundClick ();
        if (selectedImage == 3) {
            QuestionImage3Check.SetActive(false);
            selectedImage = 0;
        } else {
            QuestionImage1Check.SetActive(false);
            QuestionImage2Check.SetActive(false);
            QuestionImage3Check.SetActive(true);
            QuestionImage4Check.SetActive(false);
            selectedImage = 3;
        }
    }

    void QuestionImage4FrameOnClick(GameObject receivedObj){
        GameObject.Find("SoundManager").GetComponent<MySoundManager> ().PlaySoundClick ();
        if (selectedImage == 4) {
            QuestionImage4Check.SetActive(false);
            selectedImage = 0;
        } else {
            QuestionImage1Check.SetActive(false);
            QuestionImage2Check.SetActive(false);
            QuestionImage3Check.SetActive(false);
            QuestionImage4Check.SetActive(true);
            selectedImage = 4;
        }
    }

    /// <summary>
    /// The saved values come from player prefs, where a stored 0 reads as 1, so a first run plays
    /// 1-1-1. The level is recorded as last played before the question loads.
    /// </summary>
    void StartQuestion() {
        clickDisabled = true;
        int category = MyPlayerPrefsManager.loadCategoryToPlay();
        int stage = MyPlayerPrefsManager.loadStageToPlay();
        int level = MyPlayerPrefsManager.loadLevelToPlay();

        RefreshCategoryText();
        RefreshLevelText();

        MyDatabaseManager.SaveLastPlayLevelToDB(category, stage, level);

        QuestionManager.loadQuestion(category, stage, level);
        showQuestion();
        ShowQuestionAnimation();
    }

    void ShowQuestionAnimation () {
        // The zero-length tween sets the frame's scale to zero at once, so the 0.8 second bounce
        // always grows from nothing.
        TweenScale ts = TweenScale.Begin(QuestionImagesFrame, 0, new Vector3(0,0,0));
        ts.Play(true);
        ts = TweenScale.Begin(QuestionImagesFrame, 0.8f, new Vector3(1,1,1));       
        ts.method = UITweener.Method.BounceIn;
        ts.delay = 0f;
        ts.Play(true);
    }

    /// <summary>
    /// Clears the previous selection, then loads the four textures from Resources. For example,
    /// image 12 gives Textures/img12_1 through Textures/img12_4, and a texture that is not found
    /// leaves its image empty.
    /// </summary>
    void showQuestion () {
        selectedImage = 0;
        QuestionImage1Check.SetActive(false);
        QuestionImage2Check.SetActive(false);
        QuestionImage3Check.SetActive(false);
        QuestionImage4Check.SetActive(false);
        string imagetoLoadFolder = "Textures/";
        string imagetoLoad1 = imagetoLoadFolder + "img" + QuestionManager.image + "_1";
        string imagetoLoad2 = imagetoLoadFolder + "img" + QuestionManager.image + "_2";
        string imagetoLoad3 = imagetoLoadFolder + "img" + QuestionManager.image + "_3";
        string imagetoLoad4 = imagetoLoadFolder + "img" + QuestionManager.image + "_4";

        Texture2D t;
        UITexture myTexture;
        
        t = (Texture2D)Resources.Load(imagetoLoad1);
        myTexture = QuestionImage1.GetComponent<UITexture>();
        myTexture.mainTexture = t;

        t = (Texture2D)Resources.Load(imagetoLoad2);
        myTexture = QuestionImage2.GetComponent<UITexture>();
        myTexture.mainTexture = t;
        
        t = (Texture2D)Resources.Load(imagetoLoad3);
        myTexture = QuestionImage3.GetComponent<UITexture>();
        myTexture.mainTexture = t;
        
        t = (Texture2D)Resources.Load(imagetoLoad4);
        myTexture = QuestionImage4.GetComponent<UITexture>();
        myTexture.mainTexture = t;
    }

    void ShowEndLevelDialogBox () {
        MyEndLevelDialogBoxManager dialog = EndLevelDialogBox.GetComponent<MyEndLevelDialogBoxManager>();
        dialog.dialogBoxDelegate = SelectNextLevel;
        GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenDialogBox(MyScreensEnum.EndLevelDialogBox);
    }

    /// <summary>
    /// There are three outcomes. If every level of the stage is solved and
    /// VerifyIfSolvedStageFromDB returns false, the end-stage dialog opens. Otherwise, if the
    /// current level is the last one or beyond, the screen goes back. Otherwise the next level is
    /// saved and started on this same screen. For example, with 10 levels, 7 solved and level 4
    /// playing, level 5 starts. The first two branches store level 1 as last played.
    /// </summary>
    void SelectNextLevel() {
        int numberOfLevels = MyDatabaseManager.LoadNumberOfLevelsFromDB(QuestionManager.category, QuestionManager.stage);
        int numberOfSolvedLevels = MyDatabaseManager.GetNumberOfSolvedLevelFromDB(QuestionManager.category, QuestionManager.stage);

        if(numberOfSolvedLevels >= numberOfLevels && !QuestionManager.VerifyIfSolvedStageFromDB() ){ //Stage Finished
            MyDatabaseManager.SaveLastPlayLevelToDB(QuestionManager.category, QuestionManager.stage, 1);
            ShowEndStageDialogBox();
        } else if (numberOfLevels <= QuestionManager.level ) {//Already played last level
            MyDatabaseManager.SaveLastPlayLevelToDB(QuestionManager.category, QuestionManager.stage, 1);
            GameObject.Find("GameManager").GetComponent<MyScreensLoader>().GoBack();
        }else { //move to next level
            MyDatabaseManager.SaveLastPlayLevelToDB(QuestionManager.category, QuestionManager.stage, QuestionManager.level + 1);
            MyPlayerPrefsManager.saveLevelToPlay(QuestionManager.level + 1);
            StartQuestion();
        }
    }

    void ShowEndStageDialogBox () {
        MyEndStageDialogBoxManager dialog = EndStageDialogBox.GetComponent<MyEndStageDialogBoxManager>();
        dialog.dialogBoxDelegate = SelectNextStage;
        GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenDialogBox(MyScreensEnum.EndStageDialogBox);
    }

    /// <summary>
    /// The same test one level up: if all stages are solved and VerifyIfSolvedGameFromDB returns
    /// false, the end-category dialog opens; otherwise the stage chooser opens.
    /// </summary>
    void SelectNextStage() {
        int numberOfStages = MyDatabaseManager.LoadNumberOfStagesFromDB(QuestionManager.category);
        int numberOfSolvedStages = MyDatabaseManager.GetNumberOfSolvedStagesFromDB(QuestionManager.category);

        if(numberOfSolvedStages >= numberOfStages && !QuestionManager.VerifyIfSolvedGameFromDB()){ //Category Finished
            ShowEndCategoryDialogBox();
        } else { //move to next Stage
            GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenSpecificScreen(MyScreensEnum.ChooseStageScreen);
        }
    }

    void ShowEndCategoryDialogBox () {
        MyEndCategoryDialogBoxManager dialog = EndCategoryDialogBox.GetComponent<MyEndCategoryDialogBoxManager>();
        dialog.dialogBoxDelegate = SelectNextCategory;
        GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenDialogBox(MyScreensEnum.EndCategoryDialogBox);
    }

    void SelectNextCategory() {
        int numberOfCategories = MyDatabaseManager.LoadNumberOfCategoriesFromDB();
        int numberOfSolvedCategories = MyDatabaseManager.GetNumberOfSolvedCategoriesFromDB();

        // If all categories are solved and VerifyIfSolvedGameFromDB returns false, the end-game
        // dialog opens; otherwise the category chooser opens.
        if(numberOfSolvedCategories >= numberOfCategories && !QuestionManager.VerifyIfSolvedGameFromDB()){ //Game Finished
            ShowEndGameDialogBox();
        } else { //move to next category
            GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenSpecificScreen(MyScreensEnum.ChooseCategoryScreen);
        }
    }

    void ShowEndGameDialogBox () {
        MyEndGameDialogBoxManager dialog = EndGameDialogBox.GetComponent<MyEndGameDialogBoxManager>();
        dialog.dialogBoxDelegate = SelectNextGame;
        GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenDialogBox(MyScreensEnum.EndGameDialogBox);
    }

    void SelectNextGame() {
        GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenSpecificScreen(MyScreensEnum.StartScreen);
    }

    void ShowCoinShop () {
        GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenDialogBox(MyScreensEnum.CoinShopDialogBox);
    }

    void ShowHeartShop () {
        GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenDialogBox(MyScreensEnum.HeartShopDialogBox);
    }

    void RefreshCategoryText() {
        CategoryLabel.text = Localization.Get("AppName");
    }

    void RefreshLevelText() {
        // Shows stage and level, for example "Level: 2-5" with the word localized. The category is
        // not part of this label.
        LevelLabel.text = Localization.Get("Level") + ": " + MyPlayerPrefsManager.loadStageToPlay() + "-" + MyPlayerPrefsManager.loadLevelToPlay();
    }

    void RefreshCoinText() {
        CoinLabel.text = MyPlayerPrefsManager.loadCoin().ToString();
    }
}
