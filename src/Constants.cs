using System.Text;

/// <summary>
/// Game-wide state shared by the menu and the level scripts: the chosen level and mode, tags,
/// tutorial level numbers, and the flags and counters of the level being played. reset() clears
/// the per-level part.
/// </summary>
public static class Constants
{
	public enum GAME_MODE
	{
		NORMAL,
		// One mode under two names: the menu reads NORMAL where the mode screen and the HUD set ESCAPE.
		ESCAPE = NORMAL,
		RIOT,
		SURVIVAL,
	}

	public enum Android_Scene
	{
		MENU,
		GAMEPLAY,
		LOADING,
		LEVELFAILCOMPLETE,
	}

	public enum Medals
	{
		GOLD,
		SILVER,
		BRONZE,
	}

	public class WeaponInfo
	{
		public int id;
	}

	//-------------------------
	// LEVELS AND MODE
	//-------------------------
	public static int Selected_Level = 1;
	// XP level as the menu last read it; 0 means unknown, so no level-up screen is shown.
	public static int level = 0;
	public static GAME_MODE SelectedGameMode = GAME_MODE.NORMAL;
	public static Android_Scene Current_Scene = Android_Scene.MENU;

	// Tutorial levels. The menu runs 1, 2 and 3 in order; level 3 also holds the super-move (gun)
	// tutorial, level 4 the laser tutorial whose flag is the cart flag.
	public const int movementTutorialLevel = 1;
	public const int fightTutorialLevel = 2;
	public const int hiddenObjectsTutorial = 3;
	public const int superMoveTutorial = 3;
	public const int laserTutorial = 4;
	public const int KeyTutorialLevel = 5;
	public const int magicTutorial = 6;
	// Opens with the caveman-dance camera intro (HudScript's last branch), so not 3, 11 or 13.
	public const int enemyDanceLevel = 20;

	//-------------------------
	// TAGS
	//-------------------------
	public const string TANK3D_TAG_PLAYER = "PlayerTank";
	public const string TANK3D_TAG_ENEMY = "EnemyTank";
	public const string TANK3D_TAG_ESCAPE_CHECKPOINT = "EscapeCheckPoint";
	public const string TANK3D_TAG_FAMILY = "Family";
	public const string TANK3D_TAG_Bat_Prop = "Bat";
	public const string TANK3D_TAG_HAMMER_Prop = "Hammer";
	public const string TANK3D_CandyStick = "CandyStick";
	public const string TANK3D_Fire_Extingusher = "FireExtinguisher";
	public const string TANK3D_Water_Hose = "WaterHose";
	public const string TANK3D_magicMove = "MagicMove";
	public const string Gun = "Gun";
	public const string Sword = "Sword";
	public const string Staff = "Staff";
	public const string skull = "Skull";
	public const string StoneAge = "StoneAge";
	public const string Axe = "Axe";
	public const string magicalStuff = "MagicalStaff";
	public const string EscapeCentralPoint = "EscapeCentralPoint";
	public const string playerCentrePoint = "PlayerCentrePoint";

	//-------------------------
	// SESSION (kept across levels)
	//-------------------------
	public static bool isFirstGameLaunch = true;
	public static bool OnNextPressed = false;
	public static bool LevelSwitchFromMenu = false;
	public static string IAPEventFlowString = "";
	public static int RATEUS_COUNTER = 0;
	// The rate prompt shows on every third result screen.
	public const int SHOW_RATEUS_VALUE = 3;
	public static bool retryWithPromoTank = false;
	public static bool hasPlayedWithPromo = false;
	public static WeaponInfo discountedWeaponInfo = null;
	// One 4-digit code a level number (0-22); the menu fills them when Play is pressed.
	public static int[] doorCodes = new int[23];
	public static string Password = "1234";
	// Seconds a kill is allowed when the medal is worked out.
	public const float TIME_PER_KILL = 10f;
	public static int StarsEarned = 3;

