/*
 * Builds the core of the scene in code, in a fixed order: the ground, water and day-night objects
 * under world, then the player with its camera, then one GameController object holding every
 * controller, then the HUD under canvas. The player, controllers and HUD fill the shared fields
 * player, pc, pd, gc, saver and hud, and the controllers are cross-wired through gc. The other
 * parts of GameScene read these fields (gc.playingPanel, gc.ScreenWin, hud), so they rely on Core
 * having set them. The helpers ItemID, Sound, Bar and Panel do the repeated setup for weapons,
 * sounds, stat bars and inventory panels.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;

// The core of the game scene: the player, the controllers, the HUD, the inventory panels, screens and intro.
public partial class GameScene
{
    partial void Core()
    {
        // The box is 400 by 1 by 400 and centered at y -0.5, so its top surface lies at y 0, where
        // the player stands at y 1.
        Kit.Box(Kit.At(Kit.Obj("Ground", world), 0, -0.5f, 0), new Vector3(400, 1, 400), false);
        Kit.Obj("WaterProDaytime", world);
        DayNightSurvival daynight = Kit.Add<DayNightSurvival>("DayNightSurvival", world);

        // The player, and the camera it looks through.
        player = Kit.At(Kit.Obj("FPSController", world), 0, 1, 0);
        player.tag = "Player";
        player.layer = LayerMask.NameToLayer("Player");
        player.AddComponent<CharacterController>();
        player.AddComponent<Rigidbody>();
        pc = player.AddComponent<PlayerController>();
        WeaponController weapons = player.AddComponent<WeaponController>();
        SwimmingController swimming = player.AddComponent<SwimmingController>();
        GameObject camera = Kit.At(Kit.Obj("MainCamera", player.transform), 0, 1.8f, 0);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        weapons.cameraAnimator = camera.AddComponent<Animator>();
        UnderwaterCamera underwater = camera.AddComponent<UnderwaterCamera>();
        pc.getHitSound = Sound("sndGetHit");
        // The array has one slot per entry of items.weapons, and each weapon goes into the slot
        // given by its IndexOf index, so the order matches the list.
        weapons.weapons = new Weapon[items.weapons.Count];
        foreach (WeaponItem w in items.weapons)
            weapons.weapons[items.weapons.IndexOf(w)] = new Weapon { itemType = ItemID(w), durabilityMax = 30, durability = 30, durabilityOnCraft = 1 };
        Sound("sndDie");

        // The controllers.
        GameObject controller = Kit.Obj("GameController", world);
        // GameSaver starts before GameController, whose Start loads the save.
        saver = controller.AddComponent<GameSaver>();
        pd = controller.AddComponent<PlayerData>();
        gc = controller.AddComponent<GameController>();
        controller.AddComponent<SkillController>();
        gc.clothController = controller.AddComponent<ClothController>();
        gc.missionController = controller.AddComponent<MissionController>();
        gc.fog = controller.AddComponent<FogOfWar>();
        // One mission with two sub-missions: the first needs 3 checks and the second needs 1.
        gc.missionController.missions.Add(new MissionController.Mission { subMissions = new List<MissionController.SubMission>
            { new MissionController.SubMission { needChecks = 3 }, new MissionController.SubMission { needChecks = 1 } } });
        gc.buildsaver = controller.AddComponent<BuildSaverFile>();
        gc.playerController = pc;
        gc.weaponController = weapons;
        gc.playerData = pd;
        gc.saver = saver;
        gc.daynight = daynight;
        gc.cameraAnimator = weapons.cameraAnimator;
        gc.soundEat = Sound("sndEat");
        gc.soundFry = Sound("sndFry");
        gc.soundWoodCut = Sound("sndWoodCut");
        gc.soundStoneCut = Sound("sndStoneCut");
        gc.soundRadiation = Sound("sndRadiation");
        gc.soundMain = Sound("sndMain");
        gc.soundMenu = Sound("sndMenu");
        gc.soundStep = Sound("sndStep");
        gc.pointer = Kit.Add<Pointer>("Pointer", world);
        gc.simpleFader = Kit.Add<SimpleFader>("SimpleFader", canvas);
        // The chained assignment sets all six maxima to 100.
        pd.healthMax = pd.energyMax = pd.maxEnergyMax = pd.fulnessMax = pd.oxygenMax = pd.waterMax = 100;
        pd.underwaterCamera = underwater;
        pd.redEffectAnimator = Kit.Add<Animator>("RedEffect", canvas);
        pd.gameState = GameState.Play;

        // The in-game GUI.
        hud = Kit.Obj("Game", canvas).transform;
        gc.ScreenGameGUI = hud.gameObject;
        gc.playingPanel = Kit.Obj("PlayingPanel", hud);
        Transform playing = gc.playingPanel.transform;
        Kit.Btn("ButtonAttack", playing, null);
        // Vehicles looks this button up by its name under hud, so renaming it breaks the plane's
        // exit.
        Kit.Btn("ButtonExitFromVehicle", playing, null, null, false);
        gc.btnLoot = Kit.Btn("ButtonLoot", playing, gc.WantToLootTheItem, null, false).gameObject;
        gc.roughSleep = Kit.Btn("ButtonRoughSleep", playing, gc.BtnRoughSleep, null, false).gameObject;
        swimming.JumpButton = Kit.Btn("ButtonJump", playing, null).gameObject;
        gc.joy = Kit.Obj("Joystick", playing);
        gc.joy.AddComponent<Canvas>();
        Kit.Img("JoystickBack", gc.joy.transform);
        gc.joystickImage = Kit.Img("JoystickImage", gc.joy.transform);
        pd.barHealth = Bar("BarHealth", playing);
        pd.barEnergy = Bar("BarEnergy", playing);
        pd.barMaxEnergy = Bar("BarMaxEnergy", playing);
        pd.barFulness = Bar("BarFulness", playing);
        pd.barOxygen = Bar("BarOxygen", playing);
        pd.barWater = Bar("BarWater", playing);
        pd.barWarm = Bar("BarWarm", playing);
        pd.barCold = Bar("BarCold", playing);
        pd.barXp = Bar("BarXp", playing);
        pd.barXp2 = Bar("BarXp2", playing);
        // The saving bar is created hidden.
        saver.savingBar = Bar("SavingBar", playing);
        saver.savingBar.gameObject.SetActive(false);
        pd.scoreText = Kit.Label("Score", playing);
        pd.levelText = Kit.Label("Level", playing);

        // Messages and the cooldown clock.
        gc.lootJournal = Kit.Add<LootJournal>("LootJournal", hud);
        // A journal line prefab holds a text label and an icon inside a frame object, and
        // LootJournal receives it as lootJournalItem.
        GameObject journalItem = Engine.Prefab("JournalLine");
        LootJournalItem line = journalItem.AddComponent<LootJournalItem>();
        line.text = Kit.Label("JournalText", journalItem.transform);
        line.imag = Kit.Img("JournalIcon", Kit.Obj("JournalIconFrame", journalItem.transform).transform);
        gc.lootJournal.lootJournalItem = journalItem;
        gc.cooldown = Kit.Add<CooldownController>("Cooldown", hud);
        gc.cooldown.cooldown = Kit.Img("CooldownClock", gc.cooldown.transform, false).gameObject;
        gc.cooldown.cooldownArrow = Kit.Img("CooldownArrow", gc.cooldown.transform, false).gameObject;

        // The windows: backpack, box, fast access and crafting.
        gc.inventoryPanel = gc.inventorywindow = Kit.Obj("InventoryPanel", hud);
        // Opening the backpack pauses the game and swaps the playing panel for the inventory
        // panel; gc.CloseInventory is the way back.
        Kit.Btn("ButtonInventory", playing, () => { gc.SetPause(true); gc.inventoryPanel.SetActive(true); gc.playingPanel.SetActive(false); });
        Kit.Btn("ButtonCloseInventory", gc.inventoryPanel.transform, gc.CloseInventory);
        InventoryStats stats = Kit.Add<InventoryStats>("InventoryStats", gc.inventoryPanel.transform);
        stats.Health = Kit.Label("StatsHealth", stats.transform);
        stats.Energy = Kit.Label("StatsEnergy", stats.transform);
        stats.Food = Kit.Label("StatsFood", stats.transform);
        stats.Oxygen = Kit.Label("StatsOxygen", stats.transform);
        stats.Gold = Kit.Label("StatsGold", stats.transform);
        pd.inventoryStats = stats;
        // The backpack, box and backpack-in-box grids hold 9 items each and show a count and empty
        // slots; the hot panel gets size 0, with neither.
        Panel<InventoryBackpack>("Backpack", gc.inventoryPanel.transform, 9, "BackpackItem", true);
        gc.boxPanel = Kit.Obj("BoxPanel", hud);
        // Closing the box first calls gc.poot2backpack and only then closes the window.
        Kit.Btn("ButtonCloseBox", gc.boxPanel.transform, () => { gc.poot2backpack(); gc.CloseInventory(); });
        Panel<BoxPack>("Box", gc.boxPanel.transform, 9, "BoxItem", true);
        Panel<InventoryBackpackBox>("BackpackInBox", gc.boxPanel.transform, 9, "BackpackInBoxItem", true);
        Panel<InventoryHotPanel>("HotPanel", playing, 0, "HotItem", false);
        pd.scoreMarketText = Kit.Label("ScoreMarket", gc.inventoryPanel.transform);
        gc.craftwindow = Kit.Obj("CraftWindow", hud);
        // The craft window pauses on open and unpauses on close, and the playing panel is hidden
        // in between, the same way as the backpack.
        Kit.Btn("ButtonCraft", playing, () => { gc.SetPause(true); gc.craftwindow.SetActive(true); gc.playingPanel.SetActive(false); });
        Kit.Btn("ButtonCloseCraft", gc.craftwindow.transform, () => { gc.craftwindow.SetActive(false); gc.playingPanel.SetActive(true); gc.SetPause(false); });
        gc.skillwindow = Kit.Obj("SkillWindow", hud, false);
        gc.missionwindow = Kit.Obj("MissionWindow", hud, false);
        // The panels are found once, while open, as the scene starts; then they are closed.
        new Object[] { InventoryBackpack.Instance, BoxPack.Instance, InventoryBackpackBox.Instance, InventoryHotPanel.Instance }.ToString();
        gc.inventoryPanel.SetActive(false);
        gc.boxPanel.SetActive(false);
        gc.craftwindow.SetActive(false);

        // Screens: win, lose, the intro pages and the tutorial.
        gc.ScreenWin = Kit.Obj("ScreenWin", canvas, false);
        Kit.Label("WinText", gc.ScreenWin.transform, "You win!");
        gc.ScreenLose = Kit.Obj("ScreenLose", canvas, false);
        Kit.Label("LoseText", gc.ScreenLose.transform, "You died");
        gc.intro = Kit.Obj("Intro", canvas, false);
        IntroAndSkip intro = gc.intro.AddComponent<IntroAndSkip>();
        intro.gameController = gc;
        intro.playIntro = Kit.Add<PlayIntro>("IntroCamera", world);
        intro.objectsToSkip = new GameObject[3];
        // Three pages named IntroPage1 to IntroPage3 are made, and only the first (i == 0) starts
        // active; ButtonSkip calls SkipCurrentWindow to move through them.
        for (int i = 0; i < 3; i++)
        {
            intro.objectsToSkip[i] = Kit.Obj("IntroPage" + (i + 1), gc.intro.transform, i == 0);
            Kit.Label("IntroText" + (i + 1), intro.objectsToSkip[i].transform, "Intro page " + (i + 1));
        }
        Kit.Btn("ButtonSkip", gc.intro.transform, intro.SkipCurrentWindow);
        gc.tutor = Kit.Obj("Tutor", canvas, false);
        Kit.Label("TutorText", gc.tutor.transform, "Tutorial: loot, craft, build, survive");
        // Closing the tutorial also unpauses the game.
        Kit.Btn("ButtonCloseTutor", gc.tutor.transform, () => { gc.tutor.SetActive(false); gc.SetPause(false); });
    }

    /// <summary>
    /// Looks up an item's key by searching itemsDictionary for the entry whose value equals item;
    /// if two keys hold the same item, the first one met wins, and an item not in the dictionary
    /// gives null.
    /// </summary>
    string ItemID(GeneralItem item)
    {
        foreach (KeyValuePair<string, GeneralItem> e in items.itemsDictionary)
            if (e.Value == item) return e.Key;
        return null;
    }

    /// <summary>
    /// Each sound is its own GameObject under world, named after the sound and carrying an
    /// AudioSource.
    /// </summary>
    AudioSource Sound(string name) => Kit.Add<AudioSource>(name, world);

    /// <summary>
    /// A bar's child objects are named after it; for example, "BarHealth" gets "BarHealthFill" as
    /// its indicator image and "BarHealthText" as its label.
    /// </summary>
    static StatBar Bar(string name, Transform parent)
    {
        StatBar bar = Kit.Add<StatBar>(name, parent);
        bar.indicatorImage = Kit.Img(name + "Fill", bar.transform);
        bar.textIndicator = Kit.Label(name + "Text", bar.transform);
        return bar;
    }

    // An inventory panel with its grid and its item prefab: the entry, and one stack part with icon and count.
    static T Panel<T>(string name, Transform parent, int size, string itemName, bool withEmptySlots) where T : InventoryPanel
    {
        T panel = Kit.Add<T>(name, parent);
        panel.maxSize = size;
        panel.gridLayoutGroup = Kit.Add<GridLayoutGroup>(name + "Grid", panel.transform);
        // The count label exists only for panels with empty slots, so countText stays unset on the
        // hot panel.
        if (withEmptySlots) panel.countText = Kit.Label(name + "Count", panel.transform);
        GameObject prefab = Engine.Prefab(itemName);
        prefab.AddComponent<InventoryItemParent>();
        Image icon = Kit.Img(itemName + "Part", prefab.transform);
        InventoryItemPart part = icon.gameObject.AddComponent<InventoryItemPart>();
        part.image = icon;
        part.countText = Kit.Label(itemName + "Count", icon.transform);
        Button button = icon.gameObject.AddComponent<Button>();
        // Backpack items call ItemClick, items in the box and the hot panel call UseItem, and
        // items in the backpack-in-box panel get no click listener.
        if (typeof(T) == typeof(InventoryBackpack)) button.onClick.AddPersistentListener(part.ItemClick);
        else if (typeof(T) != typeof(InventoryBackpackBox)) button.onClick.AddPersistentListener(part.UseItem);
        panel.itemPrefab = prefab;
        // The empty-slot prefab is named after the panel; for example, "Backpack" uses
        // "BackpackEmptySlot".
        if (withEmptySlots) panel.emptyButton = Engine.Prefab(name + "EmptySlot");
        return panel;
    }
}
