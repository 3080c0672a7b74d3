/*
 * Wraps PlayerPrefs as typed properties for level progress, the rating state, gameplay
 * multipliers, booster flags, coins and daily-bonus records, each reading 0 or false when its key
 * is absent. A scene copy publishes itself through the static Instance in Awake, and the last copy
 * to wake wins.
 */
using UnityEngine;

public class _DataManager : MonoBehaviour 
{

	public static _DataManager Instance;

	void Awake()
	{
		Instance = this;
	}

    #region LEVEL MANAGEMENT

    public int CurrentLevelNo
    {
        get
        {
            return PlayerPrefs.GetInt(_currentLevelNoPrefKey, 0);
        }
        set
        {
            PlayerPrefs.SetInt(_currentLevelNoPrefKey, value);
            PlayerPrefs.Save();
        }
    }

    public int LevelsUnlocked
    {
        get
        {
            return PlayerPrefs.GetInt(_levelsUnlockedPrefKey, 0);
        }
        set
        {
            // Progress only grows: with 3 stored, setting 2 is ignored, while setting 5 writes and
            // saves 5.
            if (value > LevelsUnlocked)
            {
                PlayerPrefs.SetInt(_levelsUnlockedPrefKey, value);
                PlayerPrefs.Save();
            }

        }
    }

    /// <summary>
    /// Instance field initializers run at construction, before Awake, so these keys are ready even
    /// though they are declared below the properties that read them.
    /// </summary>
    private string _currentLevelNoPrefKey = "CurrentLevelNo";
    private string _levelsUnlockedPrefKey = "LevelsUnlocked";

    public int RateUs
    {
        get
        {
            return PlayerPrefs.GetInt(_rateUsPrefsKey, 0);
        }
        set
        {
            PlayerPrefs.SetInt(_rateUsPrefsKey, value);
            PlayerPrefs.Save();
        }
    }
    private string _rateUsPrefsKey = "Rate Us";


#endregion


    #region EnemyMultipliers

    private const string ENEMYDAMAGE_MULTIPLIER_PREFS = "EnemyDamage_Multiplier";
    private const string SPEED_MULTIPLIER_PREFS = "Speed_Multiplier";
    private const string HEALTH_MULTIPLIER_PREFS = "Health_Multiplier";

    private const string USE_TIMERBOOSTER_PREFS = "Timer_Booster";
    
    private const string USE_SHIELDBOOSTER_PREFS = "Shield_Booster";
    
    private const string COINS_PREFS = "TotalCoins";

    public int EnemyDamage_Multiplier
    {
        get
        {
            return PlayerPrefs.GetInt(ENEMYDAMAGE_MULTIPLIER_PREFS, 0);
        }
        set
        {
            // Unlike the level and rating setters, this one does not call Save, so the value
            // reaches disk only when PlayerPrefs is saved later, for example on a normal
            // application quit.
            PlayerPrefs.SetInt(ENEMYDAMAGE_MULTIPLIER_PREFS, value);
        }
    }

    public int Speed_Multiplier
    {
        get
        {
            return PlayerPrefs.GetInt(SPEED_MULTIPLIER_PREFS, 0);
        }
        set
        {
            PlayerPrefs.SetInt(SPEED_MULTIPLIER_PREFS, value);
        }
    }

    public int Health_Multiplier
    {
        get
        {
            return PlayerPrefs.GetInt(HEALTH_MULTIPLIER_PREFS, 0);
        }
        set
        {
            PlayerPrefs.SetInt(HEALTH_MULTIPLIER_PREFS, value);
        }
    }
    
    public bool UseTimeBooster
    {
        get
        {
            // Stored as 1 or 0; any non-zero value read back counts as true.
            if (PlayerPrefs.GetInt(USE_TIMERBOOSTER_PREFS, 0) == 0)
                return false;
            else
                return true;
        }
        set
        {
            if (value)
                PlayerPrefs.SetInt(USE_TIMERBOOSTER_PREFS, 1);
            else
                PlayerPrefs.SetInt(USE_TIMERBOOSTER_PREFS, 0);
        }
    }
    
    public bool UseShieldBooster
    {
        get
        {
            if (PlayerPrefs.GetInt(USE_SHIELDBOOSTER_PREFS, 0) == 0)
                return false;
            else
                return true;
        }
        set
        {
            if (value)
                PlayerPrefs.SetInt(USE_SHIELDBOOSTER_PREFS, 1);
            else
                PlayerPrefs.SetInt(USE_SHIELDBOOSTER_PREFS, 0);
        }
    }

    public int Coins
    {
        get
        {
            return PlayerPrefs.GetInt(COINS_PREFS, 0);
        }
        set
        {
            // Callers add with +=, which reads the stored total, adds to it and writes the sum
            // back.
            PlayerPrefs.SetInt(COINS_PREFS, value);
        }
    }
    #endregion

    #region DailyBonusManagement

    private const string BONUS = "BONUS_";

    public void SET_BONUS_SHOWN(int _bonusId)
    {
        // Each bonus gets its own key: for example, id 2 writes 1 under BONUS_2. No method in this
        // class resets the flag to 0.
        PlayerPrefs.SetInt(BONUS + _bonusId, 1);
    }
    public bool IS_BONUS_SHOWN(int _bonusId)
    {
        if (PlayerPrefs.GetInt(BONUS + _bonusId, 0) == 0)
            return false;
        else
            return true;
    }

    private const string _totalBonusPrefs = "Total_Bonus_Given";


    /// <summary>
    /// This running count is stored apart from the per-id flags, and no code in this class keeps
    /// the two in step.
    /// </summary>
    public int Total_Bonus_Given
    {
        get
        {
            return PlayerPrefs.GetInt(_totalBonusPrefs, 0);
        }
        set
        {
            PlayerPrefs.SetInt(_totalBonusPrefs, value);
        }
    }


    #endregion


}
