/*
 * Sells four power-up upgrades for lifetime coins and keeps their values, prices and progress bars
 * in PlayerPrefs. Awake loads each group of saved values, or writes the current field values when
 * the keys are missing, so later calls start from stored progress. Each Buy method checks the coin
 * total and its bar, raises the bar by 0.35, adds 5 to the matching value, deducts the price and
 * saves it all. When coins are short, it briefly shows the store panel instead. AllUpgrades sets
 * all four to their top values at once, and other scripts reach the component through the static
 * instance.
 */
using UnityEngine;
using UnityEngine.UI;
public class _StoreManagers : MonoBehaviour {

    private string BoostTimeString = "Booster";
    private string MagnetTimeString = "MagnetTime";
    private string ShieldTimeString = "Shield";
    private string DoubleCoinsDistanceString = "DoubleCoins";

    private string validMagnetToBuyString = "ValidCoinsToBuyMagnet";
    private string validFireEmojiToBuyString = "ValidcoinsToBuyFire";
    private string validShieldToBuyString = "ValidCoinstoButShield";
    private string validDoubleCoinDistanceToBuyString = "ValidCoinsToBuyDoubleCoins";

    /// <summary>
    /// These starting values are saved as defaults the first time Awake finds no keys. Each
    /// purchase adds 5 to one of them, and AllUpgrades sets all four to 30.
    /// </summary>
    public float _BoosterTime = 10f;
    public float _MagnetsTime = 10f;
    public float _ShieldTime = 10f;
    public float _DoubleCoinsDistance = 10f;

    /// <summary>
    /// Prices are loaded from or written to PlayerPrefs in Awake. No shown code changes them, so
    /// every purchase of a power-up costs the same.
    /// </summary>
    public int validBuyMagnetCoins = 500;
    public int validBuyShieldCoins = 500;
    public int validBuyFireEmojiCoins = 500;
    public int validBuyDoubleCoinsDis = 500;



    [Header("_____________________________")]
    [Header("Reference Images for Store")]
    public Image fireBar;
    public Image MagnetBar;
    public Image ShieldBar;
    public Image DoubleCoinsBar;


    private string SaveMagnetTime = " SMT";
    private string SaveFireEmojiTime = "SFET";
    private string SaveShieldTime = "SST";
    private string SaveDoubleCoinDistance = "SDCD";

    /// <summary>
    /// Progress values start at 0 before loading. They can pass 1 (0.35 × 3 = 1.05), but the bar's
    /// fillAmount is clamped by Unity to 1, and the Buy methods check the bar, not these fields.
    /// </summary>
    private float SMT_Value;
    private float SFET_Value;
    private float SST_Value;
    private float SDCD_value;


    /// <summary>
    /// Set in Awake with no check, so if several instances wake, the last one wins.
    /// </summary>
    public static _StoreManagers instance;

    public GameObject _Store;
    public GameObject _UpgradeStore;

