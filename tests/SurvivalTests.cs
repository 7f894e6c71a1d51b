/*
 * Drives the survival loop end to end through the host's text commands. Each test starts a fresh
 * game with World.Play, which gets past the intro and the tutorial. It then moves the player and
 * time with goto, wait and tap and reads back PlayerData, GameController objects, UI text,
 * captured logs and the journal. Stat drain, drowning, warmth, death with revive and win, bed and
 * rough sleep, autosave, and replay or menu are each checked against the rates and ranges the
 * assertions encode.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Jobs 4, 5, 15 and 19: survival stats, death and revive, sleep, autosave and replay.
public class SurvivalTests
{
    /// <summary>
    /// Both properties read the singleton on every access, so after World.Play resets the engine
    /// they reach the current GameController rather than one left over from an earlier test.
    /// </summary>
    static GameController gc => GameController.Instance;
    static PlayerData pd => GameController.Instance.playerData;

    /// <summary>
    /// GameObject.Find returns null for a missing or inactive object, so a hidden label makes this
    /// throw instead of returning text.
    /// </summary>
    static string Shown(string name) => GameObject.Find(name).GetComponent<Text>().text;

    [Fact]
    public void StatsTickOnTheFixedStepTheBarsFollowAndPauseFreezesThem()
    {
        World.Play();
        Host.Do("goto -20 1 -20"); // away from the wolves
        Host.Do("wait 10");
        // The window expects a drop of about 2 over the 10 seconds from a full bar, which is about
        // 0.2 a second.
        Assert.InRange(pd.fulnessCurrent, 97.9f, 98.1f);
        Assert.InRange(pd.waterCurrent, 97.9f, 98.1f);
        Assert.InRange(pd.maxEnergyCurrent, 98.9f, 99.1f);
        // Casting to int truncates, so the bar must show 97 for a value of 97.95, never a rounded
        // 98.
        Assert.Equal(((int)pd.fulnessCurrent).ToString(), Shown("BarFulnessText"));
        Assert.Equal(((int)pd.waterCurrent).ToString(), Shown("BarWaterText"));

        Host.Do("tap ButtonInventory");
        Assert.Equal("100/100", Shown("StatsHealth"));
        Assert.Equal((int)pd.fulnessCurrent + "/100", Shown("StatsFood"));
        // Both values are captured while the inventory is open, so the next wait can show that
        // neither stat nor clock moved.
        float fulness = pd.fulnessCurrent, stime = gc.daynight.stime;
        Host.Do("wait 5");
        Assert.Equal(fulness, pd.fulnessCurrent);
        Assert.Equal(stime, gc.daynight.stime);
    }

    [Fact]
    public void UnderWaterOxygenRunsOutAndDrownsEmptyStatsHurtAndWarn()
    {
        World.Play();
        Host.Do("goto -20 -3 -20");
        Host.Do("wait 10");
        // Ten seconds under water leave about 70 oxygen, roughly 3 a second from a full bar, so
        // the following 30 seconds must empty it and start drowning damage.
        Assert.InRange(pd.oxygenCurrent, 69f, 71f);
        Assert.True(pd.barOxygen.gameObject.activeSelf);
        Host.Do("wait 30");
        Assert.Equal(0, pd.oxygenCurrent);
        Assert.InRange(pd.healthCurrent, 75f, 95f);
        Host.Do("goto -20 1 -20");
        Host.Do("wait 1");
        // One second back on land has to restore about 11 oxygen.
        Assert.InRange(pd.oxygenCurrent, 10f, 12f);

        float health = pd.healthCurrent;
        // The stats are set just above zero instead of to zero so the assertions capture the
        // moment they run out within the next second.
        pd.fulnessCurrent = 0.01f;
        pd.waterCurrent = 0.01f;
        pd.maxEnergyCurrent = 0;
        Host.Do("wait 1");
        Assert.InRange(health - pd.healthCurrent, 4f, 4.3f); // starving 2, tired 2, thirsty 0.2 a second
        Assert.True(gc.playerController.fps.isTired);
        Assert.Contains("I am hungry", World.Journal());
        Assert.Contains("I am exhausted", World.Journal());
        // ChangeHealth takes a difference, so passing 15 minus the current value lands health at
        // 15, low enough for the dying warning.
        pd.ChangeHealth(15 - pd.healthCurrent);
        Host.Do("wait 0.2");
        Assert.Contains("I should die soon", World.Journal());
    }

    [Fact]
    public void WarmthDriftsToZeroSlowerInClothesAndWarnsBeyondEighty()
    {
        World.Play();
        pd.warm2Current = 50;
        Host.Do("wait 10");
        Assert.InRange(pd.warm2Current, 49.35f, 49.45f); // 0.06 a second
        string hat = ItemsSetup.Instance.GetStatsByName("Hat").itemID;
        gc.LootTheItem(hat, 1);
        gc.Wear(hat);
        pd.warm2Current = 50;
        Host.Do("wait 10");
        // With the hat the drift is 0.06 × 0.8 = 0.048 a second, so 10 seconds take 50 down to
        // about 49.52.
        Assert.InRange(pd.warm2Current, 49.47f, 49.57f); // the hat stops a fifth of the cold

        // A magnitude of 90 is past the eighty named in the test, on the cold side.
        pd.warm2Current = -90;
        Host.Do("wait 1.1");
        Assert.True(pd.barCold.gameObject.activeSelf);
        Assert.Contains("I am freezing", World.Journal());
    }

    [Fact]
    public void DeathShowsTheLoseScreenAndStopsTimeReviveRestoresAndWinShowsTheWinScreen()
    {
        World.Play();
        // The log list subscribes before the death so the ad call logged during GetHit is
        // captured.
        List<string> logs = World.Logs();
        pd.fulnessCurrent = 40;
        // The hit of 150 is larger than the full 100 health, so this one call kills.
        gc.playerController.GetHit(150);
        Assert.True(GameObject.Find("sndDie").GetComponent<AudioSource>().isPlaying);
        Assert.Contains("Ads: Ad_Manager.Show(lose)", logs);
        Assert.True(gc.ScreenLose.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Host.Do("wait 2");
        // With timeScale at 0, two seconds of waiting must leave fulness exactly where it was set.
        Assert.Equal(40, pd.fulnessCurrent);

        Host.Do("tap ButtonRevive");
        Assert.False(gc.ScreenLose.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Assert.True(gc.playerController.isActive);
        Assert.Equal(100, pd.healthCurrent);
        // Revive refills fulness as well as health, from the 40 set before death.
        Assert.InRange(pd.fulnessCurrent, 99.9f, 100f);

        // Winning straight after a revive must swap screens and stop time again.
        gc.playerController.Win();
        Assert.True(gc.ScreenWin.activeSelf);
        Assert.False(gc.ScreenLose.activeSelf);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void SleepInTheBedFadesRestoresAndMovesTimeOn()
    {
        World.Play();
        // Health goes from 100 to 40 here, and the sleep must bring it to about 65, a gain of 25.
        pd.ChangeHealth(-60);
        pd.maxEnergyCurrent = 20;
        pd.energyCurrent = 10;
        float stime = gc.daynight.stime;
        Host.Do("goto Bed");
        Host.Do("tap ButtonSleep");
        Assert.True(gc.textSleeping.activeSelf);
        Assert.False(gc.btnSleep.activeSelf);
        Host.Do("wait 2.5");
        Assert.Equal(1, gc.faderBlack1.color.a);
        Assert.Equal(1, gc.faderBlack2.color.a);
        Assert.InRange(pd.healthCurrent, 64.9f, 65.1f);
        Assert.InRange(pd.maxEnergyCurrent, 99.9f, 100f);
        Assert.InRange(pd.energyCurrent, 99.9f, 100f);
        Host.Do("wait 4");
        Assert.Equal(0, gc.faderBlack1.color.a);
        Assert.False(gc.textSleeping.activeSelf);
        Assert.InRange(gc.daynight.stime - stime, 111.5f, 112.5f); // 0.3 day, and 6.5 s of a 600 s day
    }

    [Fact]
    public void TheSleepButtonShowsOnlyAboveTheWaterAndLeavingTakesItAway()
    {
        World.Play();
        // Standing below the water line at y -0.5, the sleep button must stay hidden.
        Host.Do("goto 0 -0.5 -20");
        Host.Do("wait 0.1");
        Assert.False(gc.btnSleep.activeSelf);
        // Stepping away to the origin first lets the bed zone see a fresh entry.
        Host.Do("goto 0 1 0");
        Host.Do("wait 0.1");
        Host.Do("goto Bed");
        Host.Do("wait 0.1");
        Assert.True(gc.btnSleep.activeSelf);
        Host.Do("goto 0 1 0");
        Host.Do("wait 0.1");
        Assert.False(gc.btnSleep.activeSelf);
        // Invoking the click handler directly on the hidden button must not start sleep, so
        // sleeping depends on being at the bed and not only on a visible button.
        gc.btnSleep.GetComponent<UnityEngine.EventSystems.EventTrigger>().OnPointerClick(null);
        Assert.False(gc.textSleeping.activeSelf);
    }

    [Fact]
    public void RoughSleepShowsWhenExhaustedOutOfTheWaterAndRestoresHalfWhileTimeRunsFast()
    {
        World.Play();
        pd.maxEnergyCurrent = 10;
        Host.Do("goto -20 -3 -20");
        Host.Do("wait 16");
        // Even though the player is exhausted, rough sleep is not offered under water.
        Assert.False(gc.roughSleep.activeSelf);
        Host.Do("goto -20 1 -20");
        Assert.True(gc.roughSleep.activeSelf);

        float stime = gc.daynight.stime, maxEnergy = pd.maxEnergyCurrent;
        Host.Do("tap ButtonRoughSleep");
        // Rough sleep runs time at a hundredth of normal speed until it ends.
        Assert.Equal(0.01f, Time.timeScale);
        Host.Do("wait 3.2");
        Assert.Equal(1, Time.timeScale);
        // Rough sleep adds 50 to max energy, half of a full 100.
        Assert.InRange(pd.maxEnergyCurrent - maxEnergy, 49.9f, 50f);
        // The integer 1 is a precision in decimal places, not a tolerance: energy must match max
        // energy to one decimal.
        Assert.Equal(pd.maxEnergyCurrent, pd.energyCurrent, 1);
        Assert.False(gc.roughSleep.activeSelf);
        Assert.InRange(gc.daynight.stime - stime, 108f, 109f);
    }

    [Fact]
    public void AutosaveRunsEverySaveEverySecondsWithTheSavingBarAndTheBuilds()
    {
        World.Play();
        List<string> logs = World.Logs();
        // The x of -7 is what the PPX key must hold after the save.
        Host.Do("goto -7 1 -9");
        Host.Do("wait 58");
        // No autosave within 58 seconds, then one by about 60 seconds.
        Assert.DoesNotContain("AutoSaving...", logs);
        Host.Do("wait 2.2");
        Assert.Contains("AutoSaving...", logs);
        Assert.True(gc.saver.savingBar.gameObject.activeSelf);
        Assert.Equal(-7, PlayerPrefs.GetInt("PPX"));
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "builds.txt")));
        Host.Do("wait 2");
        // The saving bar hides again within two seconds.
        Assert.False(gc.saver.savingBar.gameObject.activeSelf);
    }

    [Fact]
    public void ReplayWipesProgressIntoANewGameAndMenuKeepsTheMoney()
    {
        World.Play();
        gc.GimmeMoney(50);
        // Setting money after GimmeMoney replaces that value, so 120 is what SaveAll stores.
        gc.playerController.money = 120;
        gc.saver.SaveAll();
        gc.playerController.GetHit(500);
        Host.Do("tap ButtonReplay");
        Host.Do("wait 1");
        Assert.Equal("game", SceneManager.GetActiveScene().name);
        Assert.True(gc.intro.activeSelf);
        Assert.Equal(0, pd.scores);
        // Replay discards the saved 120 and resets the score, so this is the new game's amount.
        Assert.Equal(300, gc.playerController.money);
        Assert.Equal(1, Time.timeScale);

        gc.playerController.money = 120;
        gc.playerController.Win();
        Host.Do("tap ButtonMenu");
        Assert.Equal("menu", SceneManager.GetActiveScene().name);
        // Going to the menu from the win screen writes the current 120 into PlayerPrefs under
        // money.
        Assert.Equal(120, PlayerPrefs.GetInt("money"));
        Assert.Equal(1, Time.timeScale);
    }
}
