/*
 * Checks the rules under the game's features: which hazards kill, when a run is counted, how
 * power-up timers end or overlap, the bands in which objectives clear, store limits, which daily
 * bonus is offered, path recycling, the back key and sound. Many tests set _ScoreManager or
 * DataManager values directly so play starts just short of a boundary. Objectives swaps in a
 * single objective so one rule can be tried alone.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests : SceneTest
{
    static void Objectives(string type, int target) =>
        ObjectiveManager.Instance.objectives = new[] { new Objective { type = type, target = target } };

    [Fact]
    public void Hazards_KillOnlyWithoutShieldOrBooster_AndDeathRestoresMovementDefaults()
    {
        Play();
        // The shield guards against Fire, LFire and Devil; once it ends after about 10 s, the
        // booster guards against RFire.
        Run("touch Shield", "touch Fire", "touch LFire", "touch Devil");
        Assert.True(Active("Player"));
        Run("wait 10.1", "touch Booster", "touch RFire");
        Assert.True(Active("Player"));
        // Lowering forwardSpeed to 10 shows that death sets it back to 40.
        Get<_PlayerMovement>("Player").forwardSpeed = 10;
        Run("wait 10.1", "touch Devil");
        Assert.False(Active("Player"));
        Assert.Equal(40, Get<_PlayerMovement>("Player").forwardSpeed);
        Run("wait 1.1");
        Assert.False(Get<Rigidbody>("Player").useGravity);
    }

    [Fact]
    public void ReturnToMenu_CountsTheRunOnlyWhenNoDeathCountedIt()
    {
        Play();
        // The death already counted this run, so returning adds neither a game nor coins; the
        // paused run had no death, so returning counts it as game 2.
        Run("touch coin", "touch Fire", "wait 1.1", "click _GameManager ReturnToMainMenu");
        Assert.Equal(1, DataManager.data.GamesPlayed);
        Assert.Equal(1701, DataManager.data.LifeTimeCoins);
        Play();
        Run("click _GameManager PauseGame", "click _GameManager ReturnToMainMenu");
        Assert.Equal(2, DataManager.data.GamesPlayed);
    }

    [Fact]
    public void EndOfRun_EndsEveryPowerUp_AndStopsItsTimer()
    {
        Play();
        Run("touch Sunglasses", "touch Devil", "wait 1.1", "click _GameManager Restart", "touch coin");
        Assert.Equal("1", TextOf("CoinsTextHud"));
        // A shield timer left from the first pickup would end it 10 s on, at 5 + 6 = 11 s; the
        // shield still being on shows the restart stopped that timer.
        Run("touch Shield", "wait 5", "click _GameManager PauseGame", "click _GameManager Restart", "touch Shield", "wait 6");
        Assert.True(Pickups.shieldActive);
    }

    [Fact]
    public void SecondMagnet_DoesNotExtendTimer_ButCountsForObjective()
    {
        Objectives("Magnets", 2);
        Play();
        // Both magnets count toward Magnets 2, but the magnet is gone 5 + 5.1 = 10.1 s after the
        // first, so the second did not renew its time.
        Run("touch Magnet", "wait 5", "touch Magnet");
        Assert.True(ObjectiveManager.Instance.isObjectiveClear);
        Run("wait 5.1");
        Assert.False(Pickups.Magnetpick);
    }

    [Fact]
    public void TapFrom2000m_CanGiveTheMagnet()
    {
        Play();
        _ScoreManager.Instance._DistanceCovered = 2000;
        // The power-up a tap gives varies, so taps repeat, up to 60, until the magnet comes.
        for (int tap = 0; tap < 60 && !Pickups.Magnetpick; tap++) Run("click Player TapToGetPower");
        Assert.True(Pickups.Magnetpick);
    }

    [Fact]
    public void PowerUpText_HidesOneSecondAfterTheLatestShow()
    {
        Play();
        // Shown at 0 s and again at 0.7 s, the text is still up at 1.1 s and gone at 1.8 s, past
        // 0.7 + 1 = 1.7 s.
        Run("touch Shield", "wait 0.7", "touch Booster", "wait 0.4");
        Assert.True(Active("powerUpText"));
        Assert.Equal("Speed Booster", TextOf("powerUpText"));
        Run("wait 0.7");
        Assert.False(Active("powerUpText"));
    }

    [Fact]
    public void PowerUpBars_CloseUpTheGapOfAHiddenSlot()
    {
        Play();
        Run("touch Sunglasses", "touch Booster", "wait 0.05", "touch Magnet");
        var gm = _GameManager.Instance;
        Assert.Equal(gm.barPos[3].localPosition.y, gm.powerUp[2].transform.localPosition.y);
        Assert.Equal(gm.barPos[3].localPosition.y, gm.powerUp[3].transform.localPosition.y);
    }

    [Fact]
    public void CoinObjective_ReportedOnlyInsideItsBand()
    {
        Objectives("Coins", 500);
        Play();
        // 599 + 1 = 600 is above the reported band and 498 + 1 = 499 is below the target; only the
        // coin making exactly 500 clears it.
        _ScoreManager.Instance._Coins = 599;
        Run("touch coin");
        Assert.False(ObjectiveManager.Instance.isObjectiveClear);
        _ScoreManager.Instance._Coins = 498;
        Run("touch coin");
        Assert.False(ObjectiveManager.Instance.isObjectiveClear);
        Run("touch coin");
        Assert.True(ObjectiveManager.Instance.isObjectiveClear);
    }

    [Fact]
    public void PointsObjective_WindowIsOpenAtItsLowerBound()
    {
        Objectives("Points", 25000);
        Play();
        _ScoreManager.Instance._DistanceCovered = 49;
        _ScoreManager.Instance._Coins = 124;
        // At 50 m the score is (50 × 2 + 124 × 100) × 2 = 25000, equal to the target, which does
        // not clear yet; the next step does.
        Run("wait 0.1");
        Assert.Equal("25000", TextOf("ScoreTextHud"));
        Assert.False(ObjectiveManager.Instance.isObjectiveClear);
        Run("wait 0.15");
        Assert.True(ObjectiveManager.Instance.isObjectiveClear);
    }

    [Fact]
    public void DistanceObjective_ClearsAtItsMark()
    {
        Objectives("Distance", 500);
        Play();
        _ScoreManager.Instance._DistanceCovered = 498;
        Run("wait 0.1");
        Assert.False(ObjectiveManager.Instance.isObjectiveClear);
        Run("wait 0.15");
        Assert.True(ObjectiveManager.Instance.isObjectiveClear);
    }

    [Fact]
    public void ObjectiveManager_NeedsTypeAndTarget_KeepsUnclearedOne_WrapsAfterLast()
    {
        var objectives = ObjectiveManager.Instance;
        // An update of another type is ignored and 2 coins fall short of Coins 100, so GameOver
        // keeps index 0.
        objectives.UpdateObjective(100, "Magnets");
        objectives.UpdateObjective(2, "Coins");
        objectives.GameOver();
        Assert.False(objectives.isObjectiveClear);
        Assert.Equal(0, PlayerPrefs.GetInt("ObjectiveIndex"));
        PlayerPrefs.SetInt("ObjectiveIndex", 4);
        Reload();
        objectives = ObjectiveManager.Instance;
        objectives.UpdateObjective(25000, "Points");
        objectives.GameOver();
        Assert.Equal(0, PlayerPrefs.GetInt("ObjectiveIndex"));
        Assert.Equal("Coins 100", TextOf("objectiveText"));
    }

    [Fact]
    public void Store_FullBarTakesNoMorePurchases_AndSavedUpgradesLoad()
    {
        DataManager.data.LifeTimeCoins = 5000;
        // Four clicks make three purchases of 500 each (5000 − 3500); the fourth finds the bar
        // full and takes nothing.
        Run("click _StoreManagers BuyFireEmoji", "click _StoreManagers BuyFireEmoji", "click _StoreManagers BuyFireEmoji", "click _StoreManagers BuyFireEmoji");
        Assert.Equal(3500, DataManager.data.LifeTimeCoins);
        Assert.Equal(25, _StoreManagers.instance._BoosterTime);
        Assert.Equal(1.05f, PlayerPrefs.GetFloat("SFET"), 3);
        DataManager.data.LifeTimeCoins = 0;
        Run("click _StoreManagers BuyFireEmoji");
        Assert.False(Active("_Store"));
        Reload();
        Assert.Equal(25, _StoreManagers.instance._BoosterTime);
        Assert.Equal(1, Get<Image>("fireBar").fillAmount);
    }

    [Fact]
    public void DailyBonus_SkipsWhenAllGivenOrShown_OtherwiseOffersNextId()
    {
        foreach (var (given, shown) in new[] { (5, -1), (2, 2) })
        {
            PlayerPrefs.DeleteAll();
            _DataManager.Instance.Total_Bonus_Given = given;
            if (shown >= 0) _DataManager.Instance.SET_BONUS_SHOWN(shown);
            Reload();
            Assert.False(Active("BonusPanel"));
            Assert.Equal(given, _DataManager.Instance.Total_Bonus_Given);
        }
        PlayerPrefs.DeleteAll();
        // With 3 given, button 3 is the one offered; its 400 coins and the 100 of button 0 fit (id
        // + 1) × 100.
        _DataManager.Instance.Total_Bonus_Given = 3;
        Reload();
        Assert.True(Get<Button>("BonusButton3").interactable);
        Assert.False(Get<Button>("BonusButton0").interactable);
        Run("click BonusPanel Avail_Bonus BonusButton3");
        Assert.Equal(400, _DataManager.Instance.Coins);
    }

    [Fact]
    public void Path_PartBehindThePlayerGoesToTheFrontWithItsItemsBack()
    {
        Run("click _GameManager PlayGame", "wait 3");
        var coin = Obj("parts0").transform.GetChild(0).gameObject;
        // The coin is taken while parts0 is behind; 2.6 s later that part lies ahead at Z 90 to
        // 100 with the coin active again.
        Host.Touch(Obj("Player"), coin);
        Run("wait 2.6");
        Assert.InRange(Z("parts0"), 90, 100);
        Assert.True(coin.activeSelf);
    }

    [Fact]
    public void Escape_IgnoredOffMenu_NoInterstitialWithAdsRemoved()
    {
        DataManager.data.RemoveAdds = 1;
        // With the menu hidden Escape does nothing; with it shown the exit panel comes, but
        // RemoveAdds = 1 keeps every ad out of the log.
        Run("click _MainMenu SetActive false", "key Escape", "wait 1.1");
        Assert.False(Active("_ExitPanel"));
        Run("click _MainMenu SetActive true", "key Escape", "wait 1.1");
        Assert.True(Active("_ExitPanel"));
        Assert.DoesNotContain("ad:", log.ToString());
    }

    [Fact]
    public void RestartDuringCountdown_CountsFromThreeAgain()
    {
        Run("click _GameManager PlayGame", "wait 2");
        Assert.Equal("1", TextOf("countDownText"));
        Run("click _GameManager Restart");
        Assert.Equal("3", TextOf("countDownText"));
        Assert.Equal(0, PathMoved("wait 2.9"));
    }

    [Fact]
    public void SoundOff_LeavesTicksAndKeepsMusicPlaying()
    {
        Run("click _GameManager Sound", "click _GameManager PlayGame");
        Assert.Contains("TickAudioSource: tickSound", log.ToString());
        Assert.DoesNotContain("_buttonClickSound", log.ToString());
        Assert.True(Get<AudioSource>("BG_Source").isPlaying);
    }

    [Fact]
    public void TutorialHints_IgnoredOnceTheTutorialIsHidden()
    {
        Play();
        // Once zone 5 hides the tutorial, zone Jump leaves the slide hint in place.
        Run("zone 5", "zone Jump");
        Assert.Equal(Get<TutorialManager>("TutorialManager").slideHint, TextOf("hintText"));
    }
}