    private void Awake()
    {
        instance = this;

        // Saved values are read only when all four keys exist; otherwise all four fields are
        // written as they are.
        if (PlayerPrefs.HasKey(BoostTimeString) && PlayerPrefs.HasKey(MagnetTimeString) && PlayerPrefs.HasKey(ShieldTimeString)
            && PlayerPrefs.HasKey(DoubleCoinsDistanceString))
        {
            _BoosterTime = PlayerPrefs.GetFloat(BoostTimeString);
            _MagnetsTime = PlayerPrefs.GetFloat(MagnetTimeString);
            _ShieldTime = PlayerPrefs.GetFloat(ShieldTimeString);
            _DoubleCoinsDistance = PlayerPrefs.GetFloat(DoubleCoinsDistanceString);
        }
        else
        {
            PlayerPrefs.SetFloat(BoostTimeString, _BoosterTime);
            PlayerPrefs.SetFloat(MagnetTimeString, _MagnetsTime);
            PlayerPrefs.SetFloat(ShieldTimeString, _ShieldTime);
            PlayerPrefs.SetFloat(DoubleCoinsDistanceString, _DoubleCoinsDistance);

        }

            // Only the shield price key is tested, so that one key decides whether all four prices
            // are read or all four are written.
            if (PlayerPrefs.HasKey(validShieldToBuyString))
            {
            validBuyMagnetCoins = PlayerPrefs.GetInt(validMagnetToBuyString);
            validBuyFireEmojiCoins = PlayerPrefs.GetInt(validFireEmojiToBuyString);
            validBuyShieldCoins = PlayerPrefs.GetInt(validShieldToBuyString);
            validBuyDoubleCoinsDis = PlayerPrefs.GetInt(validDoubleCoinDistanceToBuyString);
            }
            else
            {
            PlayerPrefs.SetInt(validMagnetToBuyString, validBuyMagnetCoins);
            PlayerPrefs.SetInt(validFireEmojiToBuyString, validBuyFireEmojiCoins);
            PlayerPrefs.SetInt(validShieldToBuyString, validBuyShieldCoins);
            PlayerPrefs.SetInt(validDoubleCoinDistanceToBuyString, validBuyDoubleCoinsDis);
            }

        // When the keys exist, the loaded fractions are pushed into the bars. Otherwise the zero
        // values are saved and the bars keep their scene fill.
        if (PlayerPrefs.HasKey(SaveMagnetTime) && PlayerPrefs.HasKey(SaveShieldTime) && PlayerPrefs.HasKey(SaveFireEmojiTime) && PlayerPrefs.HasKey(SaveDoubleCoinDistance))
        {
            SMT_Value = PlayerPrefs.GetFloat(SaveMagnetTime);
            SST_Value = PlayerPrefs.GetFloat(SaveShieldTime);
            SFET_Value = PlayerPrefs.GetFloat(SaveFireEmojiTime);
            SDCD_value = PlayerPrefs.GetFloat(SaveDoubleCoinDistance);

            MagnetBar.fillAmount = SMT_Value;
            ShieldBar.fillAmount = SST_Value;
            fireBar.fillAmount = SFET_Value;
            DoubleCoinsBar.fillAmount = SDCD_value;

        }
        else
        {
            PlayerPrefs.SetFloat(SaveMagnetTime, SMT_Value);
            PlayerPrefs.SetFloat(SaveShieldTime, SST_Value);
            PlayerPrefs.SetFloat(SaveFireEmojiTime, SFET_Value);
            PlayerPrefs.SetFloat(SaveDoubleCoinDistance, SDCD_value);
        }
    }

    public void BuyMagnet()
    {
        // The coin total is copied into a local, reduced, then written back to DataManager and
        // passed to the score display, so both see the same new total.
        int a = DataManager.data.LifeTimeCoins;
        if (a >= validBuyMagnetCoins)
        {
            // The bar is the limit. From 0 it goes 0.35, 0.70, then 1.05, which shows as 1, so at
            // most three purchases go through and later clicks with enough coins do nothing.
            if (MagnetBar.fillAmount < 1)
            {
                SMT_Value += 0.35f;
                MagnetBar.fillAmount = SMT_Value;
                a -= validBuyMagnetCoins;
                PlayerPrefs.SetFloat(SaveMagnetTime, SMT_Value);
                DataManager.data.LifeTimeCoins = a;
                _ScoreManager.Instance.TotalCoinsUpdate(a);

                // Duration grows 10 → 15 → 20 → 25 over the three allowed purchases.
                _MagnetsTime = _MagnetsTime + 5;

                PlayerPrefs.SetFloat(MagnetTimeString, _MagnetsTime);
                // The price is saved again unchanged.
                PlayerPrefs.SetInt(validMagnetToBuyString, validBuyMagnetCoins);
            }
        }
        else
        {
            // Short of coins with a full bar, nothing is shown; otherwise the store panel flashes.
            if (MagnetBar.fillAmount == 1)
                return;
            _Store.SetActive(true);
            // The store panel is shown for half a second, then HidePopUp hides it again.
            Invoke("HidePopUp", 0.5f);
        }
    }

    /// <summary>
    /// Same steps as BuyMagnet, applied to the shield bar, the shield progress and _ShieldTime.
    /// </summary>
    public void BuyShield()
    {
        int a = DataManager.data.LifeTimeCoins;
        if (a >= validBuyShieldCoins)
        {
            if (ShieldBar.fillAmount < 1)
            {
                SST_Value += 0.35f;
                ShieldBar.fillAmount = SST_Value;
                a -= validBuyShieldCoins;
                PlayerPrefs.SetFloat(SaveShieldTime, SST_Value);
                DataManager.data.LifeTimeCoins = a;
                _ScoreManager.Instance.TotalCoinsUpdate(a);


                _ShieldTime = _ShieldTime + 5;

                PlayerPrefs.SetFloat(ShieldTimeString, _ShieldTime);

                PlayerPrefs.SetInt(validShieldToBuyString, validBuyShieldCoins);


            }
        }
        else
        {
            if (ShieldBar.fillAmount == 1)
                return;
            _Store.SetActive(true);
            Invoke("HidePopUp", 0.5f);
        }
    }

