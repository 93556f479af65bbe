/*
 * Static wrapper around PlayerPrefs that gives each saved setting a load and save pair under a
 * fixed key. A missing key reads as 0 or an empty string. Category, stage and level map a stored 0
 * to 1. The heart timestamp is stored as local time in a fixed text format, which
 * secondsFromLastFreeEnergy parses back to measure elapsed seconds.
 */
using UnityEngine;
using System;
using System.Globalization;

public class MyPlayerPrefsManager {
    
    public static string loadLastVideoDateTime() {
        return PlayerPrefs.GetString("lastVideoDateTime");
    }

    public static void saveLastVideoDateTime(string value) {
        PlayerPrefs.SetString("lastVideoDateTime", value);
    }

    public static int loadVideoPlayTimes() {
        return PlayerPrefs.GetInt("videoPlayTimes");
    }
    
    public static void saveVideoPlayTimes(int value) {
        PlayerPrefs.SetInt("videoPlayTimes", value);
    }

    public static int loadZeroIfFirstTime() {
        return PlayerPrefs.GetInt("zeroIfFirstTime");
    }
    
    public static void saveZeroIfFirstTime(int value) {
        PlayerPrefs.SetInt("zeroIfFirstTime", value);
    }

    public static string loadBundleVersion() {
        return PlayerPrefs.GetString("bundleVersion");
    }

    public static void saveBundleVersion(string value) {
        PlayerPrefs.SetString("bundleVersion", value);
    }

    public static string loadLastFreeCoinDateTime() {
        return PlayerPrefs.GetString("lastFreeCoinDateTime");
    }

    public static void saveLastFreeCoinDateTime(string value) {
        PlayerPrefs.SetString("lastFreeCoinDateTime", value);
    }

    public static int loadCoin() {
        return PlayerPrefs.GetInt("coin");
    }

    public static void saveCoin(int value) {
        PlayerPrefs.SetInt("coin", value);
    }

    public static string loadLastFreeHeartDateTime() {
        // Empty until the first save; secondsFromLastFreeEnergy then saves the current time and
        // measures from it.
        return PlayerPrefs.GetString("lastFreeHeartDateTime1");
     }
 
    public static void saveLastFreeHeartDateTime() {
        // The same format and culture must be used here and in secondsFromLastFreeEnergy, or
        // ParseExact will fail. The format keeps only two year digits and no time zone.
        string format = "MM-dd-yy HH:mm:ss";
        // Stores local wall-clock time truncated to whole seconds.
        string dtString = DateTime.Now.ToString(format, CultureInfo.InvariantCulture);
        PlayerPrefs.SetString("lastFreeHeartDateTime1", dtString);
    }

    public static int loadHeart() {
        return PlayerPrefs.GetInt("heart");
    }

    public static void saveHeart(int value) {
        PlayerPrefs.SetInt("heart", value);
    }

    /// <summary>
    /// Returns the whole seconds between the saved heart timestamp and now. Ticks are divided by
    /// 10000 to get milliseconds and then by 1000 to get seconds. For example, a save at 10:00:00
    /// and a current time of 10:05:30 on the same day give 330.
    /// </summary>
    public static long secondsFromLastFreeEnergy() {    
        try {
            DateTime dtA;
            DateTime dtB;
            string format = "MM-dd-yy HH:mm:ss";
            String s = loadLastFreeHeartDateTime();
            // With no timestamp yet, the first call saves now, so it returns 0 and the recharge
            // clock starts from this moment.
            if(s.Equals(String.Empty)) {
                saveLastFreeHeartDateTime();
                s = loadLastFreeHeartDateTime();
            }
            dtB = DateTime.ParseExact(s, format, CultureInfo.InvariantCulture);

            String dtString;
            DateTime dtNow = DateTime.Now;       
            dtString = dtNow.ToString(format, CultureInfo.InvariantCulture);
            // Passing now through the same format drops the fraction of a second, so both ends are
            // compared at whole-second precision.
            dtA = DateTime.ParseExact(dtString, format, CultureInfo.InvariantCulture);
    
            // Abs means a saved time later than now also counts as elapsed, for example after the
            // device clock moves back.
            return System.Math.Abs((dtA.Ticks/10000 - dtB.Ticks/10000) / 1000);
        } catch (System.Exception) {
            // Any failure counts as no time elapsed, so SetTimer credits no hearts.
            return 0;
        }
    }

    public static int loadCategoryToPlay() {
        int categoryToPlay = PlayerPrefs.GetInt("categoryToPlay");
        // GetInt returns 0 for a missing key, so a value that was never saved reads as 1. A saved
        // 0 also reads as 1, and stage and level work the same way.
        if(categoryToPlay == 0) { //Category begins at 1
            return 1;
        } else {
            return categoryToPlay;
        }
    }

    public static void saveCategoryToPlay(int value) {
        PlayerPrefs.SetInt("categoryToPlay", value);
    }

    public static int loadStageToPlay() {
        int stageToPlay = PlayerPrefs.GetInt("stageToPlay");
        if (stageToPlay == 0) { //Stage begins at 1
            return 1;
        } else {
            return stageToPlay;
        }
    }

    public static void saveStageToPlay(int value) {
        PlayerPrefs.SetInt("stageToPlay", value);
    }

    public static int loadLevelToPlay() {
        int levelToPlay = PlayerPrefs.GetInt("levelToPlay");
        if(levelToPlay == 0) { //Level begins at 1
            return 1;
        } else {
            return levelToPlay;
        }
    }

    public static void saveLevelToPlay(int value) {
        PlayerPrefs.SetInt("levelToPlay", value);
    }

    public static string loadLanguage() {
        return PlayerPrefs.GetString("userLanguage");
    }

    public static void saveLanguage (string value) {
        PlayerPrefs.SetString("userLanguage", value);
    }

    public static int loadShowHintSetting() {
        return PlayerPrefs.GetInt("showHint");
    }

    public static void saveShowHintSetting (int value) {
        PlayerPrefs.SetInt("showHint", value);
    }

    public static int loadSoundVolume() {
        return PlayerPrefs.GetInt("soundVolume");
    }

    public static void saveSoundVolume (int value) {
        PlayerPrefs.SetInt("soundVolume", value);
    }

    public static int loadCountForInterstitial() {
        return PlayerPrefs.GetInt("countForInterstitial");
    }

    public static void saveCountForInterstitial (int value) {
        PlayerPrefs.SetInt("countForInterstitial", value);
    }

    public static int loadAdFree() {
        return PlayerPrefs.GetInt("adFree");
    }

    public static void saveAdFree (int value) {
        PlayerPrefs.SetInt("adFree", value);
    }

    public static int loadIfSharedAppUsingFacebook() {
        return PlayerPrefs.GetInt("ifSharedAppUsingFacebook");
    }

    public static void saveIfSharedAppUsingFacebook (int value) {
        PlayerPrefs.SetInt("ifSharedAppUsingFacebook", value);
    }   

    public static int loadIfLikedUsUsingFacebook() {
        return PlayerPrefs.GetInt("ifLikedUsUsingFacebook");
    }

    public static void saveIfLikedUsUsingFacebook (int value) {
        PlayerPrefs.SetInt("ifLikedUsUsingFacebook", value);
    }

    public static int loadIfRateApp() {
        return PlayerPrefs.GetInt("rateApp");
    }

    public static void saveIfRateApp (int value) {
        PlayerPrefs.SetInt("rateApp", value);
    }
}
