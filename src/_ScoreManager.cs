/*
 * Tracks one run's distance, coins and score, along with the player's saved bests and lifetime
 * totals. Start loads the saved totals from DataManager.data and starts Score_Update as a
 * repeating tick. Each tick adds one distance unit while the player object is active, recomputes
 * the score, reports objective milestones and raises the best values. GameOver stops the tick,
 * folds the run into the totals and writes them back to DataManager.data. ResetScore zeroes the
 * run and restarts the tick.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms.GameCenter;
using UnityEngine.UI;
using DG.Tweening;

public class _ScoreManager : MonoBehaviour {

    public Text ScoreTextHud,CoinsTextHud,mainMenuTextCoins,DistanceTextHud;
    public Text total_Coins_Text_MainMenu;
    public Text scoreText_GO, Distancetext_GO, Coins_Text_GO;
    /// <summary>
    /// Rises by one per tick rather than from measured movement. At 0.15 seconds a tick, reaching
    /// 500 takes 75 seconds.
    /// </summary>
    public int _DistanceCovered;
    public int _MaxScore;
    public int _TotalDistanceCovered;
    public int _Coins;
    public int _TotalCoins;
    public int RedDiamonds;
    public int _Score;

    public Transform _InPanel, _OutPanel;
    public Text DistancePopUp;

    public static _ScoreManager Instance;

    [Header("Stats Variabls")]
	[Header("_____________________________")]
	public Text Total_Coins, Total_GamesPlayed, TotalDistanceCovered, HighestScoreText, BestDistanceText, highestCoinsText;
	public int LifeTimeCoins;
	int LifeTimeGamesPlayed;
	int LifeTimeDistance;
	int BestDistance;
	int BestCoins;
	public Text BestScoreText,HighScoreGO;
	/// <summary>
	/// Applied twice in the score formula, so the distance term grows with its square.
	/// </summary>
	public int _Multiplier = 2; 

	/// <summary>
	/// Lets the new-best pop-up show at most once per round. SetActiveFalse clears it and
	/// ResetScore sets it again.
	/// </summary>
	bool showMaxScorePopUp = true;

	private void Awake()
    {
		Instance = this;
	}

    private void Start() {

        _TotalCoins = DataManager.data.TotalCoins;
        _MaxScore = DataManager.data.BestScore;
        RedDiamonds = DataManager.data.RedDiamonds;

        total_Coins_Text_MainMenu.text = _TotalCoins.ToString();

        // First tick after 0.1 seconds, then every 0.15 seconds. ResetScore cancels this before
        // starting its own, so only one tick runs.
        InvokeRepeating("Score_Update",0.1f,0.15f);

        BestScoreText.gameObject.SetActive(false);

        GetStats();
    }

    /// <summary>
    /// Shows lifetime coins on the main menu, reloaded from DataManager.data rather than from the
    /// in-memory total.
    /// </summary>
    public void CoinsShow()
    {
		LifeTimeCoins = DataManager.data.LifeTimeCoins;
		mainMenuTextCoins.text = LifeTimeCoins.ToString();
    }

    //For Stats Update
    void GetStats()
	{
		// Copies the saved lifetime stats into the fields that SetStats later writes back, and
		// shows them on the stats panel.
		LifeTimeCoins = DataManager.data.LifeTimeCoins;
		LifeTimeDistance = DataManager.data.TotalDistance;
		LifeTimeGamesPlayed = DataManager.data.GamesPlayed;
		BestDistance = DataManager.data.BestDistance;
		BestCoins = DataManager.data.HighestCoins;

		TotalDistanceCovered.text = LifeTimeDistance.ToString();
		Total_GamesPlayed.text = LifeTimeGamesPlayed.ToString();
		Total_Coins.text = LifeTimeCoins.ToString();
		HighestScoreText.text = _MaxScore.ToString();
		BestDistanceText.text = BestDistance.ToString();
		highestCoinsText.text = BestCoins.ToString();
	}
	/// <summary>
	/// Counts the finished game, writes the lifetime and best values back to DataManager.data and
	/// refreshes the panel. GameOver calls it only after adding the run's coins and distance.
	/// </summary>
	void SetStats()
	{
        LifeTimeGamesPlayed++;
		DataManager.data.LifeTimeCoins = LifeTimeCoins;
		DataManager.data.TotalDistance = LifeTimeDistance;
		DataManager.data.GamesPlayed = LifeTimeGamesPlayed;
		DataManager.data.BestDistance = BestDistance;
		DataManager.data.HighestCoins = BestCoins;

		TotalDistanceCovered.text = LifeTimeDistance.ToString();
		Total_GamesPlayed.text = LifeTimeGamesPlayed.ToString();
		Total_Coins.text = LifeTimeCoins.ToString();
		HighestScoreText.text = _MaxScore.ToString();
		BestDistanceText.text = BestDistance.ToString();
		highestCoinsText.text = BestCoins.ToString();
	}

    public void coinsOnStore()
    {
        TotalCoinsUpdate(DataManager.data.LifeTimeCoins);
    }

    public void TotalCoinsUpdate(int value)
    {
        total_Coins_Text_MainMenu.text = value.ToString();
    }

    /// <summary>
    /// value is 1, 2 or 100 from the pickups. The first five bands are 100 wide, so every coin
    /// gained while the total sits inside a band reports that milestone again. For example, totals
    /// 100, 101 and 150 all report 100.
    /// </summary>
    public void Coins_Update(int value)
    {
        _Coins += value;
        CoinsTextHud.text = _Coins.ToString();

        if (_Coins >= 100 && _Coins < 200)
        {
            ObjectiveManager.Instance.UpdateObjective(100, "Coins");
        }
        else if (_Coins >= 500 && _Coins < 600)
        {
            ObjectiveManager.Instance.UpdateObjective(500, "Coins");
        }
        else if (_Coins >= 1000 && _Coins < 1100)
        {
            ObjectiveManager.Instance.UpdateObjective(1000, "Coins");
        }
        else if (_Coins >= 1500 && _Coins < 1600)
        {
            ObjectiveManager.Instance.UpdateObjective(1500, "Coins");
        }
        else if (_Coins >= 2000 && _Coins < 2100)
        {
            ObjectiveManager.Instance.UpdateObjective(2000, "Coins");
        }
        else if (_Coins >= 2500)
        {
            ObjectiveManager.Instance.UpdateObjective(2500, "Coins");
        }
    }

    public void UpdateRedDiamonds()
    {
        RedDiamonds++; 
    }

    /// <summary>
    /// Slides the distance pop-up back out; Score_Update schedules this 1.5 seconds after sliding
    /// it in.
    /// </summary>
    void ResetPopUp()
    {
        DistancePopUp.gameObject.transform.DOMove(_OutPanel.position, 0.5f);
    }

    void Score_Update()
    {
        // The tick keeps running while the player is inactive, but distance and score stay frozen.
        if (_GameManager.Instance.player.gameObject.activeSelf == false)
            return;

        _DistanceCovered += 1;
        if (_DistanceCovered % 500 == 0)
        {
            DistancePopUp.text =  _DistanceCovered + " m";
            DistancePopUp.gameObject.transform.DOMove(_InPanel.position, 0.5f);
            Invoke("ResetPopUp", 1.5f);
        }
        
        // Exact matches work because distance grows by exactly one per tick, so each milestone is
        // reported once per round.
        if (_DistanceCovered == 500)
        {
            ObjectiveManager.Instance.UpdateObjective(500, "Distance");
        }
        else if (_DistanceCovered == 1000)
        {
            ObjectiveManager.Instance.UpdateObjective(1000, "Distance");
        }
        else if (_DistanceCovered == 2000)
        {
            ObjectiveManager.Instance.UpdateObjective(2000, "Distance");
        }
        else if (_DistanceCovered == 3000)
        {
            ObjectiveManager.Instance.UpdateObjective(3000, "Distance");
        }
        else if (_DistanceCovered == 4000)
        {
            ObjectiveManager.Instance.UpdateObjective(4000, "Distance");
        }
        DistanceTextHud.text = _DistanceCovered.ToString() + " m";
        // With multiplier 2, distance 500 and 10 coins: (500*2 + 10*100)*2 = (1000 + 1000)*2 =
        // 4000.
        _Score = ((_DistanceCovered * _Multiplier) + (_Coins * 100)) * _Multiplier;

        // Points bands use strict bounds, and each tick inside a band reports it again. Coins move
        // the score in large steps. With multiplier 2 each coin adds 200 points, so a 100-coin
        // coconut bonus adds 20000 and can jump clean over the 25001–25554 band.
        if (_Score > 25000 && _Score < 25555)
        {
            ObjectiveManager.Instance.UpdateObjective(25000, "Points");
        }
        else if (_Score > 50000 && _Score < 55555)
        {
            ObjectiveManager.Instance.UpdateObjective(50000, "Points");
        }
        else if (_Score > 100000 && _Score < 111111)
        {
            ObjectiveManager.Instance.UpdateObjective(100000, "Points");
        }
        else if (_Score > 200000 && _Score < 222222)
        {
            ObjectiveManager.Instance.UpdateObjective(200000, "Points");
        }
        else if (_Score > 400000)
        {
            ObjectiveManager.Instance.UpdateObjective(400000, "Points");
        }

        if (_Score > _MaxScore)
        {
            _MaxScore = _Score;
            // FirstTimePlay is set to 1 in GameOver, so a player's very first run never shows the
            // new-best pop-up.
            if (DataManager.data.FirstTimePlay == 1)
            {
                if (showMaxScorePopUp)
                {
                    BestScoreText.gameObject.SetActive(true);
                    Invoke("SetActiveFalse", 1.5f);
                }
            }
            else
            {
                BestScoreText.gameObject.SetActive(false);
            }
        }

        // Bests rise during the tick but are written to DataManager.data only through SetStats at
        // game over.
        if (_DistanceCovered > BestDistance)
            BestDistance = _DistanceCovered;
        if (_Coins > BestCoins)
            BestCoins = _Coins;

        ScoreTextHud.text = _Score.ToString();
    }

    void SetActiveFalse()
    {
        BestScoreText.gameObject.SetActive(false);
        showMaxScorePopUp = false;
    }

    public void GameOver()
    {
        // Stops the tick so the final distance and score shown below no longer change.
        CancelInvoke("Score_Update");

        _TotalCoins += _Coins;
        total_Coins_Text_MainMenu.text = _TotalCoins.ToString();
        _TotalDistanceCovered += _DistanceCovered;
        HighScoreGO.text = _MaxScore.ToString();
        scoreText_GO.text = _Score.ToString();
        Distancetext_GO.text = _DistanceCovered.ToString() + " m";
        Coins_Text_GO.text = _Coins.ToString();
        BestScoreText.gameObject.SetActive(false);

        // The lifetime values are added here and then written out by SetStats. _GameManager runs
        // this once per run: at the death, or at a return to the menu while the player lives.
        LifeTimeCoins += _Coins;
        LifeTimeDistance += _DistanceCovered;

        DataManager.data.FirstTimePlay = 1;
        DataManager.data.BestScore = _MaxScore;
		DataManager.data.TotalCoins = _TotalCoins;
		// _TotalDistanceCovered is not loaded in Start, so it holds only this session's runs.
		// SetStats below writes TotalDistance again with LifeTimeDistance, and that later value is
		// the one that stays.
		DataManager.data.TotalDistance = _TotalDistanceCovered;

		SetStats();
    }

    /// <summary>
    /// Clears coins and distance and restarts the tick. _Score itself is recomputed on the first
    /// tick, which fires at once.
    /// </summary>
    public void ResetScore()
    {
        _Coins = 0;
        _DistanceCovered = 0;
		// Cancels the tick that Start or an earlier round left running, so only one tick runs.
		CancelInvoke("Score_Update");
		InvokeRepeating("Score_Update", 0f, 0.15f);
        showMaxScorePopUp = true;
        CoinsTextHud.text = _Coins.ToString();
        ScoreTextHud.text = 0.ToString();
    }
}