	//-------------------------
	// LEVEL STATE (cleared by reset)
	//-------------------------
	public static int doorCode;
	public static float gunFireRate = 0.5f;
	public static int cashcollected;
	public static int lastSurvKilled;
	public static int enemieskilledinSession;
	public static int totalEnemies;
	public static int totalSpawn;
	public static int critical_shot_count;
	public static int randum_number_sword;
	public static int kill_count_classic1, kill_count_classic2, kill_count_planeMg, kill_count_planeRocket, kill_count_copter, kill_count_bomberMirage;
	public static int tutorialIncremental;
	public static int tutorial_state;
	public static int fireExtinguisherTutorial;
	public static int magicMoveCount;
	public static int superMoveEnemyCount;
	public static int pickGun;
	public static int playerAvoidLaser;
	public static int sneakMode;
	public static int finalroom;
	public static int FileCutRemains = 3;

	public static bool isGameOver, isLevelComplete, IsGamePause, isContinuePressed, isGotHit;
	public static bool AttackEnabled = true;
	public static bool isAttackStart, is_attacking, is_playerFiring, playerHasGun, isGunStraight;
	public static bool enemySound, enemyWithGun, getGun, getDiamond, gotGift, copComeToCell, playerThroughCup;
	public static bool KeyEquipped, isKeyEquipped, keyTutorialLock, CardEquiped, firsttimedoorunlocked, InDoorCollider;
	public static bool PullButtonPressed, PushButtonPressed, moveLock, StandingOnTiles, startWalking;
	public static bool isBlackScreenTutorial1, is_inCart, isFire, ColorChangedVariable, shouldRotateCamera;
	public static bool isCodeScreen, hiddenObjectCondition, isTowelGiven, isElectricBoxPlaced, isGeneratorStarted, isLadderPlaced;

	/// <summary>
	/// Clears the state of the level being played. The level numbers (Selected_Level, level), the
	/// mode, OnNextPressed, the door codes and the session values above are left alone.
	/// </summary>
	public static void reset()
	{
		doorCode = 0;
		gunFireRate = 0.5f;
		cashcollected = lastSurvKilled = enemieskilledinSession = totalEnemies = totalSpawn = 0;
		critical_shot_count = randum_number_sword = 0;
		kill_count_classic1 = kill_count_classic2 = kill_count_planeMg = kill_count_planeRocket = kill_count_copter = kill_count_bomberMirage = 0;
		tutorialIncremental = tutorial_state = fireExtinguisherTutorial = magicMoveCount = superMoveEnemyCount = pickGun = 0;
		playerAvoidLaser = sneakMode = finalroom = 0;
		FileCutRemains = 3;

		isGameOver = isLevelComplete = IsGamePause = isContinuePressed = isGotHit = false;
		AttackEnabled = true;
		isAttackStart = is_attacking = is_playerFiring = playerHasGun = isGunStraight = false;
		enemySound = enemyWithGun = getGun = getDiamond = gotGift = copComeToCell = playerThroughCup = false;
		KeyEquipped = isKeyEquipped = keyTutorialLock = CardEquiped = firsttimedoorunlocked = InDoorCollider = false;
		PullButtonPressed = PushButtonPressed = moveLock = StandingOnTiles = startWalking = false;
		isBlackScreenTutorial1 = is_inCart = isFire = ColorChangedVariable = shouldRotateCamera = false;
		isCodeScreen = hiddenObjectCondition = isTowelGiven = isElectricBoxPlaced = isGeneratorStarted = isLadderPlaced = false;
	}

	public static string Return_Game_Mode()
	{
		if (SelectedGameMode == GAME_MODE.RIOT)
			return "Riot:";
		if (SelectedGameMode == GAME_MODE.SURVIVAL)
			return "Survival:";
		return "Escape:";
	}

	/// <summary>
	/// Wraps text so no line is longer than width characters, breaking at spaces. A word longer
	/// than width stays whole on its own line; line breaks already in the text are kept.
	/// </summary>
	public static string ResolveTextSize(string text, int width)
	{
		if (string.IsNullOrEmpty(text))
			return text;
		StringBuilder result = new StringBuilder();
		string[] lines = text.Split('\n');
		for (int l = 0; l < lines.Length; l++)
		{
			if (l > 0)
				result.Append('\n');
			int lineLength = 0;
			foreach (string word in lines[l].Split(new char[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries))
			{
				if (lineLength > 0 && lineLength + 1 + word.Length > width)
				{
					result.Append('\n');
					lineLength = 0;
				}
				else if (lineLength > 0)
				{
					result.Append(' ');
					lineLength++;
				}
				result.Append(word);
				lineLength += word.Length;
			}
		}
		return result.ToString();
	}
}
