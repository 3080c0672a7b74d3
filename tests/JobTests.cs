/*
 * Drives the whole game through SceneTest, one test per feature a player meets, from the menus,
 * countdown and steering through pickups, scoring, objectives and the store to saving. Each test
 * feeds text commands through Run (click, touch, tilt, zone, key, wait), or calls Host directly.
 * It then checks object activity, UI texts, audio clips, PlayerPrefs and the captured log. The
 * asserts take the opening state as their base, with the main menu up and 1700 coins. Waits are
 * seconds of game time, so many timings are checked just before and just after a boundary.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test for each job of the game, started as the example's commands start it.</summary>
public class JobTests : SceneTest
{
    [Fact]
    public void OpenGame_ShowsMainMenuCoinsMenuMusicAndSession()
    {
        Assert.True(Active("_MainMenu"));
        Assert.False(Active("_HudMenu"));
        Assert.All(_GameManager.Instance.powerUp, p => Assert.False(p.activeSelf));
        Assert.Equal("1700", TextOf("mainMenuTextCoins"));
        Assert.Equal("MenuSounds", Get<AudioSource>("BG_Source").clip.name);
        Assert.Contains("analytics: session started", log.ToString());
        Reload();
        Assert.Equal("3400", TextOf("mainMenuTextCoins"));
    }

    [Fact]
    public void PlayGame_StartsRoundAfterCountdown()
    {
        Run("click _GameManager PlayGame");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("_gameplaySounds", Get<AudioSource>("BG_Source").clip.name);
        Assert.Equal("0", TextOf("CoinsTextHud"));
        Assert.Equal("Coins 100", TextOf("objectiveText"));
        Assert.True(Active("tutorialPanel") && Active("Player") && _GameManager.Instance.PlayerInput.enabled);
        Assert.Equal("3", TextOf("countDownText"));
        // The countdown steps 3, 2, 1 a second apart: it reads 2 at 1.05 s, and the path is still
        // at 2.95 s but moving by 3.15 s.
        Run("wait 1.05");
        Assert.Equal("2", TextOf("countDownText"));
        Assert.Equal(0, PathMoved("wait 1.9"));
        Assert.True(PathMoved("wait 0.2") > 0);
        Assert.False(Active("countDownText"));
        // One tick for each count of 3, 2 and 1.
        Assert.Equal(3, Regex.Matches(log.ToString(), "TickAudioSource: tickSound").Count);
    }

    [Fact]
    public void TiltJumpSlide_MovePlayerAndSetFlagsFor02Seconds()
    {
        Play();
        // Full tilt held for one second should shift the player about half a unit to the right.
        Run("tilt 1", "wait 1");
        Assert.InRange(Obj("Player").transform.position.x, 0.45f, 0.55f);
        var animator = Get<Animator>("Player");
        // Both flags are still set 0.15 s after the clicks and cleared by 0.25 s, bracketing 0.2
        // s; the jump keeps y above 0 until then.
        Run("click Player Jump", "click Player Slide", "wait 0.15");
        Assert.True(animator.GetBool("Jump") && animator.GetBool("Slide"));
        Assert.True(Obj("Player").transform.position.y > 0);
        Run("wait 0.1");
        Assert.False(animator.GetBool("Jump") || animator.GetBool("Slide"));
        Assert.Equal(0, Obj("Player").transform.position.y);
    }

    [Fact]
    public void Pickups_PayCoinsCoconutsAndCountDiamonds()
    {
        Play();
        Run("touch coin");
        Assert.Equal("1", TextOf("CoinsTextHud"));
        for (int i = 0; i < 6; i++) Run("touch coconut");
        Assert.Equal("101", TextOf("CoinsTextHud"));
        // The sunglasses double the next coin: 101 + 2 = 103.
        Run("touch Sunglasses", "touch coin");
        Assert.Equal("103", TextOf("CoinsTextHud"));
        // Each BigDiamond raises both the stored red diamond total and the count for this run.
        Run("touch BigDiamond", "touch BigDiamond");
        Assert.Equal(2, _ScoreManager.Instance.RedDiamonds);
        Assert.Equal(2, Pickups._CurrentDiamondPickInOneRun);
    }

    [Fact]
    public void PowerUps_FillDrainHideAndBoostThePath()
    {
        // The countdown is over by 3.1 s, so the three pickups land in live play.
        Run("click _GameManager PlayGame", "wait 3.1", "touch Magnet", "touch Shield", "touch Booster");
        Assert.True(Pickups.Magnetpick && Pickups.shieldActive && Pickups.boostUp);
        // With the booster the path moves 20 in 0.5 s, twice the 10 it moves once every power-up
        // has ended.
        Assert.Equal(20f, PathMoved("wait 0.5"), 1);
        Assert.True(_GameManager.Instance.powerUp[0].activeSelf && _GameManager.Instance.powerUp[2].activeSelf);
        // A bar draining over 10 s reads 1 − 0.5 / 10 = 0.95 here; by 0.5 + 9.6 = 10.1 s all three
        // power-ups must be over.
        Assert.InRange(Fill(0), 0.9f, 0.96f);
        Run("wait 9.6");
        Assert.False(Pickups.Magnetpick || Pickups.shieldActive || Pickups.boostUp);
        Assert.All(new[] { 0, 2, 3 }, slot => Assert.False(_GameManager.Instance.powerUp[slot].activeSelf));
        Assert.Equal(10f, PathMoved("wait 0.5"), 1);
    }

    [Fact]
    public void Hazard_EndsRoundOneSecondLaterWithStatsSaved()
    {
        Play();
        Run("touch coin", "touch Fire");
        Assert.False(Active("Player"));
        // The player is gone at once, but the round only ends between 0.9 s and 1.1 s later, when
        // time stops and game over replaces the HUD.
        Run("wait 0.9");
        Assert.Equal(1, Time.timeScale);
        Run("wait 0.2");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Active("_GameOver"));
        Assert.False(Active("_ShowObjPanel") || Active("_HudMenu"));
        Assert.Equal("1", TextOf("Coins_Text_GO"));
        // One game counted, and the single coin of the run added to the 1700 start gives 1701.
        Assert.Equal(1, DataManager.data.GamesPlayed);
        Assert.Equal(1701, DataManager.data.LifeTimeCoins);
    }

    [Fact]
    public void TapToGetPower_PaysCoinsThenAPowerUpFrom2000m()
    {
        Play();
        // Below 2000 m a tap pays 100 coins; at 2000 m it pays none and fills exactly one of the
        // four bars instead.
        Run("click Player TapToGetPower");
        Assert.Equal("100", TextOf("CoinsTextHud"));
        _ScoreManager.Instance._DistanceCovered = 2000;
        Run("click Player TapToGetPower");
        Assert.Equal("100", TextOf("CoinsTextHud"));
        Assert.Equal(1, new[] { Fill(0), Fill(1), Fill(2), Fill(3) }.Count(f => f == 1));
    }

    [Fact]
    public void Distance_ScorePopupAndBestScore()
    {
        DataManager.data.FirstTimePlay = 1;
        Run("click _GameManager PlayGame", "wait 1");
        Assert.Equal("7 m", TextOf("DistanceTextHud"));
        // The score fits (distance × 2 + coins × 100) × 2: at 1 s (7 × 2 + 0) × 2 = 28, and after
        // one coin at 11 m (22 + 100) × 2 = 244.
        Assert.Equal("28", TextOf("ScoreTextHud"));
        Assert.True(Active("BestScoreText"));
        Run("touch coin", "wait 0.6");
        Assert.Equal((11 * 2 + 100) * 2 + "", TextOf("ScoreTextHud"));
        Assert.False(Active("BestScoreText"));
        // Starting from 499 lets the next distance step cross 500 and raise the popup.
        _ScoreManager.Instance._DistanceCovered = 499;
        Run("wait 0.15");
        Assert.Equal("500 m", TextOf("DistancePopUp"));
        Run("wait 0.6");
        Assert.Equal(300, Obj("DistancePopUp").transform.position.y, 1);
        Run("wait 1.5");
        Assert.Equal(600, Obj("DistancePopUp").transform.position.y, 1);
    }

    [Fact]
    public void ClearedObjective_ShowsObjectivePanelAndMovesOn()
    {
        Play();
        for (int i = 0; i < 6; i++) Run("touch coconut");
        Assert.True(ObjectiveManager.Instance.isObjectiveClear);
        // Dying with the objective cleared should open the objective panel instead of game over,
        // load Distance 500 and save index 1.
        Run("touch Devil", "wait 1.1");
        Assert.True(Active("_ShowObjPanel"));
        Assert.False(Active("_GameOver"));
        Assert.Equal("Distance 500", TextOf("objectiveText"));
        Assert.Equal(1, PlayerPrefs.GetInt("ObjectiveIndex"));
        Run("click _GameManager Restart");
        Assert.False(ObjectiveManager.Instance.isObjectiveClear);
    }

    [Fact]
    public void TutorialZones_ShowHintsAndZone5EndsIt()
    {
        Play();
        var tutorial = Get<TutorialManager>("TutorialManager");
        Run("zone Jump");
        Assert.Equal(tutorial.jumpHint, TextOf("hintText"));
        Run("zone Slide");
        Assert.Equal(tutorial.slideHint, TextOf("hintText"));
        Run("zone Left");
        Assert.Equal(tutorial.tiltHint, TextOf("hintText"));
        // Zone 5 ends the tutorial and stores 1 under the tutorial key, so the panel stays hidden
        // after a restart.
        Run("zone 5");
        Assert.False(Active("tutorialPanel"));
        Assert.Equal(1, PlayerPrefs.GetInt(_GameManager.Tutorial_key_Prefs));
        Run("click _GameManager Restart");
        Assert.False(Active("tutorialPanel"));
    }

    [Fact]
    public void PauseFreezes_ResumeGameCountsDown_ResumeGoesBack()
    {
        Run("click _GameManager PlayGame", "wait 3.1", "click _GameManager PauseGame");
        Assert.Equal(0, PathMoved("wait 1"));
        Assert.Equal(0, Time.timeScale);
        // ResumeGame restores time at once but restarts the 3 s countdown, so the path is still at
        // 2.9 s and moving by 3.1 s.
        Run("click _GameManager ResumeGame");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("3", TextOf("countDownText"));
        Assert.Equal(0, PathMoved("wait 2.9"));
        Assert.True(PathMoved("wait 0.2") > 0);
        // Resume, unlike ResumeGame, goes back with time running and the menu music on.
        Run("click _GameManager PauseGame", "click _GameManager Resume");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("MenuSounds", Get<AudioSource>("BG_Source").clip.name);
    }

    [Fact]
    public void Restart_LaysPathAnewAndCountsDown()
    {
        Run("click _GameManager PlayGame", "wait 3.5");
        // The coin is taken with a direct Host.Touch on the first child of parts0, so that very
        // object can be checked after the restart.
        var coin = Obj("parts0").transform.GetChild(0).gameObject;
        Host.Touch(Obj("Player"), coin);
        Assert.False(coin.activeSelf);
        Run("touch Fire", "wait 1.1", "click _GameManager Restart");
        Assert.Equal(1, Time.timeScale);
        // Z 50 for parts1 is where a freshly laid path puts it; leaving to the menu gives the
        // same.
        Assert.Equal(50, Z("parts1"));
        Assert.True(coin.activeSelf && Active("_HudMenu") && Active("Player"));
        Assert.False(Active("shieldPrefab") || Active("magnetBar") || Active("MagnetWall") || Active("_GameOver"));
        Assert.Equal("3", TextOf("countDownText"));
    }

    [Fact]
    public void ReturnToMainMenu_ResetsPathHidesPlayer()
    {
        Run("click _GameManager PlayGame", "wait 3.5", "click _GameManager PauseGame", "click _GameManager ReturnToMainMenu");
        Assert.Equal(50, Z("parts1"));
        Assert.True(Active("_MainMenu"));
        Assert.False(Active("Player") || Active("_HudMenu"));
        Assert.Equal(DataManager.data.LifeTimeCoins + "", TextOf("mainMenuTextCoins"));
    }

    [Fact]
    public void Sound_TogglesMuteAndIcon()
    {
        Run("click _GameManager Sound");
        Assert.True(Get<AudioSource>("_audioSource").mute && Get<AudioSource>("BG_Source").mute);
        Assert.Equal("_SoundOffSprite", Get<Image>("_SoundImage").sprite.name);
        Run("click _GameManager Sound");
        Assert.False(Get<AudioSource>("_audioSource").mute || Get<AudioSource>("BG_Source").mute);
        Assert.Equal("_SoundOnSprite", Get<Image>("_SoundImage").sprite.name);
    }

    [Fact]
    public void SettingsButtons_MoveOutAndBack()
    {
        // Each SettingsButtonOnPress toggles: out to x 200 within 0.5 s, then back to 0;
        // SetIDleButton after a press also brings them back.
        Run("click _GameManager SettingsButtonOnPress", "wait 0.5");
        Assert.Equal(200, Obj("allAnimators1").transform.position.x, 1);
        Run("click _GameManager SettingsButtonOnPress", "wait 0.5");
        Assert.Equal(0, Obj("allAnimators1").transform.position.x, 1);
        Run("click _GameManager SettingsButtonOnPress", "click _GameManager SetIDleButton", "wait 0.5");
        Assert.Equal(0, Obj("allAnimators1").transform.position.x, 1);
    }

    [Fact]
    public void BackKey_ExitPanelFromMenu_UpgradeStoreFromStore()
    {
        // On the menu, Escape logs interstitial 0 and shows the exit panel only after about a
        // second: absent at 0.9 s, present at 1.1 s.
        Run("key Escape", "wait 0.9");
        Assert.Contains("ad: interstitial 0", log.ToString());
        Assert.False(Active("_ExitPanel"));
        Run("wait 0.2");
        Assert.True(Active("_ExitPanel"));
        Run("click _MainMenu SetActive false", "click _Store SetActive true", "key Escape", "wait 0.1");
        Assert.False(Active("_Store"));
        Assert.True(Active("_UpgradeStore"));
    }

    [Fact]
    public void ExitMoreAppsLikeUs()
    {
        Run("click _GameManager MoreAppsButton", "click _GameManager LikeUsButton");
        Assert.Contains("OpenURL https://play.google.com/store/apps/dev?", log.ToString());
        Assert.Contains("OpenURL http://play.google.com/store/apps/details?", log.ToString());
        Run("click _GameManager GameExit");
        Assert.True(Host.quitRequested);
        // GameExit is expected to write the prefs file, where each entry is a name and a value
        // separated by a tab.
        Assert.Contains("LifeTimeCoins\t1700", File.ReadAllText(PrefsPath));
    }

    [Fact]
    public void Store_BuysUpgradeOrShowsPopup()
    {
        // The magnet upgrade costs 1700 − 1200 = 500 coins, sets its bar to 0.35 and a 15 s time,
        // and saves that time.
        Run("click _StoreManagers BuyMagnet");
        Assert.Equal(1200, DataManager.data.LifeTimeCoins);
        Assert.Equal("1200", TextOf("total_Coins_Text_MainMenu"));
        Assert.Equal(0.35f, Get<Image>("MagnetBar").fillAmount, 3);
        Assert.Equal(15, _StoreManagers.instance._MagnetsTime);
        Assert.Equal(15, PlayerPrefs.GetFloat("MagnetTime"));
        // With 100 coins the shield is not bought: _Store is still up, gone 0.6 s later, and the
        // shield bar stays at 0.
        DataManager.data.LifeTimeCoins = 100;
        Run("click _StoreManagers BuyShield");
        Assert.True(Active("_Store"));
        Run("wait 0.6");
        Assert.False(Active("_Store"));
        Assert.Equal(0, Get<Image>("ShieldBar").fillAmount);
    }

    [Fact]
    public void AllUpgrades_FillsEveryBarAndRemovesAds()
    {
        // No interstitial on PlayGame is how the ad removal of AllUpgrades is checked.
        Run("click _StoreManagers AllUpgrades");
        Assert.All(new[] { "fireBar", "MagnetBar", "ShieldBar", "DoubleCoinsBar" }, bar => Assert.Equal(1, Get<Image>(bar).fillAmount));
        var store = _StoreManagers.instance;
        Assert.All(new[] { store._BoosterTime, store._MagnetsTime, store._ShieldTime, store._DoubleCoinsDistance }, t => Assert.Equal(30, t));
        Run("click _GameManager PlayGame");
        Assert.DoesNotContain("ad: interstitial", log.ToString());
    }

    [Fact]
    public void DailyBonus_OncePerDay()
    {
        Assert.True(Active("BonusPanel"));
        Assert.Equal("Click to avail Bonus", TextOf("BonusButton0Text"));
        // The second click on the same button is refused and logged, so only 100 coins are paid;
        // one bonus recorded keeps the panel hidden after a reload.
        Run("click BonusPanel Avail_Bonus BonusButton0", "click BonusPanel Avail_Bonus BonusButton0");
        Assert.Equal(100, _DataManager.Instance.Coins);
        Assert.True(Active("_coinShowerParticles"));
        Assert.Contains("BonusButton0 is not interactable", log.ToString());
        Run("click BonusPanel Close_Bonus_Panel");
        Assert.False(Active("BonusPanel"));
        Reload();
        Assert.False(Active("BonusPanel"));
        Assert.Equal(1, _DataManager.Instance.Total_Bonus_Given);
    }

    [Fact]
    public void DataManager_KeepsProgressInPlayerPrefs()
    {
        var data = _DataManager.Instance;
        // LevelsUnlocked only rises: setting 2 after 3 keeps 3.
        data.LevelsUnlocked = 3;
        data.LevelsUnlocked = 2;
        data.CurrentLevelNo = 4;
        Assert.Contains("CurrentLevelNo\t4", File.ReadAllText(PrefsPath));
        data.RateUs = 1;
        data.Speed_Multiplier = 2;
        data.UseTimeBooster = true;
        data.Coins = 50;
        data.SET_BONUS_SHOWN(3);
        Reload();
        data = _DataManager.Instance;
        Assert.Equal((3, 4, 1, 2, 50), (data.LevelsUnlocked, data.CurrentLevelNo, data.RateUs, data.Speed_Multiplier, data.Coins));
        Assert.True(data.UseTimeBooster && data.IS_BONUS_SHOWN(3));
        Assert.False(data.UseShieldBooster || data.IS_BONUS_SHOWN(2));
    }

    [Fact]
    public void EventManager_OnePersistentInstance()
    {
        var instance = _EventManager.Instance;
        Assert.Same(Get<_EventManager>("_EventManager"), instance);
        // A second _EventManager destroys its own GameObject, which then equals null, and the
        // first instance stays.
        var duplicate = new GameObject("duplicate");
        duplicate.AddComponent<_EventManager>();
        Assert.True(duplicate == null);
        Assert.Same(instance, _EventManager.Instance);
        _EventManager.OnGamePaused(true);
        _EventManager.OnLevelPassed();
        Host.Clear();
        Assert.NotSame(instance, _EventManager.Instance);
        Assert.True(_EventManager.Instance.gameObject.activeInHierarchy);
    }

    [Fact]
    public void Gizmos_RedSphereForComYellowCubeElsewhere()
    {
        Run("click _GameManager PlayGame", "gizmos");
        var lines = log.ToString().Split('\n').Where(l => l.StartsWith("gizmo")).ToArray();
        Assert.Equal(2, lines.Length);
        Assert.Contains(lines, l => l.StartsWith("gizmo sphere") && l.Contains(" r 0.01 RGBA(1, 0, 0, 1)"));
        // RGBA(1, 0.92, 0.016, 1) is Unity's Color.yellow and RGBA(1, 0, 0, 1) is red.
        Assert.Contains(lines, l => l.StartsWith("gizmo wire cube") && l.Contains("size (1, 1, 1) RGBA(1, 0.92, 0.016, 1)"));
    }

    [Fact]
    public void SoundEffects_PlayTheirClips()
    {
        Run("click _SoundManager JumpSound", "click _SoundManager WaterFall", "click _SoundManager TickSound");
        Assert.Equal("_jumpSound", Get<AudioSource>("_audioSource").clip.name);
        Assert.Contains("sound _audioSource: _jumpSound\nsound _audioSource: _FallScreaming\nsound _audioSource: _WaterFall\nsound TickAudioSource: tickSound", log.ToString().Replace("\r", ""));
        // With gameplay sounds paused the death sound is not played, yet the music source keeps
        // playing.
        Run("click _SoundManager Pause_Resume_GameplaySounds true", "click _SoundManager DeathSound");
        Assert.DoesNotContain("_deathSound", log.ToString());
        Assert.True(Get<AudioSource>("BG_Source").isPlaying);
    }
}
