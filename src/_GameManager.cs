/*
 * Controls one run of the game: it switches the menu, HUD, store and game-over panels and steps
 * the other managers through play, pause, resume, game over, restart and return to menu. Pause and
 * the delayed game-over step leave Time.timeScale at 0, so the paths back into play or the menus
 * set it to 1 again. The class also toggles sound, plays the settings slide animations and drains
 * four power-up bars.
 */
using UnityEngine;
using System.Collections;
using VacuumShaders.CurvedWorld;
using UnityEngine.UI;

public class _GameManager : MonoBehaviour
{

    [Header("UI_Paenls")]
    public GameObject _MainMenu;
    public GameObject _GameOver;
    public GameObject _PauseMenu;
    public GameObject _HudMenu;
    public GameObject _Store;
    public GameObject _UpgradeStore;
    public GameObject _ExitPanel;
    public GameObject _ShowObjPanel;
    public GameObject player;

    public Transform _CheckPoint;
    public Canvas mainCanvas;
    public Image[] fillBar;
    public GameObject[] powerUp;
    public Transform[] barPos;
    public static _GameManager Instance;



    [Header("____________________________________________")]



    [Header("Sprites for Sound")]
    public Sprite _SoundOnSprite;
    public Sprite _SoundOffSprite;
    public Image _SoundImage;
    bool _soundOn = true;



