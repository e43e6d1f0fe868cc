using UnityEngine;

/// <summary>
/// The player's saved progress, kept in PlayerPrefs: coins and cash, store items, unlocked levels
/// and stars, tutorial flags (1 = done), XP level, and the ads, rating and survival records.
/// </summary>
public static class PreferenceManager
{
	// Levels completed for each XP level.
	const int LEVELS_PER_XP_LEVEL = 3;

	//-------------------------
	// COINS AND CASH
	//-------------------------
	public static int getPlayerCoins()
	{
		return PlayerPrefs.GetInt("PLAYER_COINS", 0);
	}

	public static void setPlayerCoins(int coins)
	{
		PlayerPrefs.SetInt("PLAYER_COINS", coins);
	}

	public static void incrementPlayerCoins(int coins)
	{
		setPlayerCoins(getPlayerCoins() + coins);
	}

	public static void decrementPlayerCoins(int coins)
	{
		setPlayerCoins(Mathf.Max(0, getPlayerCoins() - coins));
	}

	public static int getPlayerCash()
	{
		return PlayerPrefs.GetInt("PLAYER_CASH", 0);
	}

	public static void setPlayerCash(int cash)
	{
		PlayerPrefs.SetInt("PLAYER_CASH", cash);
	}

	public static void incrementPlayerCash(int cash)
	{
		setPlayerCash(getPlayerCash() + cash);
	}

	public static void decrementPlayerCash(int cash)
	{
		setPlayerCash(Mathf.Max(0, getPlayerCash() - cash));
	}

	//-------------------------
	// STORE ITEMS (0 = none)
	//-------------------------
	public static void setitemBought(int item)
	{
		PlayerPrefs.SetInt("ITEM_BOUGHT_" + item, 1);
	}

	public static int getItemEquipped()
	{
		return PlayerPrefs.GetInt("ITEM_EQUIPPED", 0);
	}

	public static void setItemEquipped(int item)
	{
		PlayerPrefs.SetInt("ITEM_EQUIPPED", item);
	}

	public static int getWeaponEquipped()
	{
		return PlayerPrefs.GetInt("WEAPON_EQUIPPED", 0);
	}

	//-------------------------
	// LEVELS (highest unlocked, from 1)
	//-------------------------
	public static int getEscapeLevel()
	{
		return PlayerPrefs.GetInt("ESCAPE_LEVEL", 1);
	}

	public static void setEscapeLevel(int level)
	{
		PlayerPrefs.SetInt("ESCAPE_LEVEL", level);
	}

	public static int getRiotLevel()
	{
		return PlayerPrefs.GetInt("RIOT_LEVEL", 1);
	}

	public static void setRiotLevel(int level)
	{
		PlayerPrefs.SetInt("RIOT_LEVEL", level);
	}

	/// <summary>
	/// Makes sure the escape levels up to this one are unlocked; never locks any.
	/// </summary>
	public static void setLevelUnlocked(int level)
	{
		if (getEscapeLevel() < level)
			setEscapeLevel(level);
	}

	/// <summary>
	/// Keeps the best star count (0-3) earned on a level.
	/// </summary>
	public static void setLevelStars(int level, int stars)
	{
		if (stars > PlayerPrefs.GetInt("LEVEL_STARS_" + level, 0))
			PlayerPrefs.SetInt("LEVEL_STARS_" + level, Mathf.Clamp(stars, 0, 3));
	}

	/// <summary>
	/// 1 when star slot (1-3) of the level is earned, else 0.
	/// </summary>
	public static int getLevelStars(int level, int slot)
	{
		return PlayerPrefs.GetInt("LEVEL_STARS_" + level, 0) >= slot ? 1 : 0;
	}

	//-------------------------
	// XP LEVEL
	//-------------------------
	/// <summary>
	/// XP comes from the levels completed in escape and riot mode; every LEVELS_PER_XP_LEVEL of
	/// them raise the XP level by one, starting at 1.
	/// </summary>
	public static int getXP_LEVEL()
	{
		int cur = 0, need = 0;
		return getXP_LEVEL(ref cur, ref need);
	}

