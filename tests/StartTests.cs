/*
 * Starts the program from a fresh save folder, either through the menu or straight into the game,
 * and checks the first run, the intro and tutorial, and a full save and restore. The save test
 * sets many parts of the game, saves with saver.SaveAll and LoadMenu, then restarts and compares
 * each value.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartTests
{
    [Fact]
    public void MenuShowsAfterTheAdLoaderReportsAndPlayLoadsTheGame()
    {
        World.Fresh();
        List<string> logs = World.Logs();
        Host.Start();
        Assert.True(GameObject.Find("LoadingMenu").activeSelf);
        Assert.Null(GameObject.Find("MainMenu"));
        // The loading menu is up right after start and gone within 0.1 s.
        Host.Do("wait 0.1");
        Assert.Null(GameObject.Find("LoadingMenu"));
        Assert.Equal(60, Application.targetFrameRate);
        Host.Do("tap MoreGames");
        Assert.Contains("OpenURL: " + MenuScene.Url, logs);
        Host.Do("tap Play");
        Assert.Equal("game", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void NewGameIsSavedAndContinueRestoresWhatWasSaved()
    {
        string path = World.Fresh();
        World.Start();
        GameController gc = GameController.Instance;
        Assert.Equal(ItemsSetup.Instance.defaultWeapon.itemID, gc.weaponController.currentWeaponType);
        Assert.Equal(1, PlayerPrefs.GetInt("gameStart"));
        Assert.True(gc.intro.activeSelf);

        string wood = ItemsSetup.Instance.GetStatsByName("Wood").itemID;
        string hat = ItemsSetup.Instance.GetStatsByName("Hat").itemID;
        gc.LootTheItem(wood, 12);
        gc.LootTheItem(hat, 1);
        gc.Wear(hat);
        InventoryHotPanel.Instance.AddItem(InventoryBackpack.Instance.itemsDictionary[wood]);
        gc.playerController.money = 77;
        // money and scores are separate fields: 77 is set directly, while GimmeMoney adds 40 to
        // scores.
        gc.GimmeMoney(40);
        gc.playerData.PlayerXPAdd(130);
        gc.daynight.currentDay = 3;
        gc.daynight.stime = 200;
        gc.playerController.transform.position = new Vector3(5, 1, 7);
        gc.weaponController.weapons[0].durability = 12;
        gc.clothController.clothes[hat].Durability = 9;
        SkillController.Instance.AddStep(Skills.Crafting, 25);
        int level = gc.playerData.playerLVL, craftingLevel = SkillController.Instance.skills.Find(s => s.skillType == Skills.Crafting).level;
        gc.missionController.currentMission = 1;
        // Three checks on the first sub-mission come back as one done sub-mission.
        gc.missionController.missions[0].subMissions[0].doneChecks = 3;
        FlyingStarPoint star = Object.FindObjectOfType<FlyingStarPoint>();
        star.mapaPoint.ChangeTo(MapPointHolder.MapPointType.Visited);
        gc.saver.SaveAll();
        gc.LoadMenu();
        Host.Do("wait 0.1");
        Assert.True(File.Exists(Path.Combine(path, "fogOfWar")));

        World.Restart();
        gc = GameController.Instance;
        Assert.False(gc.intro.activeSelf);
        Assert.Equal(12, InventoryBackpack.Instance.GetItemCount(wood));
        // The worn hat is not in the backpack after restore; it is back in the head slot with
        // durability 9.
        Assert.Equal(0, InventoryBackpack.Instance.GetItemCount(hat));
        Assert.True(gc.clothController.weared.ContainsKey(Slot.head));
        Assert.Equal(9, gc.clothController.clothes[hat].Durability);
        Assert.True(InventoryHotPanel.Instance.HaveItem(wood));
        Assert.Equal(77, gc.playerController.money);
        Assert.Equal(40, gc.playerData.scores);
        Assert.Equal(130, gc.playerData.playerXP);
        Assert.Equal(level, gc.playerData.playerLVL);
        Assert.Equal(3, gc.daynight.currentDay);
        // The day time may have moved up by one since the restart.
        Assert.InRange(gc.daynight.stime, 200, 201);
        // Saved at y 1, the player comes back at y 3, with x and z kept.
        Assert.Equal(new Vector3(5, 3, 7), gc.playerController.transform.position);
        Assert.Equal(12, gc.weaponController.weapons[0].durability);
        Assert.Equal(craftingLevel, SkillController.Instance.skills.Find(s => s.skillType == Skills.Crafting).level);
        Assert.Equal(1, gc.missionController.currentMission);
        Assert.Equal(1, gc.missionController.missions[0].doneSubmissions);
        Assert.Equal(MapPointHolder.MapPointType.Visited, Object.FindObjectOfType<FlyingStarPoint>().mapaPoint.type);
        // The fog-of-war file written on the way to the menu restores a mask 128 wide.
        Assert.Equal(128, gc.fog.mask.width);
    }

    [Fact]
    public void IntroStepsOnTimeoutAndSkipThenTheTutorialOpensOncePerDevice()
    {
        World.Fresh();
        World.Start();
        GameController gc = GameController.Instance;
        Assert.True(GameObject.Find("IntroPage1").activeSelf);
        // Page 2 follows page 1 after 4.1 s without input, and each skip then moves on one page.
        Host.Do("wait 4.1");
        Assert.NotNull(GameObject.Find("IntroPage2"));
        Host.Do("tap ButtonSkip");
        Assert.NotNull(GameObject.Find("IntroPage3"));
        Assert.False(gc.tutor.activeSelf);
        Host.Do("tap ButtonSkip");
        Assert.False(gc.intro.activeSelf);
        Assert.True(gc.ScreenGameGUI.activeSelf);
        Assert.True(gc.tutor.activeSelf);
        // The tutorial opens with time stopped, and closing it starts time again.
        Assert.Equal(0, Time.timeScale);
        Host.Do("tap ButtonCloseTutor");
        Assert.Equal(1, Time.timeScale);
        gc.OpenTutor();
        // A second OpenTutor on the same device does not show it again.
        Assert.False(gc.tutor.activeSelf);
    }
}