    [HideInInspector]
    public bool isPlayerDead;
    [HideInInspector]
    public bool isGamePaused;
    [HideInInspector]
    public bool isGamePlay;
    public GameObject shieldPrefab;
    public GameObject magnetBar;
    public GameObject MagnetWall;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
        isMagnetPick = false;
        isPlayerDead = false;
        // The player waits at the checkpoint with input disabled until PlayGame turns input on.
        player.transform.position = _CheckPoint.position;
        isGamePaused = false;
        isGamePlay = false;
        // Cached here because WaitGameOver resets the path turn at the end of every run.
        turn = FindObjectOfType<PathTurn>();
        PlayerInput.enabled = false;
    }

    /// <summary>
    /// Must be started with StartCoroutine; WaitForSeconds counts scaled time, so while timeScale
    /// is 0 the object is not activated.
    /// </summary>
    public IEnumerator Timer_To_Activate_Object(float time, GameObject go)
    {
        yield return new WaitForSeconds(time);
        go.SetActive(true);
    }
    // Use this for initialization
    void Start()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        _MainMenu.SetActive(true);
        DataManager.data.LifeTimeCoins += 1700;
        _ScoreManager.Instance.CoinsShow();
        _HudMenu.SetActive(false);
        for (int x = 0; x < powerUp.Length; x++)
        {
            powerUp[x].SetActive(false);
        }

        Instance.googleanalytic.LogScreen("Main View");
        googleanalytic.StartSession();
    }

    PathTurn turn;
    public Behaviour PlayerInput;
    void Update()
    {
        // Escape also reports the Android back button. On the main menu it may show an ad and
        // opens the exit panel one second later; in the store it steps back to the upgrade store.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (_MainMenu.gameObject.activeSelf)
            {
                // RemoveAdds equal to 0 means ads are still enabled; the same test guards every
                // interstitial in this class.
                if (DataManager.data.RemoveAdds == 0) 
                    ConsoliAds.Instance.ShowInterstitial(0);
                // Invoke follows scaled time, so this relies on timeScale being 1 while the main
                // menu is shown.
                Invoke("WaitForGameExitPanel", 1.0f);
            }
            else if (_Store.activeSelf)
            {
                _Store.SetActive(false);
                _UpgradeStore.SetActive(true);
            }
        }
    }
    void WaitForGameExitPanel()
    {
        _ExitPanel.SetActive(true);
    }
    /// <summary>
    /// Starts a run from the main menu: path and objectives are reset, time runs again, the score
    /// restarts, the player is shown with colliders and input on, and the round timer restarts.
    /// </summary>
    public void PlayGame()
    {
        if (DataManager.data.RemoveAdds == 0)
            ConsoliAds.Instance.ShowInterstitial(1);
        PathManager.get.Reset();
        ObjectiveManager.Instance.Reset();
        mainCamera.SetActive(true);
        Time.timeScale = 1;
        _SoundManager.Instance.Play_Gameplay_Sound();
        _SoundManager.Instance.Play_ButtonClick_Sound();
        TutorialManager.Instance.StartTutorail();
        PathManager.get.StartGame();
        _ScoreManager.Instance.ResetScore();
        player.SetActive(true);
        isPlayerDead = false;
        ColliderReset(false);
        PlayerInput.enabled = true;
        PathManager.get.StopGame();
        Timer.time.RestartWait();
        Instance.googleanalytic.LogScreen("GamePlayScene");
    }
    public void PauseGame()
    {
        if (DataManager.data.RemoveAdds == 0) 
            ConsoliAds.Instance.ShowInterstitial(0);
        // A timeScale of 0 freezes physics, scaled Invoke calls and the coroutine above until
        // ResumeGame or Resume sets it back to 1.
        Time.timeScale = 0;
        _SoundManager.Instance.Play_ButtonClick_Sound();
        _SoundManager.Instance.MenuSound();
        PathManager.get.StopGame();
    }
    /// <summary>
    /// ResumeGame returns to play with the timer and gameplay music; Resume only restarts time,
    /// switches to menu music and refreshes the coin display.
    /// </summary>
    public void ResumeGame()
    {
        Timer.time.StartTimer();
        _SoundManager.Instance.Play_Gameplay_Sound();
        Time.timeScale = 1;
        _SoundManager.Instance.Play_ButtonClick_Sound();

    }
    public void Resume()
    {
        Time.timeScale = 1;
        _SoundManager.Instance.MenuSound();
        _ScoreManager.Instance.CoinsShow();
    }
    /// <summary>
    /// Ends a run in two stages. Right away it disables the player's colliders so no more hits
    /// register, stops the magnet and informs the score, tutorial, objective and movement code; one
    /// second later WaitGameOver freezes time and shows the result.
    /// </summary>
    public void GameOver()
    {
        ColliderReset(true);
        Instance.magnetOn = false;
        Instance.googleanalytic.LogScreen("GameOverScene");
        _SoundManager.Instance.BG_Source.Stop();
        _ScoreManager.Instance.CoinsShow();
        player.GetComponent<_PlayerMovement>().GameOver();
        TutorialManager.Instance.GameOver();
        _ScoreManager.Instance.GameOver();
        _Player_PickUps.pickUps.StopMegnet();
        isPlayerDead = true;
        ObjectiveManager.Instance.GameOver();

        for (int x = 0; x < powerUp.Length; x++)
        {
            powerUp[x].SetActive(false);
        }
        // Runs on scaled time while timeScale is still 1; if the game is paused within that
        // second, the result screen waits too.
        Invoke("WaitGameOver", 1.0f);

    }
    void WaitGameOver()
    {
        PathManager.get.StopGame();
        Time.timeScale = 0;
        if (ObjectiveManager.Instance.isObjectiveClear == true)
        {
            _ShowObjPanel.SetActive(true);
        }
        else
        {
            _GameOver.SetActive(true);
        }
        turn.PathTurnReset();
        _HudMenu.SetActive(false);
        // Gravity is switched off before the player is moved back to the checkpoint and hidden,
        // ready for Restart or PlayGame.
        player.GetComponent<Rigidbody>().useGravity = false;
        player.transform.position = _CheckPoint.position;
        player.gameObject.SetActive(false);
    }
    /// <summary>
    /// true disables and false enables every Collider on the player and its active children.
    /// </summary>
    void ColliderReset(bool value)
    {
        if (value)
        {
            Collider[] playerPart;
            playerPart = player.gameObject.GetComponentsInChildren<Collider>();
            foreach (Collider part in playerPart)
            {
                part.enabled = false;
            }
        }
        else
        {
            Collider[] playerPart;
            playerPart = player.gameObject.GetComponentsInChildren<Collider>();
            foreach (Collider part in playerPart)
            {
                part.enabled = true;
            }
        }
    }

    public void ReturnToMainMenu()
    {
        Time.timeScale = 1;
        PathManager.get.Reset();
        _Player_PickUps.pickUps.StopMegnet();
        PathManager.get.GameOver();
        _SoundManager.Instance.Play_ButtonClick_Sound();
        _SoundManager.Instance.MenuSound();
        PathManager.get.Reset();
        for (int x = 0; x < powerUp.Length; x++)
        {
            powerUp[x].SetActive(false);
        }
        // If GameOver never ran for this run (isPlayerDead is still false), the score's game-over
        // step runs here instead.
        if (!isPlayerDead) _ScoreManager.Instance.GameOver();
        PathManager.get.GameOver();
        ColliderReset(false);
        player.SetActive(false);
        isPlayerDead = false;
        _ScoreManager.Instance.CoinsShow();
        _GameOver.SetActive(false);
        _MainMenu.SetActive(true);
        _HudMenu.SetActive(false);
    }

    /// <summary>
    /// Starts a new run straight from the game-over state: it restores time, brings the player back
    /// at the checkpoint with colliders on, hides the shield and magnet visuals, resets objectives,
    /// score and timer, and regenerates the path.
    /// </summary>
    public void Restart()
    {
        if (DataManager.data.RemoveAdds == 0)
            ConsoliAds.Instance.ShowInterstitial(0);
        Time.timeScale = 1;
        PathManager.get.GameOver();
        player.SetActive(true);
        _SoundManager.Instance.Play_Gameplay_Sound();
        _SoundManager.Instance.Play_ButtonClick_Sound();
        for (int x = 0; x < powerUp.Length; x++)
        {
            powerUp[x].SetActive(false);
        }

        _Player_PickUps.pickUps.StopMegnet();
        ObjectiveManager.Instance.Reset();
        ColliderReset(false);
        player.transform.position = _CheckPoint.position;

        TutorialManager.Instance.StartTutorail();
        shieldPrefab.SetActive(false);
        magnetBar.SetActive(false);
        MagnetWall.SetActive(false);

        _HudMenu.SetActive(true);
        _ScoreManager.Instance.ResetScore();
        PathManager.get.ReGeneratePath();
        isPlayerDead = false;
        _GameOver.SetActive(false);
        Timer.time.RestartWait();
    }

    void ActivePlayer()
    {
    }

    /// <summary>
    /// _soundOn starts true; after switching off, the argument !_soundOn is true, which mutes both
    /// the effects source and the music source.
    /// </summary>
    public void Sound()
    {

        if (_soundOn)
        {
            _soundOn = false;
            _SoundImage.sprite = _SoundOffSprite;
            _SoundManager.Instance.Pause_Resume_GameplaySounds(!_soundOn);
        }
        else
        {
            _SoundImage.sprite = _SoundOnSprite;
            _soundOn = true;
            _SoundManager.Instance.Pause_Resume_GameplaySounds(!_soundOn);
        }
    }

    [Header("Animators")]
    public TransitionMove[] allAnimators;
    /// <summary>
    /// Tracks whether the settings animators were last played forward, so each press plays them in
    /// the other direction.
    /// </summary>
    bool isOn;

    public void SettingsButtonOnPress()
    {
        _SoundManager.Instance.Play_ButtonClick_Sound();

        if (isOn == false)
        {
            foreach (TransitionMove item in allAnimators)
            {
                item.playForward();
            }
            isOn = true;
        }
        else
        {
            foreach (TransitionMove item in allAnimators)
            {
                item.playReverse();
            }
            isOn = false;
        }
    }
    public void SetIDleButton()
    {
        foreach (TransitionMove item in allAnimators)
        {
            item.playReverse();
        }
        isOn = false;
    }
    public void GameExit()
    {
        Application.Quit();
    }
    #region APP_BUTTONS
    public GameObject mainMenuItems;

    public void MoreAppsButton()
    {
        Application.OpenURL("https://play.google.com/store/apps/dev?id=1234567890123456789&hl=en");
    }

    public void LikeUsButton()
    {
        Application.OpenURL("http://play.google.com/store/apps/details?id=com.example.runnergame");
    }

    #endregion
    public GameObject mainCamera;


    [HideInInspector]
    public bool isMagnetPick;

    public bool magnetOn;

    /// <summary>
    /// Each call shows indicator 0 and subtracts value from bar 0; once the fill is at or below
    /// 0.01, the indicator is hidden and the call returns without subtracting. Image clamps
    /// fillAmount to 0..1, so with a fill of 0.05 and a value of 0.03 the calls give 0.02, then 0,
    /// then hide. No code in this class raises fillAmount again.
    /// </summary>
    public void ShowMagnetPowerUpBar(float value)
    {
        if (fillBar[0].fillAmount <= 0.01)
        {
            powerUp[0].gameObject.SetActive(false);
            return;
        }
        else
        {
            if (!powerUp[0].gameObject.activeSelf)
            {
                powerUp[0].gameObject.SetActive(true);
            }
        }
        fillBar[0].fillAmount -= value;
    }

    /// <summary>
    /// Drains the same way as the magnet bar, on fillBar[1] and powerUp[1]; the two arrays must
    /// line up by index and hold at least four entries.
    /// </summary>
    public void ShowDoublePowerUpBar(float value)
    {
        if (fillBar[1].fillAmount <= 0.01)
        {
            powerUp[1].gameObject.SetActive(false);
            return;
        }
        else
        {
            if (!powerUp[1].gameObject.activeSelf)
            {
                powerUp[1].gameObject.SetActive(true);
            }
        }
        fillBar[1].fillAmount -= value;
    }

    public void ShowBoosterPowerUpBar(float value)
    {
        if (fillBar[2].fillAmount <= 0.01)
        {
            powerUp[2].gameObject.SetActive(false);
            return;
        }
        else
        {
            if (!powerUp[2].gameObject.activeSelf)
            {
                powerUp[2].gameObject.SetActive(true);
            }
        }
        fillBar[2].fillAmount -= value;
    }

    public void ShowShieldPowerUpBar(float value)
    {
        if (fillBar[3].fillAmount <= 0.01)
        {
            powerUp[3].gameObject.SetActive(false);
            return;
        }
        else
        {
            if (!powerUp[3].gameObject.activeSelf)
            {
                powerUp[3].gameObject.SetActive(true);
            }
        }
        fillBar[3].fillAmount -= value;
    }

    public const string RemoveAds_IAP_Key = "com.usaf.removeads";
    public const string Tutorial_key_Prefs = "Tutorial_Shown";
    public const string _RemoveAdPrefs = "RemoveAds";

    public GoogleAnalyticsV4 googleanalytic;

}