	/// <summary>
	/// Returns the XP level; cur and need come back as the progress within it (need > 0).
	/// </summary>
	public static int getXP_LEVEL(ref int cur, ref int need)
	{
		int completed = Mathf.Max(0, getEscapeLevel() - 1) + Mathf.Max(0, getRiotLevel() - 1);
		cur = completed % LEVELS_PER_XP_LEVEL;
		need = LEVELS_PER_XP_LEVEL;
		return 1 + completed / LEVELS_PER_XP_LEVEL;
	}

	//-------------------------
	// TUTORIAL FLAGS (1 = done)
	//-------------------------
	public static int getMovementtutorial()
	{
		return PlayerPrefs.GetInt("TUTORIAL_MOVEMENT", 0);
	}

	public static void setMovementtutorial()
	{
		PlayerPrefs.SetInt("TUTORIAL_MOVEMENT", 1);
	}

	public static int getFighttutorial()
	{
		return PlayerPrefs.GetInt("TUTORIAL_FIGHT", 0);
	}

	public static void setfighttutorial()
	{
		PlayerPrefs.SetInt("TUTORIAL_FIGHT", 1);
	}

	public static int getHiddenObjectsTutorial()
	{
		return PlayerPrefs.GetInt("TUTORIAL_HIDDEN_OBJECTS", 0);
	}

	public static void setHiddenObjectsTutorial()
	{
		PlayerPrefs.SetInt("TUTORIAL_HIDDEN_OBJECTS", 1);
	}

	public static int getEnterCodeTutorial()
	{
		return PlayerPrefs.GetInt("TUTORIAL_ENTER_CODE", 0);
	}

	public static void setEnterCodeTutorial()
	{
		PlayerPrefs.SetInt("TUTORIAL_ENTER_CODE", 1);
	}

	public static int getSuperMovetutorial()
	{
		return PlayerPrefs.GetInt("TUTORIAL_SUPER_MOVE", 0);
	}

	public static void setSuperMoveTutorial()
	{
		PlayerPrefs.SetInt("TUTORIAL_SUPER_MOVE", 1);
	}

	public static int getMagicMovetutorial()
	{
		return PlayerPrefs.GetInt("TUTORIAL_MAGIC", 0);
	}

	public static void setMagicTutorial()
	{
		PlayerPrefs.SetInt("TUTORIAL_MAGIC", 1);
	}

	public static int getcarttutorial()
	{
		return PlayerPrefs.GetInt("TUTORIAL_CART", 0);
	}

	public static void setcarttutorial()
	{
		PlayerPrefs.SetInt("TUTORIAL_CART", 1);
	}

	public static int GetFireExtinguisherTutorial()
	{
		return PlayerPrefs.GetInt("TUTORIAL_FIRE_EXTINGUISHER", 0);
	}

	public static void SetFireExtinguisherTutorial()
	{
		PlayerPrefs.SetInt("TUTORIAL_FIRE_EXTINGUISHER", 1);
	}

	//-------------------------
	// LAUNCH, ADS, RATING
	//-------------------------
	public static bool isFirstLaunch()
	{
		return PlayerPrefs.GetInt("FIRST_LAUNCH_DONE", 0) == 0;
	}

	public static void setFirstLaunch()
	{
		PlayerPrefs.SetInt("FIRST_LAUNCH_DONE", 1);
	}

	public static bool AdsRemoved
	{
		get { return PlayerPrefs.GetInt("ADS_REMOVED", 0) == 1; }
		set { PlayerPrefs.SetInt("ADS_REMOVED", value ? 1 : 0); }
	}

	public static bool HasRatedUs
	{
		get { return PlayerPrefs.GetInt("HAS_RATED_US", 0) == 1; }
		set { PlayerPrefs.SetInt("HAS_RATED_US", value ? 1 : 0); }
	}

	//-------------------------
	// SURVIVAL (kills)
	//-------------------------
	public static int getSurvLast()
	{
		return PlayerPrefs.GetInt("SURVIVAL_LAST", 0);
	}

	public static void setSurvLast(int kills)
	{
		PlayerPrefs.SetInt("SURVIVAL_LAST", kills);
	}

	public static int getSurvivalMax()
	{
		return PlayerPrefs.GetInt("SURVIVAL_MAX", 0);
	}

	public static void setSurvivalMax(int kills)
	{
		PlayerPrefs.SetInt("SURVIVAL_MAX", kills);
	}
}
