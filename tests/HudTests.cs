/*
 * Checks the timing and layout of HUD pieces one at a time: journal, floated text, stat and
 * resource bars, hint, cooldown clock, compass, buoy, random rock mesh, scene switching and craft
 * tabs. Each test starts a game with World.Play, sets a value or calls the component, and advances
 * time with host waits before reading the result. The asserted wait lengths therefore bracket each
 * timer.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class HudTests
{
    static GameController Gc => GameController.Instance;

    [Fact]
    public void JournalShowsThreeMessagesAndTheQueuedOnesAsTheShownExpire()
    {
        World.Play();
        // Five messages queued at once: three show, and the last two take over once the first
        // three expire within 3 s.
        foreach (string s in new[] { "one", "two", "three", "four", "five" }) LootJournal.Instance.AddText(s);
        Host.Do("wait 0.1");
        Assert.Equal(new[] { "one", "two", "three" }, Shown());
        Host.Do("wait 3");
        Assert.Equal(new[] { "four", "five" }, Shown());
    }

    static string[] Shown() => LootJournal.Instance.GetComponentsInChildren<LootJournalItem>().Select(i => i.text.text).ToArray();

    [Fact]
    public void FloatedTextAppearsBesideThenSinksFadesAndGoes()
    {
        World.Play();
        FloatedText.Instance.PrintText("+10");
        Text text = FloatedText.Instance.GetComponentInChildren<Text>();
        Assert.Equal("+10", text.text);
        // New text starts 130 units to the right; a second later it is about half faded and about
        // 20 units lower.
        Assert.Equal(new Vector3(130, 0, 0), text.transform.localPosition);
        Host.Do("wait 1");
        Assert.InRange(text.color.a, 0.4f, 0.6f);
        Assert.InRange(text.transform.localPosition.y, -21f, -19f);
        Host.Do("wait 1.1");
        // Unity's bool conversion is false for the destroyed label, which is gone within 2.1 s.
        Assert.False(text);
    }

    [Fact]
    public void StatBarFillsAndLabelsByHealth()
    {
        World.Play();
        Gc.playerData.healthCurrent = 50;
        Host.Do("wait 0.1");
        StatBar bar = Gc.playerData.barHealth;
        // Health 50 shows as half fill, to two decimals, with the number as its label.
        Assert.Equal(0.5f, bar.indicatorImage.fillAmount, 2);
        Assert.Equal("50", bar.textIndicator.text);
    }

    [Fact]
    public void ResourceHealthBarShowsAValueAndHidesAfterItsTimer()
    {
        World.Play();
        HealthBarResources bar = Gc.healthBarForResources;
        bar.SetValue(0.4f, Color.red, true);
        // The bar is still up at 3.9 s and gone by 4.1 s, so its timer ends in between.
        Host.Do("wait 3.9");
        Assert.True(bar.bar.activeSelf && bar.eliteImage.activeSelf);
        Assert.Equal(0.4f, bar.ind.fillAmount);
        Host.Do("wait 0.2");
        Assert.False(bar.bar.activeSelf || bar.eliteImage.activeSelf);
    }

    [Fact]
    public void HintHidesByTimer()
    {
        World.Play();
        Assert.NotNull(GameObject.Find("Hint"));
        Host.Do("wait 5");
        Assert.Null(GameObject.Find("Hint"));
    }

    [Fact]
    public void CooldownTurnsItsArrowWhileTimeIsSlowedThenEnds()
    {
        World.Play();
        bool ended = false;
        Gc.cooldown.StartCooldown(() => ended = true, 1f);
        // Time runs at 0.01 while the clock turns, then goes back to 1 once the callback has run.
        Assert.Equal(0.01f, Time.timeScale);
        Host.Do("wait 0.5");
        Transform arrow = GameObject.Find("CooldownArrow").transform;
        Assert.NotEqual(Vector3.up, arrow.up);
        Host.Do("wait 0.6");
        Assert.Null(GameObject.Find("CooldownClock"));
        Assert.Equal(1f, Time.timeScale);
        Assert.True(ended);
    }

    [Fact]
    public void CompassFollowsThePointerAgainstTheCameraYaw()
    {
        World.Play();
        Gc.pointer.transform.rotation = Quaternion.Euler(0, 90, 0);
        Gc.playerController.transform.rotation = Quaternion.Euler(0, 30, 0);
        Host.Do("wait 0.1");
        GameObject compass = GameObject.Find("CompassArrow");
        // Pointer yaw 90 against player yaw 30 leaves 60, so the arrow's up is the world up
        // rotated by Euler(90, 60, 0).
        Assert.True(Vector3.Distance(Quaternion.Euler(90, 60, 0) * Vector3.up, compass.transform.up) < 0.001f);
        compass.GetComponent<CameraPointer>().enabled = false;
        Assert.Null(GameObject.Find("CompassCameraMark"));
    }

    [Fact]
    public void BuoyRocksWhileTimeRuns()
    {
        World.Play();
        Transform buoy = GameObject.Find("Buoy").transform;
        Host.Do("wait 1");
        Quaternion rocked = buoy.rotation;
        Assert.NotEqual(Vector3.up, buoy.up);
        Time.timeScale = 0;
        Host.Do("wait 1");
        // With timeScale 0 the rotation stays exactly as it was, so the rocking follows scaled
        // time.
        Assert.Equal(rocked, buoy.rotation);
    }

    [Fact]
    public void InitWorldMakesTheRockWithOneOfItsMeshes()
    {
        World.Play();
        GameObject rock = GameObject.Find("Rock(Clone)");
        // Exactly one RandomMesh exists, and the rock's mesh is one of its own array.
        Assert.Single(Object.FindObjectsOfType<RandomMesh>());
        Assert.Contains(rock.GetComponent<MeshFilter>().sharedMesh, rock.GetComponent<RandomMesh>().array);
    }

    [Fact]
    public void NextSceneWrapsFromTheLastSceneToTheFirst()
    {
        World.Play();
        Gc.playerController.Win();
        Host.Do("tap ButtonNextScene");
        // From the last scene the next is "menu"; a new SceneSwaper then moves on to "game".
        Assert.Equal("menu", SceneManager.GetActiveScene().name);
        new GameObject("Swaper").AddComponent<SceneSwaper>().NextScene();
        Engine.Step();
        Assert.Equal("game", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void CraftTabsSwitchTheirSprites()
    {
        World.Play();
        Host.Do("tap ButtonCraft");
        CraftButtonSwicth tabs = Object.FindObjectOfType<CraftButtonSwicth>();
        Host.Do("tap TabRecipes");
        // The sprite order follows the tab order: recipes first, backpack second.
        Assert.Equal(new[] { "TabOn", "TabOff" }, tabs.buttons_Image.Select(i => i.sprite.name));
        Host.Do("tap TabBackpack");
        Assert.Equal(new[] { "TabOff", "TabOn" }, tabs.buttons_Image.Select(i => i.sprite.name));
    }
}