    /// <summary>
    /// Same steps as BuyMagnet, but the fire bar is linked to _BoosterTime and its key.
    /// </summary>
    public void BuyFireEmoji()
    {
        int a = DataManager.data.LifeTimeCoins;
        if (a >= validBuyFireEmojiCoins)
        {
            if (fireBar.fillAmount < 1)
            {
                SFET_Value += 0.35f;
                fireBar.fillAmount = SFET_Value;
                a -= validBuyFireEmojiCoins;
                PlayerPrefs.SetFloat(SaveFireEmojiTime, SFET_Value);
                DataManager.data.LifeTimeCoins = a;
                _ScoreManager.Instance.TotalCoinsUpdate(a);

                _BoosterTime = _BoosterTime + 5;

                PlayerPrefs.SetFloat(BoostTimeString, _BoosterTime);

                PlayerPrefs.SetInt(validFireEmojiToBuyString, validBuyFireEmojiCoins);



            }
        }
        else
        {
            if (fireBar.fillAmount == 1)
                return;
            _Store.SetActive(true);
            Invoke("HidePopUp", 0.5f);
        }
    }

    /// <summary>
    /// Same steps as BuyMagnet for the double-coins bar; each purchase adds 5 to
    /// _DoubleCoinsDistance.
    /// </summary>
    public void BuyDoubleCoins()
    {
        int a = DataManager.data.LifeTimeCoins;
        if (a >= validBuyDoubleCoinsDis)
        {
            if (DoubleCoinsBar.fillAmount < 1)
            {
                SDCD_value += 0.35f;
                DoubleCoinsBar.fillAmount = SDCD_value;
                a -= validBuyDoubleCoinsDis;
                PlayerPrefs.SetFloat(SaveDoubleCoinDistance, SDCD_value);
                DataManager.data.LifeTimeCoins = a;
                _ScoreManager.Instance.TotalCoinsUpdate(a);

                _DoubleCoinsDistance = _DoubleCoinsDistance + 5;

                PlayerPrefs.SetFloat(DoubleCoinsDistanceString, _DoubleCoinsDistance);


                PlayerPrefs.SetInt(validDoubleCoinDistanceToBuyString, validBuyDoubleCoinsDis);
            }
        }
        else
        {
            if (DoubleCoinsBar.fillAmount == 1)
                return;
            _Store.SetActive(true);
            Invoke("HidePopUp", 0.5f);
        }
    }

    /// <summary>
    /// Hides the store panel. It is called by name through Invoke, so a new name must go into
    /// those strings too, or the call fails without a compile error.
    /// </summary>
    void HidePopUp()
    {
        _Store.SetActive(false);
    }

    /// <summary>
    /// Does not check or take coins. It sets every progress value and bar to 1 and every value to
    /// 30, above the 25 that three purchases reach.
    /// </summary>
    public void AllUpgrades()
    {
        SMT_Value = 1f;
        PlayerPrefs.SetFloat(SaveMagnetTime, SMT_Value);
        MagnetBar.fillAmount = 1;


        SFET_Value = 1f;
        PlayerPrefs.SetFloat(SaveFireEmojiTime, SFET_Value);
        fireBar.fillAmount = 1;

        SST_Value = 1f;
        PlayerPrefs.SetFloat(SaveShieldTime, SST_Value);
        ShieldBar.fillAmount = 1;

        SDCD_value = 1f;
        PlayerPrefs.SetFloat(SaveDoubleCoinDistance, SDCD_value);
        DoubleCoinsBar.fillAmount = 1;

        _BoosterTime = 30;
        PlayerPrefs.SetFloat(BoostTimeString, _BoosterTime);

        _MagnetsTime = 30f;
        PlayerPrefs.SetFloat(MagnetTimeString, _MagnetsTime);

        _ShieldTime = 30f;
        PlayerPrefs.SetFloat(ShieldTimeString, _ShieldTime);

        _DoubleCoinsDistance = 30f;
        PlayerPrefs.SetFloat(DoubleCoinsDistanceString, _DoubleCoinsDistance);

        // This call also sets DataManager.data.RemoveAdds to 1, along with the four upgrades.
        DataManager.data.RemoveAdds = 1;

        print("All Power Ups Upgraded");
    }

}
