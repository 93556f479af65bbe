/*
 * Holds the game's fixed settings as static members: app identity, heart limits, ad network ids,
 * coin prices and rewards, store and page addresses, template switches, language and font choices,
 * object id prefixes and database file names. The const members are fixed at compile time. The
 * static fields are read at run time and can be reassigned while the game runs. GetCategoryName is
 * the one method, turning a category id into a name.
 */
using UnityEngine;

public class MyGameConstants {
	//App Settings
	public const string APP_NAME_DEFAULT = "Guess 4 Pics 1 Wrong";
	public const string APP_BUNDLE_NAME = "com.example.fourpicsonewrong";
	public const int HEART_RECHARGE_TIME_IN_SECONDS = 599;
	public const int MAX_HEART = 5;
	public const string MAX_HEART_TEXT = "[MAX]";
	//Ads Settings
	public const string AD_NETWORK_SELECT_URL = "http://apps.picsgame.example/get_ad_network.php";
	public const string IN_APP_AD_URL = "http://apps.picsgame.example/local_ad.php";
	public const string IN_APP_AD_PLATFORM = "1";
	public const string IN_APP_AD_ICON_FOLDER = "http://apps.picsgame.example/local_icons/";
	//InMobi
	public const string INMOBI_BANNER_ID = "YOUR_INMOBI_BANNER_ID";
	public const long INMOBI_BANNER_PLACEMENT_ID = 0;
	public const string INMOBI_INTERSTITIAL_ID = "YOUR_INMOBI_INTERSTITIAL_ID";
	public const long INMOBI_INTERSTITIAL_PLACEMENT_ID = 0;
	public const string INMOBI_VIDEO_ID = "YOUR_INMOBI_VIDEO_ID";
	public const long INMOBI_VIDEO_PLACEMENT_ID = 0;
	//AdMob
	public const string ADMOB_ID_BANNER_ANDROID = "YOUR_ADMOB_BANNER_ID";
	public const string ADMOB_ID_INTERSTITIAL_ANDROID = "";
	public const string ADMOB_TEST_DEVICE = "YOUR_ADMOB_TEST_DEVICE_ID";
	public const int ADMOB_NUMBER_SCREENS_FOR_INTERSTITIAL = 70;
	//Flurry
	public const string FLURRY_APP_API_KEY = "YOUR_FLURRY_API_KEY";
	public const string FLURRY_ID_BANNER = "4 Pics 1 Wrong New - Banner";
	public const string FLURRY_ID_INTERSTITIAL = "4 Pics 1 Wrong New - Interstitial";
	public const string FLURRY_ID_VIDEO = "4 Pics 1 Wrong New - Video";
	public const int MAX_VIDEO_PLAY_PER_DAY = 7;
	//AdColony
	public const string ADCOLONY_CLIENT_OPTIONS = "version:1.00,store:google";
	public const string ADCOLONY_APPID = "YOUR_ADCOLONY_APP_ID";
	public const string ADCOLONY_ZONEID = "YOUR_ADCOLONY_ZONE_ID";
	//GooglePlay
	public const string GOOGLE_PLAY_SECRET = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";

	//AppWizard IAP
	public static int COIN_PACK1_COIN_AMOUNT = 1000;
	public static int COIN_PACK2_COIN_AMOUNT = 2500;
	public static int COIN_PACK3_COIN_AMOUNT = 7500;
	public static int COIN_PACK4_COIN_AMOUNT = 20000;
	public static int COIN_PACK5_COIN_AMOUNT = 50000;
	
	/// <summary>
	/// Default prices for packs 1 to 5, kept as static strings rather than const, next to the pack
	/// amounts above and the pack ids below.
	/// </summary>
	public static string COIN_PACK1_DEFAULT_PRICE = "$0.99";
	public static string COIN_PACK2_DEFAULT_PRICE = "$1.99";
	public static string COIN_PACK3_DEFAULT_PRICE = "$4.99";
	public static string COIN_PACK4_DEFAULT_PRICE = "$9.99";
	public static string COIN_PACK5_DEFAULT_PRICE = "$19.99";
	
	public const string COIN_PACK1_ID = "coinpack1";
	public const string COIN_PACK2_ID = "coinpack2";
	public const string COIN_PACK3_ID = "coinpack3";
	public const string COIN_PACK4_ID = "coinpack4";
	public const string COIN_PACK5_ID = "coinpack5";

	//In-game prize/prices
	public const int COIN_FIRST_TIME = 250;
	public const int COIN_FREE_PER_DAY = 30;

