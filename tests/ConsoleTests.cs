/*
 * Each test starts the game with World.Play and drives it through Host.Do commands such as "tap
 * <name>" and "wait <seconds>". Debug.Log calls feed the console, and the tests check the Text
 * captions and colours it shows, the time scale, player fields changed by its cells, and the lines
 * kept in PlayerPrefs across World.Restart.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Job 21: the debug console (CNSL) of the game scene, played through the host.
public class ConsoleTests
{
    // The visible Text that starts with this (a log line or a cell's caption), else null.
    static Text Shown(string start) => Object.FindObjectsOfType<Text>().FirstOrDefault(t => t.text.StartsWith(start));

    static void Taps(params string[] commands)
    {
        foreach (string c in commands) Host.Do(c);
    }

    /// <summary>
    /// Three taps with no wait between them; the next test shows that taps split by a 0.5 s wait do
    /// not add up.
    /// </summary>
    static void Open() => Taps("tap OpenButton", "tap OpenButton", "tap OpenButton");

    /// <summary>
    /// Log lines are expected in their level colour at alpha 0.7: red for errors, yellow for
    /// warnings, white for plain logs.
    /// </summary>
    static Color Alpha(Color c)
    {
        c.a = 0.7f;
        return c;
    }

    [Fact]
    public void TripleTapOpensTheConsoleWithColouredLinesAndHideConsoleHidesIt()
    {
        World.Play();
        Assert.Null(GameObject.Find("Scroll Info View"));
        Open();
        Assert.Null(GameObject.Find("OpenButton"));
        Debug.LogError("boom");
        Debug.LogWarning("careful");
        Debug.Log("note");
        Assert.Equal(Alpha(Color.red), Shown("boom").color);
        Assert.Equal(Alpha(Color.yellow), Shown("careful").color);
        Assert.Equal(Alpha(Color.white), Shown("note// time: ").color);
        Host.Do("tap Hide console");
        Assert.Null(Shown("boom"));
        Assert.Null(GameObject.Find("Scroll Info View"));
        Assert.NotNull(GameObject.Find("OpenButton"));
    }

    [Fact]
    public void OpenButtonCountsOnlyTapsWithinItsWindow()
    {
        World.Play();
        // After the wait the count starts over, so four taps do not open the console, but the
        // fifth makes three close taps in a row.
        Taps("tap OpenButton", "tap OpenButton", "wait 0.5", "tap OpenButton", "tap OpenButton");
        Assert.Null(Shown("Hide console"));
        Host.Do("tap OpenButton");
        Assert.NotNull(Shown("Hide console"));
    }

    [Fact]
    public void TempViewDropsLinesAfterTheirLifetimeAndTheFullViewKeepsThemAcrossHiding()
    {
        World.Play();
        Open();
        Debug.LogError("old line");
        Host.Do("wait 3");
        Debug.Log("new line");
        // At this point the old line is 5.5 s old and the new one 2.5 s, so the temporary view's
        // lifetime lies between those two ages.
        Host.Do("wait 2.5");
        Assert.Null(Shown("old line"));
        Assert.NotNull(Shown("new line"));

        // The full view shows the old line again; it survives hiding and reopening until the mode
        // is switched back.
        Host.Do("tap Change mode");
        Assert.NotNull(Shown("old line"));
        Taps("tap Hide console", "wait 0.5");
        Assert.Null(Shown("old line"));
        Open();
        Assert.NotNull(Shown("old line"));

        Host.Do("tap Change mode");
        Assert.Null(Shown("old line"));
        Assert.NotNull(Shown("new line"));
    }

    [Fact]
    public void CellsShowFrameTimeEditTimeScaleAndWatchedFieldsAndCallUserButtons()
    {
        World.Play();
        PlayerController pc = GameController.Instance.playerController;
        PlayerData pd = GameController.Instance.playerData;
        int money = pc.money, level = pd.playerLVL;
        float health = pd.healthCurrent;
        Open();
        Host.Do("wait 2");
        Assert.NotNull(Shown("16.7 ms (60 fps)"));

        Host.Do("tap Timescale");
        Assert.Equal(1.5f, Time.timeScale);
        // Four decreases from 1.5 reach exactly 0, and the cell caption shows the value with two
        // decimals.
        Taps("tap Timescale/btnDecrease", "tap Timescale/btnDecrease", "tap Timescale/btnDecrease", "tap Timescale/btnDecrease");
        Assert.Equal(0f, Time.timeScale);
        Assert.NotNull(Shown("Timescale = 0.00"));
        Host.Do("tap Timescale/btnIncrease");

        // The money cell adds 100 on a tap, the health decrease takes 10, and tapping the bool
        // cell leaves useFulness false.
        Taps("tap money", "tap healthCurrent/btnDecrease", "tap useFulness");
        Assert.Equal(money + 100, pc.money);
        Assert.Equal(health - 10, pd.healthCurrent);
        Assert.False(pd.useFulness);
        Assert.NotNull(Shown("money = " + (money + 100)));
        Host.Do("tap useFulness/btnDecrease");
        Assert.True(pd.useFulness);

        // The user buttons raise the level by one and take another 10 health, so health ends 20
        // below its start.
        Taps("tap Level up", "tap Health -10");
        Assert.Equal(level + 1, pd.playerLVL);
        Assert.Equal(health - 20, pd.healthCurrent);
    }

    [Fact]
    public void SavedLinesComeBackOnTheNextStartInTheFullViewOnly()
    {
        World.Play();
        Debug.LogError("kept line");
        Open();
        Assert.True(PlayerPrefs.GetInt("Console_logCount") > 0);

        // A saved line comes back only in the full view, still in its error colour.
        World.Restart();
        Open();
        Assert.Null(Shown("kept line"));
        Host.Do("tap Change mode");
        Assert.Equal(Alpha(Color.red), Shown("kept line").color);

        // Past 101 lines, the newest 101 are kept.
        for (int i = 0; i < 120; i++) Debug.Log("line " + i);
        Host.Do("tap Change mode");
        World.Restart();
        // After more than 101 lines, only 101 are saved, and the newest of them is still shown
        // after the restart.
        Assert.Equal(101, PlayerPrefs.GetInt("Console_logCount"));
        Open();
        Host.Do("tap Change mode");
        Assert.NotNull(Shown("line 119"));
    }
}
