using UnityEngine;
using _CustomUtilities;

[System.Serializable]
public class DailyBonus
{
    public int _coinsReward;
}

/// <summary>
/// Offers the next daily bonus at most once a calendar day, while bonuses remain. Its position in
/// _dailyBonuses is the id of the bonus button that takes it.
/// </summary>
public class DailyBonusManager : PersistentSingleton<DailyBonusManager>
{
    public DailyBonus[] _dailyBonuses =
    {
        new DailyBonus { _coinsReward = 100 },
        new DailyBonus { _coinsReward = 200 },
        new DailyBonus { _coinsReward = 300 },
        new DailyBonus { _coinsReward = 400 },
        new DailyBonus { _coinsReward = 500 },
    };
    public BonusPanel_ViewPresenter _bonusPanel;

    private const string LAST_BONUS_DAY_PREFS = "Last_Bonus_Day";

    void Start()
    {
        string today = System.DateTime.Today.ToString("yyyy-MM-dd");
        int id = _DataManager.Instance.Total_Bonus_Given;
        if (PlayerPrefs.GetString(LAST_BONUS_DAY_PREFS, "") == today || id >= _dailyBonuses.Length)
            return;
        PlayerPrefs.SetString(LAST_BONUS_DAY_PREFS, today);
        if (!_DataManager.Instance.IS_BONUS_SHOWN(id))
        {
            _bonusPanel.gameObject.SetActive(true);
            _bonusPanel.Activate_Bonus_Button(id);
            _DataManager.Instance.SET_BONUS_SHOWN(id);
            _DataManager.Instance.Total_Bonus_Given = id + 1;
        }
    }
}
