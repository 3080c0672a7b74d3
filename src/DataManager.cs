using UnityEngine;

/// <summary>
/// Lifetime statistics, coins and the remove-ads flag, each read from and written to PlayerPrefs on
/// every access. Other scripts reach it through the static data.
/// </summary>
public class DataManager : MonoBehaviour
{
    public static DataManager data;

    private const string LIFETIME_COINS_PREFS = "LifeTimeCoins";
    /// <summary>
    /// The same key as _DataManager.Coins, so daily bonus coins and run coins add to one total.
    /// </summary>
    private const string TOTAL_COINS_PREFS = "TotalCoins";
    private const string BEST_SCORE_PREFS = "BestScore";
    private const string RED_DIAMONDS_PREFS = "RedDiamonds";
    private const string TOTAL_DISTANCE_PREFS = "TotalDistance";
    private const string GAMES_PLAYED_PREFS = "GamesPlayed";
    private const string BEST_DISTANCE_PREFS = "BestDistance";
    private const string HIGHEST_COINS_PREFS = "HighestCoins";
    private const string FIRST_TIME_PLAY_PREFS = "FirstTimePlay";

    void Awake()
    {
        data = this;
    }

    public int LifeTimeCoins
    {
        get { return PlayerPrefs.GetInt(LIFETIME_COINS_PREFS, 0); }
        set { PlayerPrefs.SetInt(LIFETIME_COINS_PREFS, value); }
    }

    /// <summary>
    /// 1 once ads are removed. Shares its key with the remove-ads purchase.
    /// </summary>
    public int RemoveAdds
    {
        get { return PlayerPrefs.GetInt(_GameManager._RemoveAdPrefs, 0); }
        set { PlayerPrefs.SetInt(_GameManager._RemoveAdPrefs, value); }
    }

    public int TotalCoins
    {
        get { return PlayerPrefs.GetInt(TOTAL_COINS_PREFS, 0); }
        set { PlayerPrefs.SetInt(TOTAL_COINS_PREFS, value); }
    }

    public int BestScore
    {
        get { return PlayerPrefs.GetInt(BEST_SCORE_PREFS, 0); }
        set { PlayerPrefs.SetInt(BEST_SCORE_PREFS, value); }
    }

    public int RedDiamonds
    {
        get { return PlayerPrefs.GetInt(RED_DIAMONDS_PREFS, 0); }
        set { PlayerPrefs.SetInt(RED_DIAMONDS_PREFS, value); }
    }

    public int TotalDistance
    {
        get { return PlayerPrefs.GetInt(TOTAL_DISTANCE_PREFS, 0); }
        set { PlayerPrefs.SetInt(TOTAL_DISTANCE_PREFS, value); }
    }

    public int GamesPlayed
    {
        get { return PlayerPrefs.GetInt(GAMES_PLAYED_PREFS, 0); }
        set { PlayerPrefs.SetInt(GAMES_PLAYED_PREFS, value); }
    }

    public int BestDistance
    {
        get { return PlayerPrefs.GetInt(BEST_DISTANCE_PREFS, 0); }
        set { PlayerPrefs.SetInt(BEST_DISTANCE_PREFS, value); }
    }

    public int HighestCoins
    {
        get { return PlayerPrefs.GetInt(HIGHEST_COINS_PREFS, 0); }
        set { PlayerPrefs.SetInt(HIGHEST_COINS_PREFS, value); }
    }

    /// <summary>
    /// 0 until the first run has ended, then 1.
    /// </summary>
    public int FirstTimePlay
    {
        get { return PlayerPrefs.GetInt(FIRST_TIME_PLAY_PREFS, 0); }
        set { PlayerPrefs.SetInt(FIRST_TIME_PLAY_PREFS, value); }
    }
}
