/*
 * Stores player progress and settings in Unity PlayerPrefs through static getter and setter pairs,
 * each under one of the key strings below, often with an index, core id or name appended. Getters
 * supply defaults when a key is absent, so callers need no first-run check. Only SetPlayerCredits
 * and SetPlayerBotInventory write to disk themselves; the other setters change PlayerPrefs in
 * memory and rely on SaveKeys or Unity's own save at quit. Some methods chain: SetPlayedTournment
 * bumps both tournament counters, and the pointer-joystick default depends on the session counter.
 */
using UnityEngine;
using System;


public class GameKeys : MonoBehaviour
{

	public static readonly string PlayerNameKey = "_player_name_key_";
	public static readonly string PlayerCreditsKey = "_player_credits_key_";
	public static readonly string PlayerBotInventoryKey = "_player_inventory_key_";
	public static readonly string CoreColorKey = "_core_color_key_";
	public static readonly string PlayerSessions = "_player_session_";
	public static readonly string PlayerLadderScoreKey = "_player_ladder_score_key_";
	public static readonly string PlayedTournmentsCountKey = "_played_tournments_count_key_";
	public static readonly string PlayedTournmentsKey = "_last_played_tournments_key_";
	public static readonly string TodayAvailableTournmentKey = "_today_available_tournment_key_";
	public static readonly string TodayPlayedTournmentCountKey = "_today_played_tournment_key_";
	public static readonly string LastTournmentsDateKey = "_last_tournments_date_key_";
	public static readonly string CoreAvailableSlotsKey = "_core_available_slots_key_";
	public static readonly string CoreSelectedSkin = "_core_selected_skin_key_";
	public static readonly string CoreUnlockedSkinKey = "_core_unlocked_skin_key_";
	public static readonly string UnlockedPieceKey = "_unlocked_piece_key_";
	public static readonly string CoreVictoriesKey = "_core_victories_key_";
	public static readonly string AskedToRateGameKey = "_asked_to_rate_game_key_";
	public static readonly string SelectedBattlebotKey = "_selected_battlebot_key_";
	/// <summary>
	/// The three battlebot save slots; any index given to LoadBattlebot or SaveBattlebot, or stored
	/// as the selected bot, must be 0 to 2 to reach one of them.
	/// </summary>
	public static readonly string[] SAVED_BATTLEBOTS = {"battlebot_01", "battlebot_02", "battlebot_03"};
	public static readonly string LanguageKey = "_language_key_";
	public static readonly string VolumeMasterKey = "_volume_master_";
	public static readonly string VolumeMusicKey = "_volume_music_";
	public static readonly string JoystickOpacityKey = "_joystick_opacity_";
    public static readonly string HUDButtonsOpacityKey = "_hud_buttons_opacity_";
	public static readonly string FixedJoystickKey = "_fixed_joystick_";
	public static readonly string PointerJoystickKey = "_pointer_joystick_";
	public static readonly string QualityEffectsKey = "_quality_effects_key_";
	public static readonly string TutorialKey = "_tutorial_key_";
	public static readonly string VersionInstallationKey = "_version_installation_key_";

	public static void SetPlayerName(string playerName)
	{
		PlayerPrefs.SetString(PlayerNameKey, playerName);
	}

	public static string GetPlayerName()
	{
		return PlayerPrefs.GetString(PlayerNameKey, "Player");
	}

	/// <summary>
	/// With overwrite false the amount is added to the stored total, so a stored 100 plus credits
	/// of 50 gives 150, and a negative amount spends; with overwrite true the total is replaced.
	/// The result is saved to disk at once and any live credit labels are refreshed.
	/// </summary>
	public static void SetPlayerCredits(int credits, bool overwrite)
	{
		int credit = credits;
		if (!overwrite)
		{
			credit += GetPlayerCredits();
		}	
		PlayerPrefs.SetInt(PlayerCreditsKey, credit);
        PlayerPrefs.Save();
		if (CreditsLabelManager.instance != null)
		{
			CreditsLabelManager.instance.UpdateLabels();
		}
	}

	public static int GetPlayerCredits()
	{
		// A player with no saved credits starts from GameConstants.InitialPlayerCredits.
		return PlayerPrefs.GetInt(PlayerCreditsKey, GameConstants.InitialPlayerCredits);	
	}

