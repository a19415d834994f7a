/*
 * Central store of shared game constants that other classes read through static access. It covers
 * display strings, size and count limits, asset and data paths, tag and mask names, material and
 * atlas names, external links and app identifiers. It also declares enums for stack difficulty,
 * segment types, environments and world object types. GameConstants has no instance members, so
 * nothing needs constructing. Visibility supplies two named booleans.
 */
using UnityEngine;

public class GameConstants {

	/// <summary>
	/// None comes first, so it is the enum's default value (0) for any unset field.
	/// </summary>
	public enum StackDifficulty
	{
		None,
		Easy,
		Medium,
		Hard,
		
	}

    /// <summary>
    /// Ends with a space, so a number appended directly reads as a separate word: "REACH LEVEL " +
    /// 3 gives "REACH LEVEL 3".
    /// </summary>
    public static string TXT_REACHLEVEL = "REACH LEVEL ";

    public static string TXT_PLABTN = "PLAY"; 
	public static string TXT_COUNTDOWNCOMPLETE = "GO!";
	public static string TXT_COMMON = "COMMON";
	public static string TXT_RARE = "RARE";
	public static string TXT_EPIC = "EPIC";
    public static string TXT_EASY = "EASY";
    public static string TXT_MEDIUM = "MEDIUM";
    public static string READY = "READY";
    public static string TXT_NOT_SUPPORTED = "Not Supported";
	public static string TXT_HARD = "HARD";

	public static int EDITOR_THUMB_SIZE = 128;

	public static int SKIN_SIZE = 512;

	public static float SCALE_SD = 0.5f;

	/// <summary>
	/// Fixed counts. UPGRADES_AMOUNT (25) equals LEVELS_AMOUNT times UPGRADE_TIER_AMOUNT (5 × 5),
	/// and LEVELS_AMOUNT equals the number of SEGMENT_ENVIRONMENT values.
	/// </summary>
	public static int ORDER_BOARD_SLOTS = 9;
	public static int LEVELS_AMOUNT = 5;
	public static int ROUTES_AMOUNT = 3;
	public static int UPGRADE_TIER_AMOUNT = 5;
	public static int UPGRADES_AMOUNT = 25;
	public static int SPECIAL_PACKAGE_OFFSET = 3;
	public static int AMOUNT_OF_BOOSTERS_UNLOCKABLE = 3;
	public static int MAX_AMOUNT_OF_BOOSTER_TOKENS = 3;
	public static int COSMETICS_PER_GROUP = 8;

	public static string DELAYED_PACKAGE_POP = "DelayedPackagePop";
	public static string DELAYED_REMOVE_TOP_PACKAGE = "DelayedRemoveTopPackage";
	public static string DELAYED_SET_PACKAGE_BREAK_FORCE = "DelayedSetPackageBreakForce";
	public static string DELAYED_POP = "DelayedPop";

	/// <summary>
	/// Starts with a slash and has no Assets prefix, unlike the full project-relative asset paths
	/// below.
	/// </summary>
	public static string THUMB_SKIN_PATH = "/_ElveDorHillClimb/Textures/Vehicle/Thumbnails/";
	public static string GAME_PLAYER_DATA_FILENAME = "game_player_data";
	public static string GAME_BALANCE_DATA_FILENAME = "game_balance_data";

	public static string VEHICLE_SKIN = "VEHICLE_SKIN";

	/// <summary>
	/// Full project-relative paths beginning with Assets/, the form that Unity's AssetDatabase load
	/// methods accept.
	/// </summary>
	public static string SKINS_DATA_PATH = "Assets/_ElveDorHillClimbUI/Data/SkinsData.asset";
	public static string STACK_DATA_PATH = "Assets/_ElveDorHillClimb/Data/StackData.asset";
	public static string CHARACTER_DATA_PATH = "Assets/_ElveDorHillClimbUI/Data/CharacterData.asset";

	public static string ENVIRONMENT_REPOSITORY_PATH = "Assets/_ElveDorHillClimb/Data/EnvironmentRepository.asset";
	public static string MAP_REPOSITORY_PATH = "Assets/_ElveDorHillClimb/Data/MapDataRepository.asset";
	public static string WORK_ORDER_REPOSITORY_PATH = "Assets/_ElveDorHillClimb/Data/Config/WorkOrderRepository.asset";

	public static string LEVELEDITOR_MAP_PATH = "Assets/_ElveDorHillClimbUI/Editor/LevelEditorMatRepository.asset";
	
