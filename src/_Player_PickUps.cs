/*
 * Handles what the player's collider touches during a run. Coins, red diamonds and coconuts add to
 * the score. Fire and devil hazards end the run unless a shield or booster is active. Magnet,
 * booster, shield and sunglasses pickups switch on timed power-ups. Each power-up is a bool flag
 * plus a coroutine that waits the duration read from _StoreManagers and then clears the flag and
 * hides its visual. While a flag is set, Update passes each frame's share of that duration to the
 * matching _GameManager bar method. TapToGetPower grants a random power-up, or 100 coins early in
 * a run, and StopMegnet clears every flag and timer at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using VacuumShaders.CurvedWorld;

public class _Player_PickUps : MonoBehaviour
{
    /// <summary>
    /// Set to this instance in Start, so other code can reach the player's pickup state only after
    /// Start has run.
    /// </summary>
    public static _Player_PickUps pickUps;
    public GameObject shieldPrefab;

    public GameObject magnetBar;
    public GameObject _BoosterPrefab;
    public Transform _Coin_Picker;
    public Sprite[] deathSprites;
    public Image DeathImage;

    [HideInInspector] public bool shieldActive;
    [HideInInspector] public bool boostUp;
    /// <summary>
    /// Set by sunglasses or by a random grant. While it is set, each coin counts as two instead of
    /// one.
    /// </summary>
    bool doubleCoins;
    [HideInInspector] public bool Magnetpick;
    /// <summary>
    /// Counts coconuts toward the next 100-coin bonus (see the coconut branch). Nothing here resets
    /// it between runs.
    /// </summary>
    private int coconutCount;
    //Tags

    private string coinTag = "coin";
    /// <summary>
    /// Gets its three hazard tags in Start. Before that, no fire object matches and none can kill
    /// the player.
    /// </summary>
    private List<string> fireEmojiTag = new List<string>();

    private string DevilEmojiTag = "Devil";
    private string MagnetTag = "Magnet";
    private string shieldTag = "Shield";
    private string sunGlassesTag = "Sunglasses";
    private string Booster = "Booster";
    private string BigDiamond = "BigDiamond";
    private string coconut = "coconut";
    public GameObject magnetGameObject;
    private bool deathByHit;

    /// <summary>
    /// Per-run pickup counters, zeroed in OnEnable and OnDisable. They feed objective milestones at
    /// exact counts 2, 5, 7 and 10.
    /// </summary>
    [HideInInspector] public int _CurrentDiamondPickInOneRun;
    [HideInInspector] public int _CurrentMagnetPickInOneRun;
    //PowerUp Fill Bar 
    public GameObject handCue;

    public Image fillBarImage;
    public Sprite fillBarCompleted;
    public Sprite fillBarEmpty;
    public Image BarCompleted;
    public Text powerUpText;


    private void Start()
    {
        pickUps = this;

        fireEmojiTag.Add("Fire");
        fireEmojiTag.Add("LFire");
        fireEmojiTag.Add("RFire");

        _GameManager.Instance._HudMenu.SetActive(true);
        magnetGameObject.SetActive(false);
    }

    /// <summary>
    /// Unity calls this for each trigger the player enters. The first matching tag picks one
    /// branch. Pickup branches hide the touched object with SetActive(false) rather than destroying
    /// it, while hazard branches leave the hazard in place.
    /// </summary>
    private void OnTriggerEnter(Collider coll)
    {
        if (coll.CompareTag(coinTag))
        {
            _GameManager.Instance._HudMenu.SetActive(true);
            if (doubleCoins)
            {
                _ScoreManager.Instance.Coins_Update(2);
            }
            else
            {
                _ScoreManager.Instance.Coins_Update(1);
            }
            coll.gameObject.SetActive(false);
            _SoundManager.Instance.CoinPickUp();
        }

        else if (fireEmojiTag.Contains(coll.gameObject.tag))
        {
            // A shield or a running booster lets the player pass through. Otherwise the player
            // object is switched off, which also triggers OnDisable and zeroes the run counters,
            // before _GameManager ends the game.
            if (shieldActive == false && boostUp == false)
            {
                deathByHit = true;
                _SoundManager.Instance.DeathSound();
                gameObject.SetActive(false);
                shieldPrefab.SetActive(false);
                magnetBar.SetActive(false);
                _GameManager.Instance.GameOver();
            }
        }

        else if (coll.CompareTag(DevilEmojiTag))
        {
            if (shieldActive == false && boostUp == false)
            {
                deathByHit = true;
                _SoundManager.Instance.DeathSound();
                gameObject.SetActive(false);
                _GameManager.Instance.GameOver();
            }
        }

        else if (coll.CompareTag(MagnetTag))
        {
            // A magnet touched while one is running is only hidden and counted; its timer is not
            // restarted.
            if (!Magnetpick)
            {
                magnetGameObject.SetActive(true);
                Magnetpick = true;
                _GameManager.Instance.isMagnetPick = Magnetpick;
                // Rearranges bar icons. When powerUp[3] is hidden while [1] and [2] show,
                // powerUp[2] takes slot barPos[3]; otherwise it sits in barPos[2]. The same two
                // blocks repeat in the booster, shield and sunglasses branches.
                if (!_GameManager.Instance.powerUp[3].activeSelf && _GameManager.Instance.powerUp[1].activeSelf && _GameManager.Instance.powerUp[2].activeSelf)
                {
                    _GameManager.Instance.powerUp[2].gameObject.transform.localPosition = _GameManager.Instance.barPos[3].localPosition;
                }
                else
                {
                    _GameManager.Instance.powerUp[2].gameObject.transform.localPosition = _GameManager.Instance.barPos[2].localPosition;
                }

                // Mirror case: powerUp[3] moves up to slot barPos[2] when powerUp[2] is hidden
                // while [3] and [0] show; otherwise it stays in barPos[3].
                if (!_GameManager.Instance.powerUp[2].activeSelf && _GameManager.Instance.powerUp[3].activeSelf && _GameManager.Instance.powerUp[0].activeSelf)
                {
                    _GameManager.Instance.powerUp[3].gameObject.transform.localPosition = _GameManager.Instance.barPos[2].localPosition;
                }
                else
                {
                    _GameManager.Instance.powerUp[3].gameObject.transform.localPosition = _GameManager.Instance.barPos[3].localPosition;
                }
                // In this file fillBar[0] belongs to the magnet, [1] to double coins, [2] to the
                // booster and [3] to the shield. Each bar starts full when its power-up begins.
                _GameManager.Instance.fillBar[0].fillAmount = 1;
                _GameManager.Instance.magnetOn = true;
                StartCoroutine(ResetMagnetTime());
            }
            coll.gameObject.SetActive(false);
            // Counted for every magnet touched, running or not. Because milestones match exact
            // counts, the fifth magnet reports 5 exactly once.
            _CurrentMagnetPickInOneRun++;
            if (_CurrentMagnetPickInOneRun == 2)
                ObjectiveManager.Instance.UpdateObjective(2, "Magnets");
            else if (_CurrentMagnetPickInOneRun == 5)
                ObjectiveManager.Instance.UpdateObjective(5, "Magnets");
            else if (_CurrentMagnetPickInOneRun == 7)
                ObjectiveManager.Instance.UpdateObjective(7, "Magnets");
            else if (_CurrentMagnetPickInOneRun == 10)
                ObjectiveManager.Instance.UpdateObjective(10, "Magnets");
        }

        else if (coll.CompareTag(Booster))
        {
            _SoundManager.Instance.ObjectPickUp();
            coll.gameObject.SetActive(false);
            // A second booster during a boost is hidden and plays its sound but grants nothing.
            if (!boostUp)
            {
                PowerUpTextShow("Speed Booster");
                _GameManager.Instance.fillBar[2].fillAmount = 1;
                PathManager.get.Booster();
                _BoosterPrefab.SetActive(true);
                boostUp = true;

                if (!_GameManager.Instance.powerUp[3].activeSelf && _GameManager.Instance.powerUp[1].activeSelf && _GameManager.Instance.powerUp[2].activeSelf)
                {
                    _GameManager.Instance.powerUp[2].gameObject.transform.localPosition = _GameManager.Instance.barPos[3].localPosition;
                }
                else
                {
                    _GameManager.Instance.powerUp[2].gameObject.transform.localPosition = _GameManager.Instance.barPos[2].localPosition;
                }

                if (!_GameManager.Instance.powerUp[2].activeSelf && _GameManager.Instance.powerUp[3].activeSelf && _GameManager.Instance.powerUp[0].activeSelf)
                {
                    _GameManager.Instance.powerUp[3].gameObject.transform.localPosition = _GameManager.Instance.barPos[2].localPosition;
                }
                else
                {
                    _GameManager.Instance.powerUp[3].gameObject.transform.localPosition = _GameManager.Instance.barPos[3].localPosition;
                }

                StartCoroutine(ResetBoosterTime());
            }
        }

        else if (coll.CompareTag(shieldTag))
        {


            if (!shieldActive)
            {
                PowerUpTextShow("Shield");
                _GameManager.Instance.fillBar[3].fillAmount = 1;
                if (!_GameManager.Instance.powerUp[3].activeSelf && _GameManager.Instance.powerUp[1].activeSelf && _GameManager.Instance.powerUp[2].activeSelf)
                {
                    _GameManager.Instance.powerUp[2].gameObject.transform.localPosition = _GameManager.Instance.barPos[3].localPosition;
                }
                else
                {
                    _GameManager.Instance.powerUp[2].gameObject.transform.localPosition = _GameManager.Instance.barPos[2].localPosition;
                }

                if (!_GameManager.Instance.powerUp[2].activeSelf && _GameManager.Instance.powerUp[3].activeSelf && _GameManager.Instance.powerUp[0].activeSelf)
                {
                    _GameManager.Instance.powerUp[3].gameObject.transform.localPosition = _GameManager.Instance.barPos[2].localPosition;
                }
                else
                {
                    _GameManager.Instance.powerUp[3].gameObject.transform.localPosition = _GameManager.Instance.barPos[3].localPosition;
                }

                shieldActive = true;
                StartCoroutine(ResetShieldTime());

            }
            coll.gameObject.SetActive(false);
            _SoundManager.Instance.ObjectPickUp();
        }

        else if (coll.CompareTag(sunGlassesTag))
        {
            // Returns before hiding the object, so sunglasses touched during double coins stay in
            // the scene.
            if (doubleCoins) return;
            _SoundManager.Instance.ObjectPickUp();
            doubleCoins = true;
            _GameManager.Instance.fillBar[1].fillAmount = 1;
            PowerUpTextShow("2x");
            if (!_GameManager.Instance.powerUp[3].activeSelf && _GameManager.Instance.powerUp[1].activeSelf && _GameManager.Instance.powerUp[2].activeSelf)
            {
                _GameManager.Instance.powerUp[2].gameObject.transform.localPosition = _GameManager.Instance.barPos[3].localPosition;
            }
            else
            {
                _GameManager.Instance.powerUp[2].gameObject.transform.localPosition = _GameManager.Instance.barPos[2].localPosition;
            }

            if (!_GameManager.Instance.powerUp[2].activeSelf && _GameManager.Instance.powerUp[3].activeSelf && _GameManager.Instance.powerUp[0].activeSelf)
            {
                _GameManager.Instance.powerUp[3].gameObject.transform.localPosition = _GameManager.Instance.barPos[2].localPosition;
            }
            else
            {
                _GameManager.Instance.powerUp[3].gameObject.transform.localPosition = _GameManager.Instance.barPos[3].localPosition;
            }
            StartCoroutine(ResetDoubleCoinsTIme());
            coll.gameObject.SetActive(false);
        }

        else if (coll.gameObject.CompareTag(BigDiamond))
        {
            _ScoreManager.Instance.UpdateRedDiamonds();
            coll.gameObject.SetActive(false);
            _SoundManager.Instance.CoinPickUp();
            _CurrentDiamondPickInOneRun++;
            if (_CurrentDiamondPickInOneRun == 2)
                ObjectiveManager.Instance.UpdateObjective(2, "RedDiamonds");
            else if (_CurrentDiamondPickInOneRun == 5)
                ObjectiveManager.Instance.UpdateObjective(5, "RedDiamonds");
            else if (_CurrentDiamondPickInOneRun == 7)
                ObjectiveManager.Instance.UpdateObjective(7, "RedDiamonds");
            else if (_CurrentDiamondPickInOneRun == 10)
                ObjectiveManager.Instance.UpdateObjective(10, "RedDiamonds");
        }
        else if (coll.gameObject.CompareTag(coconut))
        {
            // Every sixth coconut pays out. Coconuts one to five raise the count from 0 to 5, and
            // the sixth finds 5, adds 100 coins and resets the count to 0.
            if (coconutCount >= 5)
            {
                _ScoreManager.Instance.Coins_Update(100);
                coconutCount = 0;
            }
            else
            {
                coconutCount++;
            }
            coll.gameObject.SetActive(false);
            _SoundManager.Instance.CoinPickUp();
        }
    }


    /// <summary>
    /// Each Reset coroutine waits the seconds set in _StoreManagers and then undoes its power-up.
    /// StopAllCoroutines in StopMegnet is the only way this file ends one early.
    /// </summary>
    IEnumerator ResetBoosterTime()
    {
        yield return new WaitForSeconds(_StoreManagers.instance._BoosterTime);
        PathManager.get.BoosterReset();
        _BoosterPrefab.SetActive(false);
        boostUp = false;
        StopCoroutine(ResetBoosterTime());
        yield return null;
    }

    IEnumerator ResetShieldTime()
    {
        yield return new WaitForSeconds(_StoreManagers.instance._ShieldTime);
        shieldPrefab.SetActive(false);
        shieldActive = false;
        StopCoroutine(ResetShieldTime());
        yield return null;
    }

    IEnumerator ResetDoubleCoinsTIme()
    {
        yield return new WaitForSeconds(_StoreManagers.instance._DoubleCoinsDistance);
        doubleCoins = false;
        StopCoroutine(ResetDoubleCoinsTIme());
        yield return null;
    }

    /// <summary>
    /// Besides the flag and visual, this also clears _GameManager's magnet flag and hides the
    /// magnet bar.
    /// </summary>
    IEnumerator ResetMagnetTime()
    {
        yield return new WaitForSeconds(_StoreManagers.instance._MagnetsTime);
        Magnetpick = false;
        _GameManager.Instance.isMagnetPick = Magnetpick;
        magnetBar.SetActive(false);
        magnetGameObject.SetActive(false);
        StopCoroutine(ResetMagnetTime());
        yield return null;
    }

    /// <summary>
    /// Ends every power-up: the four flags (and the game manager's magnet flag) are cleared, the
    /// magnet and booster visuals hidden and the running timers stopped, so that an old timer
    /// cannot cut a new power-up short.
    /// </summary>
    public void StopMegnet()
    {
        Magnetpick = false;
        _GameManager.Instance.isMagnetPick = Magnetpick;
        shieldActive = boostUp = doubleCoins = false;
        magnetGameObject.SetActive(false);
        _BoosterPrefab.SetActive(false);
        fillBarImage.fillAmount = 0f;
        StopAllCoroutines();
    }

    void PowerUpTextClose()
    {
        powerUpText.gameObject.SetActive(false);
    }

    void PowerUpTextShow(string s)
    {
        powerUpText.text = s;
        powerUpText.gameObject.SetActive(true);
        // Hides the text 1 second after the latest show.
        CancelInvoke("PowerUpTextClose");
        Invoke("PowerUpTextClose", 1f);
    }

    /// <summary>
    /// Random.Range on ints excludes its upper bound, so power is 1 to 4 with equal odds. If the
    /// rolled power-up is already running, the method returns and the tap grants nothing. Before
    /// distance 2000 the bar always pays 100 coins instead.
    /// </summary>
    void RandomPowerUpOnBarFill()
    {
        int power = 0;

        if (_ScoreManager.Instance._DistanceCovered >= 2000)
        {
            power = Random.Range(1, 5);

            switch (power)
            {
                case 1: //Shield
                    if (shieldActive) return;
                    PowerUpTextShow("Shield");
                    shieldActive = true;
                    _GameManager.Instance.fillBar[3].fillAmount = 1;
                    StartCoroutine(ResetShieldTime());
                    break;

                case 3: //Booster
                    if (boostUp) return;
                    PowerUpTextShow("Speed Booster");
                    _GameManager.Instance.fillBar[2].fillAmount = 1;
                    PathManager.get.Booster();
                    _BoosterPrefab.SetActive(true);
                    boostUp = true;
                    StartCoroutine(ResetBoosterTime());
                    break;

                case 2: //Double Coins
                    if (doubleCoins) return;
                    _SoundManager.Instance.ObjectPickUp();
                    doubleCoins = true;
                    _GameManager.Instance.fillBar[1].fillAmount = 1;

                    StartCoroutine(ResetDoubleCoinsTIme());
                    break;

                case 4: //Magnet
                    if (Magnetpick) return;
                    magnetGameObject.SetActive(true);
                    Magnetpick = true;
                    _GameManager.Instance.fillBar[0].fillAmount = 1;
                    StartCoroutine(ResetMagnetTime());
                    break;
            }
        }
        else
        {
            _ScoreManager.Instance.Coins_Update(100);
            PowerUpTextShow("100 Coins");
        }
    }


    /// <summary>
    /// Starting a run with zero pickups keeps the objective milestones counting from scratch each
    /// time the player object is enabled.
    /// </summary>
    private void OnEnable()
    {
        _CurrentDiamondPickInOneRun = 0;
        _CurrentMagnetPickInOneRun = 0;
    }

    /// <summary>
    /// Runs when the player object is switched off at death, so counters from a finished run never
    /// carry into the next.
    /// </summary>
    private void OnDisable()
    {
        _CurrentDiamondPickInOneRun = 0;
        _CurrentMagnetPickInOneRun = 0;
        deathByHit = false;
    }

    /// <summary>
    /// Empties and hides the completed power bar and its hand cue before granting the reward, so
    /// the bar must fill again before the next tap pays out.
    /// </summary>
    public void TapToGetPower()
    {
        fillBarImage.sprite = fillBarEmpty;
        BarCompleted.gameObject.SetActive(false);
        fillBarImage.fillAmount = 0f;
        handCue.SetActive(false);
        RandomPowerUpOnBarFill();
    }

    void MagnetShowPowerBar()
    {
        // Share of the magnet duration that this frame covers. With a 10-second magnet at 60
        // frames a second, each frame passes about 0.0017, and about 600 frames add up to 1.
        float fillValue = Time.deltaTime / _StoreManagers.instance._MagnetsTime;
        _GameManager.Instance.ShowMagnetPowerUpBar(fillValue);
    }

    void DoubleCoinsShowPowerBar()
    {
        // Uses the same _DoubleCoinsDistance value that ResetDoubleCoinsTIme waits as seconds, so
        // the bar and the timer span the same time.
        float fillValue = Time.deltaTime / _StoreManagers.instance._DoubleCoinsDistance;
        _GameManager.Instance.ShowDoublePowerUpBar(fillValue);
    }

    void BosterShowPowerBar()
    {
        float fillValue = Time.deltaTime / _StoreManagers.instance._BoosterTime;
        _GameManager.Instance.ShowBoosterPowerUpBar(fillValue);
    }

    void ShieldShowPowerBar()
    {
        float fillValue = Time.deltaTime / _StoreManagers.instance._ShieldTime;
        _GameManager.Instance.ShowShieldPowerUpBar(fillValue);
    }

    /// <summary>
    /// Each active flag feeds its own bar every frame. Several power-ups can run at once, and each
    /// bar advances independently.
    /// </summary>
    void Update()
    {
        if (Magnetpick)
            MagnetShowPowerBar();
        if (doubleCoins)
            DoubleCoinsShowPowerBar();
        if (boostUp)
            BosterShowPowerBar();
        if (shieldActive)
            ShieldShowPowerBar();
    }
}