    public static void SetPlayerBotInventory(string inventory)
	{
		PlayerPrefs.SetString(PlayerBotInventoryKey, inventory);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Each channel lives under its own key, e.g. index 1 red is the color key plus "1_r_"; a
	/// channel never saved reads as 0, so an unset color comes back black with full alpha.
	/// </summary>
	public static Color GetCoreColor(int index)
	{
		float r = PlayerPrefs.GetFloat(CoreColorKey + index.ToString() + "_r_");
		float g = PlayerPrefs.GetFloat(CoreColorKey + index.ToString() + "_g_");
		float b = PlayerPrefs.GetFloat(CoreColorKey + index.ToString() + "_b_");

		return new Color(r, g, b, 1f);
	}

	public static void SetCoreColor(int index, Color color)
	{
		PlayerPrefs.SetFloat(CoreColorKey + index.ToString() + "_r_", color.r);
		PlayerPrefs.SetFloat(CoreColorKey + index.ToString() + "_g_", color.g);
		PlayerPrefs.SetFloat(CoreColorKey + index.ToString() + "_b_", color.b);
		// Marks that some color has been saved, which NeverUsedColors reads; this flag is shared
		// by every index.
		PlayerPrefs.SetInt(CoreColorKey + "never_", 1);
	}
	
	/// <summary>
	/// Removes the channels of indexes 0 to 2 only; the flag written by SetCoreColor stays, so
	/// NeverUsedColors still returns false afterwards.
	/// </summary>
	public static void DeleteColorPrefs()
	{
		PlayerPrefs.DeleteKey(CoreColorKey + "0_r_");
		PlayerPrefs.DeleteKey(CoreColorKey + "0_g_");
		PlayerPrefs.DeleteKey(CoreColorKey + "0_b_");
		
		PlayerPrefs.DeleteKey(CoreColorKey + "1_r_");
		PlayerPrefs.DeleteKey(CoreColorKey + "1_g_");
		PlayerPrefs.DeleteKey(CoreColorKey + "1_b_");
		
		PlayerPrefs.DeleteKey(CoreColorKey + "2_r_");
		PlayerPrefs.DeleteKey(CoreColorKey + "2_g_");
		PlayerPrefs.DeleteKey(CoreColorKey + "2_b_");
	}
	
	public static bool NeverUsedColors()
	{
		return PlayerPrefs.GetInt(CoreColorKey + "never_", 0) == 0;
	}

	public static int GetPlayerSessions()
	{
		return PlayerPrefs.GetInt(PlayerSessions, 0);
	}

	/// <summary>
	/// Increments the stored session count; GetPointerJoystick uses this count to pick its default.
	/// </summary>
	public static void InitPlayerSession()
	{
		PlayerPrefs.SetInt(PlayerSessions, GetPlayerSessions() + 1);
	}

    public static string GetPlayerBotInventory()
    {
        return PlayerPrefs.GetString(PlayerBotInventoryKey, GameConstants.STARTING_INVENTORY);
    }

	/// <summary>
	/// Same add-or-replace rule as SetPlayerCredits, but nothing is saved to disk here and no
	/// labels are refreshed.
	/// </summary>
	public static void SetPlayerLadderScore(int score, bool overwrite)
	{
		int ladderScore = score;
		if (!overwrite)
		{
			ladderScore += GetPlayerLadderScore();
		}	
		PlayerPrefs.SetInt(PlayerLadderScoreKey, ladderScore);
	}

	public static int GetPlayerLadderScore()
	{
		return PlayerPrefs.GetInt(PlayerLadderScoreKey, 0);
	}

	public static void AddPlayedTournmentsCount()
	{
		PlayerPrefs.SetInt(PlayedTournmentsCountKey, GetPlayedTournmentsCount() + 1);
	}

	public static int GetPlayedTournmentsCount()
	{
		return PlayerPrefs.GetInt(PlayedTournmentsCountKey, 0);
	}

	public static int GetPlayedTournment(int index)
	{
		// Returns -1 for an index that was never written.
		return PlayerPrefs.GetInt(PlayedTournmentsKey + index, -1);
	}

	/// <summary>
	/// The entry goes into the slot numbered by the current count, then the count grows: with 3
	/// entries stored the tournament goes under the key plus "3" and the count becomes 4. The daily
	/// played count rises as well.
	/// </summary>
	public static void SetPlayedTournment(int tournment)
	{
		PlayerPrefs.SetInt(PlayedTournmentsKey + GetPlayedTournmentsCount(), tournment);
		AddPlayedTournmentsCount();
		AddTodayPlayerdTournmentCount();
	}

	public static void SetTodayAvailableTournment(int tournment, int index)
	{
		PlayerPrefs.SetInt(TodayAvailableTournmentKey + index.ToString(), tournment);
	}

	public static int GetTodayAvailableTournment(int index)
	{
		// With no saved value this returns 0.
		return PlayerPrefs.GetInt(TodayAvailableTournmentKey + index.ToString());
	}

	public static int GetTodayPlayedTournmentCount()
	{
		return PlayerPrefs.GetInt(TodayPlayedTournmentCountKey, 0);
	}

	public static void AddTodayPlayerdTournmentCount()
	{
		PlayerPrefs.SetInt(TodayPlayedTournmentCountKey, GetTodayPlayedTournmentCount() + 1);
	}

	public static void ResetTodayPlayerdTournmentCount()
	{
		PlayerPrefs.SetInt(TodayPlayedTournmentCountKey, 0);
	}

	/// <summary>
	/// Per-index played flags are stored under the daily-count key string with the index appended;
	/// a missing flag reads 0, so the tournament counts as not played.
	/// </summary>
	public static bool GetPlayedAvailableTournament(int index)
	{
		return PlayerPrefs.GetInt(TodayPlayedTournmentCountKey + index) > 0;
	}

	public static void SetPlayedAvailableTournament(int index)
	{
		PlayerPrefs.SetInt(TodayPlayedTournmentCountKey + index, 1);
	}

	public static void ResetPlayedAvailableTournament(int index)
	{
		PlayerPrefs.SetInt(TodayPlayedTournmentCountKey + index, 0);
	}

	public static void SetLastTournmentsDate(System.DateTime date)
	{
		PlayerPrefs.SetString(LastTournmentsDateKey, date.ToString());
	}

	public static System.DateTime GetLastTournmentsDate()
	{
		string date = PlayerPrefs.GetString(LastTournmentsDateKey);
		// When no date has been stored, the result is one day before the current UTC time.
		if (string.IsNullOrEmpty(date))
		{
			return System.DateTime.UtcNow - new System.TimeSpan(1,0,0,0);
		}
		return System.DateTime.Parse(date);
	}

	/// <summary>
	/// Slot state is keyed per core id and slot number; the setter only ever stores 1, and the
	/// getter returns 0 for a slot never set.
	/// </summary>
	public static void SetCoreAvailableSlot(string core_id, int slot)
	{
		PlayerPrefs.SetInt(core_id + CoreAvailableSlotsKey + slot.ToString() , 1);
	}

	public static int GetCoreAvailableSlot(string core_id, int slot)
	{
		return PlayerPrefs.GetInt(core_id + CoreAvailableSlotsKey + slot.ToString(), 0);
	}

	public static void SetCoreSkin(string core_id, int skin)
	{
		PlayerPrefs.SetInt(core_id + CoreSelectedSkin, skin);
	}

	public static int GetCoreSkin(string core_id)
	{
		return PlayerPrefs.GetInt(core_id + CoreSelectedSkin, 0);
	}

	public static void UnlockSkin(string core_id, int skin)
	{
		PlayerPrefs.SetInt(core_id + CoreUnlockedSkinKey + skin.ToString(), 1);
	}
	
	/// <summary>
	/// True only when the stored value is exactly 1, as written by UnlockSkin; an absent key reads
	/// 0.
	/// </summary>
	public static bool CheckUnlockedSkin(string core_id, int skin)
	{
		return PlayerPrefs.GetInt(core_id + CoreUnlockedSkinKey + skin.ToString()) == 1;
	}
	
	public static bool CheckUnlockedPiece(string id, string name)
	{
		// The key joins id and name with "#_#" between them; any nonzero stored value counts as
		// unlocked.
		return PlayerPrefs.GetInt(UnlockedPieceKey + id + "#_#" + name) != 0;
	}
	
	public static void SetUnlockedPiece(string id, string name)
	{
		PlayerPrefs.SetInt(UnlockedPieceKey + id + "#_#" + name, 1);
	}
	
	public static int GetCoreVictories(string coreID)
	{
		return PlayerPrefs.GetInt(CoreVictoriesKey + coreID, 0);
	}
	
	/// <summary>
	/// Reads the current victory count, which defaults to 0, and stores it plus one.
	/// </summary>
	public static void SetCoreVictory(string coreID)
	{
		PlayerPrefs.SetInt(CoreVictoriesKey + coreID, GetCoreVictories(coreID) + 1);
	}


	public static bool AskedToRateGame()
	{
		return PlayerPrefs.GetInt(AskedToRateGameKey, 0) == 1;
	}

	public static void SetAskedToRateGame()
	{
		PlayerPrefs.SetInt(AskedToRateGameKey, 1);
	}

	public static int GetSelectedBattlebot()
	{
		return PlayerPrefs.GetInt(SelectedBattlebotKey, 0);
	}

	public static BattlebotUtils.BotInformation LoadSelectedBattlebot()
	{
		string bot = PlayerPrefs.GetString(SAVED_BATTLEBOTS[GetSelectedBattlebot()]);
        // Only this path applies the part-name substitution before parsing; LoadBattlebot(index)
        // parses the stored string unchanged.
        bot = bot.Replace("3Wheels", "4Wheels_Foxic");
		return BattlebotUtils.LoadBattlebot(bot);
	}

	public static BattlebotUtils.BotInformation LoadBattlebot(int index)
	{
		string bot = PlayerPrefs.GetString(SAVED_BATTLEBOTS[index]);
		return BattlebotUtils.LoadBattlebot(bot);
	}

	public static void SaveBattlebot(string battlebot, int index)
	{
		PlayerPrefs.SetString(SAVED_BATTLEBOTS[index], battlebot);
	}

	public static int GetSelectedLanguage()
	{
		// -1 is returned when no language has been chosen.
		return PlayerPrefs.GetInt(LanguageKey, -1);
	}

	public static void SetSelectedLanguage(int language)
	{
		PlayerPrefs.SetInt(LanguageKey, language);
	}
	
	public static float GetVolumeMaster()
	{
		return PlayerPrefs.GetFloat(VolumeMasterKey, 1f);
	}
	
	public static void SetVolumeMaster(float volume)
	{
		PlayerPrefs.SetFloat(VolumeMasterKey, volume);
	}
	
	public static float GetVolumeMusic()
	{
		// Music defaults to 0.7 while master volume defaults to 1.
		return PlayerPrefs.GetFloat(VolumeMusicKey, 0.7f);
	}
	
	public static void SetVolumeMusic(float volume)
	{
		PlayerPrefs.SetFloat(VolumeMusicKey, volume);
	}

	public static float GetJoystickOpacity()
	{
		return PlayerPrefs.GetFloat(JoystickOpacityKey, 1f);
	}
	
	public static void SetJoystickOpacity(float opacity)
	{
		PlayerPrefs.SetFloat(JoystickOpacityKey, opacity);
	}
    
    public static float GetHUDButtonsOpacity()
    {
        return PlayerPrefs.GetFloat(HUDButtonsOpacityKey, 1f);
    }
    
    public static void SetHUDButtonsOpacity(float opacity)
    {
        PlayerPrefs.SetFloat(HUDButtonsOpacityKey, opacity);
    }
    
    public static bool GetFixedJoystick()
	{
		// A missing key counts as on; only a stored 1 reads as true.
		bool isOn = PlayerPrefs.GetInt(FixedJoystickKey, 1).Equals(1);
		return isOn;
	}
	
	public static void SetFixedJoystick(bool val)
	{
		PlayerPrefs.SetInt(FixedJoystickKey, val ? 1 : 0);
	}
	
	public static bool GetPointerJoystick()
	{
		// Without a saved choice, the pointer joystick defaults to on while the session count is 0
		// or 1, and to off once the count exceeds 1.
		bool isOn = PlayerPrefs.GetInt(PointerJoystickKey, GameKeys.GetPlayerSessions() > 1 ? 0 : 1).Equals(1);
		return isOn;
	}
	
	public static void SetPointerJoystick(bool val)
	{
		PlayerPrefs.SetInt(PointerJoystickKey, val ? 1 : 0);
	}
	
	public static void SetQualityEffects(GameSettings.QualitySetting quality)
	{
		PlayerPrefs.SetInt(QualityEffectsKey, (int)quality);
	}
	
	public static GameSettings.QualitySetting GetQualityEffects()
	{
		// With no saved value, the quality is high.
		return (GameSettings.QualitySetting)PlayerPrefs.GetInt(QualityEffectsKey, (int)GameSettings.QualitySetting.high);
	}
	
	public static bool GetTutorialEnabled(string tutorialID)
	{
		// The stored flag is inverted: 0 or a missing key means the tutorial is still enabled, 1
		// means it was turned off.
		return PlayerPrefs.GetInt(TutorialKey + tutorialID, 0) == 0;
	}

    public static void SetTutorialEnabled(string tutorialID, bool enabled)
	{
        PlayerPrefs.SetInt(TutorialKey + tutorialID, enabled ? 0 : 1);
	}

	public static bool SavedVersionInstallation()
	{
		// True once any nonzero version number has been stored by SetVersionInstallation.
		return PlayerPrefs.GetInt(VersionInstallationKey, 0) != 0;
	}
	
	public static void SetVersionInstallation()
	{
		PlayerPrefs.SetInt(VersionInstallationKey, GameConstants.CurrentVersion);
	}
	
	public static void SaveKeys()
	{
		// Flushes every pending PlayerPrefs change to disk; setters other than credits and
		// inventory depend on this or on Unity saving at quit.
		PlayerPrefs.Save();
	}
}