	/// <summary>
	/// RESOURCES_PATH ends with a slash, and the two data paths below have no leading slash, so
	/// joining them gives a well-formed path. For example, RESOURCES_PATH + MAPS_DATA_PATH yields
	/// "Assets/_ElveDorHillClimb/Data/MapData/".
	/// </summary>
	public static string RESOURCES_PATH = "Assets/_ElveDorHillClimb/";
	public static string MAPS_DATA_PATH = "Data/MapData/";
	public static string WORK_ORDER_DATA_PATH = "Data/WorkOrderData/";

	public static string SEGMENTS_DATA_PATH = "Assets/_ElveDorHillClimb/Data/MapSegmentsData.asset";

	/// <summary>
	/// Fixed identifiers in GUID format for the tutorial dressing and the tutorial work order.
	/// </summary>
	public static string TUTORIAL_DRESSING_ID = "00345667-f869-43d2-9ce8-0332ce4964f5";
	public static string TUTORIAL_WORKORDER_ID = "a5c28d49-d282-4572-b665-42d50010f22a";

	/// <summary>
	/// Single-value enum; DRESSING is both its only member and its default.
	/// </summary>
	public enum SEGMENT_TYPE
	{

		DRESSING

	}

	public enum SEGMENT_ENVIRONMENT
	{

		CITY,
		COUNTRYSIDE,
		MOUNTAINS,
		DESERT,
		JUNGLE

	}

	/// <summary>
	/// ANY comes first, so it is the default value.
	/// </summary>
	public enum WORLD_OBJECT_TYPE
	{

		ANY,
		DRESSING

	}

	public static string SET_TO_DISCREET = "SetToDiscreet";
	public static string UI = "UI";
	public static string PLAYERDATA_FILE = "player_data";
	public static string POP_ANIMATION = "PopAnimation";

	public static string GROUND = "Ground";
	public static string PLAYER_TAG = "Player";
	public static string ROADMASK = "Road";
	
	public static string GOLD = "GoldConsumable";
	public static string XP = "XPConsumable";

	public static string START_MATERIAL_NAME = "start";
	public static string FINISH_MATERIAL_NAME = "finish";
	public static string FRONT_MATERIAL_NAME = "front";
	public static string FRONT_START_MATERIAL_NAME = "frontStart";
	public static string TOP_MATERIAL_NAME = "top";
	public static string BACKGROUND_MATERIAL_NAME = "backgroundMaterial";
	public static string MIDGROUND_MATERIAL_NAME = "midgroundMaterial";

	public static string SHARED_ATLAS = "sharedAtlas";
	public static string DYNAMIC_SPRITE_ATLAS = "spriteAtlas";
	public static string DYNAMIC_UNCOMPRESSED_SPRITE_ATLAS = "uncompressedAtlas";
	public static string TUTORIAL_SPRITE_ATLAS = "tutorialAtlas";
	public static string LARGE_SPRITE_ATLAS = "largeSpriteAtlas";
    public static string LARGE_ALPHA_SPRITE_ATLAS = "largeAlphaSpriteAtlas";
    public static string BOOSTER_MACHINE_UI_LIBRARY = "BoosterMachineUILibrary";
    public static string WORK_ORDER_UI_LIBRARY = "WorkOrderUILibrary";

	public static string URL_FAQ = "https://www.studio.example/game/special-delivery/faq/";
	public static string URL_PRIVACY_POLICY = "https://www.studio.example/special-delivery-privacy-policy/";
	public static string URL_MORE_GAMES = "https://www.studio.example/games/";
	public static string URL_FB_ELVEDOR = "https://www.facebook.com/examplecharactergames/";
	public static string URL_FB_DALMETOR = "https://www.facebook.com/examplestudio/";
	public static string URL_TWITTER_DALMETOR = "https://twitter.com/examplestudio?lang=en";
	public static string URL_NEWSLETTER_SIGNUP = "http://newsletters.studio.example/hillclimbbetatest/index.html";

	public static string SUPPORT_EMAIL = "support@studio.example";
	public static string URL_SHAREURL = "https://example.app.goo.gl/car";

	public static string SCREENSHOT_FILE_NAME = "screenshot.png";
	public static string SUPPORT_SUBJECT = "ElveDor Special Delivery In-App Support";
	public static string FEEDBACK_SUBJECT = "ElveDor Special Delivery Feedback";

	public static int IOS_APPID = 0;

	public static string ANDROID_BUNDLEID = "com.example.hillclimb";

}

/// <summary>
/// Named booleans; HIDDEN has no initializer, so it takes the bool default, false.
/// </summary>
public class Visibility
{
	public static bool VISIBLE = true;
	public static bool HIDDEN;
}