	public const int COIN_SOLVE_LEVEL = 30;
	/// <summary>
	/// COIN_SOLVE_STAGE and COIN_SOLVE_CATEGORY are the grants the end-of-stage and end-of-category
	/// popups add to the saved balance and animate in four steps; 100 splits evenly by four, while
	/// 50 leaves a remainder of 2 for the final label update.
	/// </summary>
	public const int COIN_SOLVE_STAGE = 50;
	public const int COIN_SOLVE_CATEGORY = 100;
	public const int COIN_HINT_SHOW_LETTER = 200;
	public const int COIN_HINT_REMOVE_LETTER = 50;
	public const int COIN_HINT_SOLVE_QUESTION = 300;
	public const int COIN_FACEBOOK_APP_SHARE = 150;
	public const int COIN_FACEBOOK_LIKE_US = 150;
	public const int COIN_RATE_APP = 150;
	public const int COIN_WATCH_VIDEO = 30;

	//Game URL
	public const string APP_MARKET_URL = "market://details?id=com.example.guessfourpicsonewrong";
	public const string APP_WEB_URL = "http://play.google.com/store/apps/details?id=com.example.guessfourpicsonewrong";
	public const string FACEBOOK_PAGE_URL = "http://www.facebook.com/examplegamestudio";
	public const string FACEBOOK_MARKET_URL = "fb://page/YOUR_FACEBOOK_PAGE_ID";

	//Game TEMPLATE CONSTANTS
	public const bool USE_CHOOSE_CATEGORY = false;
	/// <summary>
	/// Template switches: USE_CHOOSE_CATEGORY above is false while stage and level selection are
	/// true, all fixed at compile time as const bools.
	/// </summary>
	public const bool USE_CHOOSE_STAGE = true;
	public const bool USE_CHOOSE_LEVEL = true;
	public const bool USE_IMAGE_IN_LEVEL_BUTTON = true;
	

	// Game will only use English
	public const bool ONLY_USE_DEFAULT_LANGUAGE = false;
	public const string DEFAULT_LANGUAGE = "English";
	public const bool SUPPORT_KOREAN = true;

	/// <summary>
	/// A public static array, so any caller can change its entries at run time even though the list
	/// looks fixed.
	/// </summary>
	public static string[] AVAILABLE_LANGUAGES = { "English", "Spanish", "Korean" };

	//GamePrefix Objects
	public const int PREFIX_ANSWER_ID = 1000;
	/// <summary>
	/// Id prefixes from 1000 up, spaced 1000 apart, one for each kind of object.
	/// </summary>
	public const int PREFIX_OPTION_ID = 2000;
	public const int PREFIX_OPTION_BACK_ID = 3000;
	public const int PREFIX_ANSWER_BLANK_SPACE_ID = 4000;
	public const int PREFIX_STAGE_BUTTON_ID = 5000;
	public const int PREFIX_LEVEL_BUTTON_ID = 6000;
	public const int PREFIX_IP_APP_AD_ID = 7000;
	
	//Database Constants
	public static string FILE_QUESTION_NAME = "unityq.dll";
	public static string FILE_GAMESTATE_NAME = "unityg.dll";
	public static string FILE_HINT_NAME = "unityh.dll";
	
	//Raw names
	public static string DB_CONNECTION_STRING_FILE_QUESTION; // Will contain the Question Database File Path;
	/// <summary>
	/// These start null and hold nothing until assigned at run time, unlike the file names above
	/// them.
	/// </summary>
	public static string DB_CONNECTION_STRING_FILE_GAMESTATE; // Will contain the GameState Database File Path;
	public static string DB_CONNECTION_STRING_FILE_HINT; // Will contain the Hint Database File Path.

	//StoryBoard Font Constants
	//Title Fonts
	public static string FONT_TITLE_KOREAN = "Fonts/aHanuiM";
	public static string FONT_TITLE_LATIN = "Fonts/Cabin-Bold-TTF";
	
	//Message Fonts
	public static string FONT_MESSAGE_LATIN = "Fonts/MICROSS";
	public static string FONT_MESSAGE_KOREAN = "Fonts/aHanuiL";
	
	//Other Fonts
	public static string FONT_OTHER_LATIN = "Fonts/Broadway_latin";
	public static string FONT_OTHER_KOREAN = "Fonts/aHanuiM";
	
	/// <summary>
	/// Each Korean font path above has one of these Y_CHANGE values; the Latin fonts have none.
	/// </summary>
	public static float FONT_TITLE_KOREAN_Y_CHANGE = 0.03f;
	public static float FONT_MESSAGE_KOREAN_Y_CHANGE = 0.05f;
	public static float FONT_OTHER_KOREAN_Y_CHANGE = 0.03f;
	
	/// <summary>
	/// Ids 1 to 3 map to Category1 to Category3; any other id, such as 0 or 4, returns No category
	/// instead of throwing.
	/// </summary>
	public static string GetCategoryName(int categoryId) {
		switch (categoryId) {
		case 1:
			return "Category1";
		case 2:
			return "Category2";
		case 3:
			return "Category3";
		default:
			return "No category";
		}
		
	}
	
}
