/*
 * Central scene controller that ties the player's stats, backpack, box view, clothing, crafting,
 * sleep and pause UI together, reached through the static Instance. Loot colliders enter
 * lootsInRange through ProcessLoot, and WantToLootTheItem runs LootTheItem after a cooldown; that
 * call either opens a chest in the box panel or moves each loot entry into the backpack through
 * LootTheItem(type, count). Items leave the backpack one unit at a time through ConsumeItem, which
 * crafting, eating, wearing and placing all reuse. The shared flag canloot records whether the
 * latest LootTheItem(type, count) call accepted its items, and CraftItem and LootTheItem read it
 * right afterwards. Awake caches references before Start loads the save, equips the default weapon
 * and, on a first run, saves and shows the intro.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System.IO;
using System;
using System.Linq;
using System.Xml.Serialization;
using AnalyticsPack;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

/// <summary>
/// Guarantees a PlayerData on this object, so the GetComponent&lt;PlayerData&gt;() call in Awake
/// finds one.
/// </summary>
[RequireComponent(typeof(PlayerData))]
public class GameController : MonoBehaviour
{
    #region FieldAndProperties
    [Header("Кулдаун крафта и сбора")]
    public float pickCooldown = 1.5f;
    public float craftCooldown = 2f;

    #region Instance
    private static GameController _instance;
    /// <summary>
    /// Searches the scene when nothing is cached or the cached controller was destroyed, since
    /// Unity's == null is true for destroyed objects; it returns null when no GameController
    /// exists.
    /// </summary>
    public static GameController Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<GameController>();
            }
            return _instance;
        }
    }
    #endregion


    [Header("Аниматоры")]
    public Animator cameraAnimator;
    [Header("Звуки")]
    public AudioSource
        soundEat,
        soundFry,
        soundWoodCut,
        soundStoneCut,
        soundRadiation,
        soundMain,
        soundMenu,
        soundStep;
    [Header("Список лутабельных объектов")]
    public List<Collider> lootsInRange;
    [Header("Контроллеры")]
    public PlayerController playerController;
    public WeaponController weaponController;
    public ClothController clothController;
    public MissionController missionController;
    public PlayerData playerData;
    public GameSaver saver;
    [HideInInspector]
    public Transform pltr;
    [HideInInspector]
    public Transform wttr;
    InventoryBackpack inventoryBackpack;
    [Header("Префабы ботов")]
    public GameObject deathParticlePrefab;
    public GameObject deathArrowPrefab;
    [Header("GUI")]
    public GameObject
        ScreenWin,
        ScreenLose,
        ScreenGameGUI,
        tutor,
        intro,
        joy;
    public Image joystickImage;
    public GameObject btnLoot;
    public Pointer pointer;
    bool tutorOpened;
    public GameObject CookButton;
    public bool canCook = false;
    public GameObject
        skillwindow,
        missionwindow,
        inventorywindow,
        craftwindow,
        inventoryPanel,
        boxPanel,
        playingPanel;
    public SimpleFader simpleFader;
    public GameObject roughSleep;
    public GameObject crystalSpritePrefab;
    public HealthBarResources healthBarForResources;
    [Header("Крафт объектов")]
    public Creator creator;
    public BuildSaverFile buildsaver;
    [Header("UIControllers")]
    public FogOfWar fog;
    public CooldownController cooldown;
    [Header("Сообщения")]
    public LootJournal lootJournal;
    /// <summary>
    /// Set only by LootTheItem(type, count): true when the item was already held or the backpack
    /// had room for the whole count.
    /// </summary>
    public bool canloot = false;
    [Header("Сон День Ночь")]
    public DayNightSurvival daynight;
    public GameObject textSleeping;
    public Image faderBlack1;
    public Image faderBlack2;
    public GameObject btnSleep;
    [Header("Одежда")]
    public ArmoryItemSprite
        Head,
        Body,
        Lags,
        Hands,
        Steps,
        Bag;
    #endregion
    [Header("Debug")]
    public float startWorldTimer = 0f;
    #region Debug
    public void Debug_Print(string text)
    {
        print(text);
    }
    /// <summary>
    /// Adds exactly the XP still missing for the next level; for example, 70 of 100 XP adds 30.
    /// </summary>
    public void Debug_LevelUp()
    {
        playerData.PlayerXPAdd(playerData.playerXPtogetLVL - playerData.playerXP);
    }
    #endregion

    #region GameController_Ability
    //Sleep
    public void BtnRoughSleep()
    {
        // The cooldown calls OnRoughWakeUp after 3 seconds, while the coroutine advances the
        // day-night clock by 0.3 in total over the same 3 seconds.
        cooldown.StartCooldown(OnRoughWakeUp, 3f, true);
        StartCoroutine(FastTimeSpend(3f, 0.3f));
    }
    IEnumerator FastTimeSpend(float seconds, float timeSpend)
    {
        // Splits the time into 20 steps. With 3 seconds and 0.3, each step adds 0.015 to the
        // clock, refreshes it, then waits 0.15 seconds through CoroutineUtil.WaitForRealSeconds.
        for (int i = 0; i < 20; i++)
        {
            daynight.AddTime(timeSpend / 20f);
            daynight.UpdateTime();
            yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(seconds / 20f));
        }
    }
    public void OnRoughWakeUp()
    {
        GameController.Instance.playerData.ChangeMaxEnergy(GameController.Instance.playerData.maxEnergyMax * 0.5f);
        GameController.Instance.playerData.ChangeEnergy(Instance.playerData.energyMax);
        // Hiding the button here is not lasting; Update shows it again while the low-energy
        // conditions still hold.
        roughSleep.SetActive(false);
    }
    public IEnumerator offsave()
    {
        yield return new WaitForSeconds(4f);
    }
    public void RecurrectPlayer()
    {
        // Each current stat is set straight to its maximum. lastHealth is reset too, so the
        // previous health value matches the restored health.
        playerData.healthCurrent = playerData.healthMax;
        playerData.lastHealth = playerData.healthMax;
        playerData.maxEnergyCurrent = playerData.maxEnergyMax;
        playerData.energyCurrent = playerData.energyMax;
        playerData.waterCurrent = playerData.waterMax;
        playerData.oxygenCurrent = playerData.oxygenMax;
        playerData.fulnessCurrent = playerData.fulnessMax;
        playerData.redEffectAnimator.SetFloat("Health", playerData.healthCurrent);
        ShowJOY();
        // Undoes the time freeze of the lose state and reactivates player input before hiding the
        // lose screen.
        Time.timeScale = 1f;
        playerController.isActive = true;
        ScreenLose.SetActive(false);
        Debug.Log("RELOAD");
        Analytics.Instance.events.main.CompleteReward(
            Analytics.Instance.CurrentMenu,
            3,
            -1);
    }
    public void RestartWithAds()
    {
        // Only stores a flag. On the next scene load, Start finds the key, shows an ad and deletes
        // the key, so the ad plays once.
        PlayerPrefs.SetInt("ADSonStart", 1);
    }
    #endregion

    #region Craft
    public void CraftItem(Recipe craftingRecipe)
    {
        // The analytics craft id is the recipe list's enum value plus one.
        Analytics.Instance.events.survival.Craft((int)craftingRecipe.recList + 1);

        // The result is added first, and canloot then tells whether it fit. Ingredients are
        // consumed only when it did, so a full backpack costs nothing.
        this.LootTheItem(craftingRecipe.result.itemID, craftingRecipe.resultCount);
        if (canloot)
        {
            // Each ingredient becomes a Loot with minCount equal to maxCount. For building
            // recipes, SkillController can then adjust these amounts before minCount is used as
            // the number of units to consume.
            List<Loot> costs = new List<Loot>();

            for (int i = 0; i < craftingRecipe.ingredients.Length; i++)
            {
                Loot l = new Loot();
                l.itemObj = ItemsSetup.Instance.GetStats(craftingRecipe.ingredients[i].type.itemID);
                l.item = craftingRecipe.ingredients[i].type.itemID;
                l.minCount = craftingRecipe.ingredients[i].count;
                l.maxCount = l.minCount;
                costs.Add(l);
            }
            if (craftingRecipe.recList == RecipeList.Buildings)
            {
                SkillController.Instance.ModifyLoot(costs, Skills.Building, false);
            }
            foreach (Loot l in costs)
            {
                ConsumeItem(l.item, l.minCount);
            }
        }

    }
    public void UseItem(string type)
    {
        this.CreateItem(type);
    }

    /// <summary>
    /// Whether a prefab was passed decides isBuild, so the argument's own value is always
    /// overwritten.
    /// </summary>
    GameObject CreateObject(string it, GameObject go, Quaternion q, Vector3 voffset, Vector3 position, bool isBuild = false, int type = -1)
    {
        if (go != null)
        {
            isBuild = true;
            // Spawns one unit in front of the player, offset from the given position along the
            // player's forward direction.
            go = Instantiate(go, position + playerController.transform.forward, go.transform.rotation);
            creator.UpdateObj2(go, ItemsSetup.Instance.itemsDictionary[it].buildMode);
        }
        else
        {
            isBuild = false;
        }
        // Replaces the rotation used by Instantiate; CreateItem passes the prefab's own rotation
        // here.
        go.transform.rotation = q;
        if (isBuild)
        {
            // The new object is parked far below the world. With type >= 0, it is handed to the
            // creator, whose buttons and sliders handle placement. The item is not consumed in
            // this branch.
            go.transform.position = new Vector3(0, -1000f, 0);
            if (type >= 0)
            {
                creator.obj = go;
                creator.btnCreator.SetActive(true);
                creator.btnCreatorCancel.SetActive(true);
                creator.horizontalSlider.SetActive(true);
                creator.verticalSlider.SetActive(true);
                creator.objtype = it;
            }
        }
        else
        {
            ConsumeItem(it);
        }
        // The inventory is closed on both paths, which also unpauses the game through
        // CloseInventory.
        CloseInventory();
        return go;
    }

    public void CreateItem(string type)
    {
        RaycastHit hit;
        GeneralItem item = ItemsSetup.Instance.GetStats(type);

        // Casts straight down from the player and creates the object only when the ray hits
        // something; otherwise the call does nothing.
        if (Physics.Raycast(playerController.transform.position, -Vector3.up, out hit))
        {
            CreateObject(item.itemID, item.prefab, item.prefab.transform.rotation, new Vector3(0, 0, 0), hit.point, true, 1);
        }

    }
    #endregion
    public void ProcessLoot(Collider other, bool isEnter)
    {
        // On enter, the button is always shown. On exit, it stays visible only if another live
        // collider remains; for example, leaving A while the list is [A, B] keeps it on.
        btnLoot.SetActive(isEnter || lootsInRange.Any(l => l != null && l != other));

        bool add = isEnter;

        // The Contains checks keep a collider from being listed twice, and make exiting an
        // unlisted collider a no-op.
        if (add && !lootsInRange.Contains(other))
        {
            lootsInRange.Add(other);
        }
        else if (!add && lootsInRange.Contains(other))
        {
            lootsInRange.Remove(other);
        }
    }
    public void WantToLootTheItem()
    {
        // Looting happens only when the cooldown ends, pickCooldown seconds later.
        cooldown.StartCooldown(LootTheItem, pickCooldown, true);
    }
    public void LootTheItem()
    {
        if (lootsInRange.Where(l => l != null).Count() > 0)
        {
            LootItem lootItem;

            // Only the first live collider is handled per call, in the order the colliders
            // entered.
            Collider firstlootinrange = lootsInRange.Where(l => l != null).FirstOrDefault();
            lootItem = firstlootinrange.GetComponent<LootItem>();
            if (lootItem != null)
            {
                GimmeMoney(lootItem.money);
                // Money and XP are zeroed after transfer, so looting the same object again pays
                // nothing more.
                lootItem.money = 0;
                playerData.PlayerXPAdd(lootItem.xp);
                lootItem.xp = 0;
                if (lootItem.addSkill)
                {
                    SkillController.Instance.AddStep(Skills.Squirrel, 1);
                }
                if (firstlootinrange.GetComponent<Chest>())
                {
                    // A chest pauses the game and shows its contents in the box panel instead of
                    // moving them straight to the backpack.
                    SetPause(true);
                    boxPanel.SetActive(true);
                    playingPanel.SetActive(false);
                    Loot2backpack(firstlootinrange.GetComponent<Chest>());
                    btnLoot.SetActive(false);
                }
                else
                {
                    playingPanel.SetActive(true);
                    // Skill changes to the loot amounts are applied once per object; the flag
                    // prevents a second boost on a later visit.
                    if (!lootItem.skillModified)
                    {
                        SkillController.Instance.ModifyLoot(lootItem.loot, lootItem.skill, true);
                        lootItem.skillModified = true;
                    }
                    bool allLooted = true;
                    int readIndex = 0;
                    // j is read once, so the loop runs once per entry that was there at the start.
                    // Entries are read at lootItem.loot[readIndex], not [i], and readIndex moves on
                    // only when an entry is skipped.
                    for (int i = 0, j = lootItem.loot.Count; i < j; i++)
                    {
                        Loot l = lootItem.loot[readIndex];
                        // An entry is skipped only when the backpack lacks room for its full
                        // minCount and does not already hold the type. A held type goes through
                        // anyway, because LootTheItem(type, count) stacks it. For example, with
                        // free space 2, need 5 and the type not held, the entry is skipped and
                        // readIndex becomes 1.
                        if (inventoryBackpack.FreeSpaceForItem(l.item) < l.minCount && !inventoryBackpack.HaveItem(l.item))
                        {
                            allLooted = false;
                            readIndex++;
                            continue;
                        }
                        this.LootTheItem(l.item, l.minCount);
                        lootItem.TakeItem(readIndex);
                        Analytics.Instance.events.survival.FindItem((int)l.itemObj.itemClass + 1);
                    }
                    // If any entry was skipped, the button stays visible so the remainder can be
                    // looted later.
                    if (allLooted)
                    {
                        btnLoot.SetActive(false);
                    }
                    else
                    {
                        print("Inventory is full");
                        LootJournal.Instance.AddText("Inventory is full");
                    }
                }

            }
            // canloot here is the outcome of the latest LootTheItem(type, count) call.
            if (canloot)
            {
                // Colliders without a LootItem are dropped, so they are not picked first again on
                // the next call.
                if (lootItem == null && lootsInRange.Contains(firstlootinrange))
                {
                    lootsInRange.Remove(firstlootinrange);
                }
                if (lootsInRange.Count <= 0)
                {
                    btnLoot.SetActive(false);
                }
            }
        }
        else
        {
            // No live colliders remain, so the null leftovers are cleared with the list.
            btnLoot.SetActive(false);
            lootsInRange.Clear();
        }
    }
    public void LootTheItem(string type)
    {
        // Checks only free space, not an existing stack; a held item with no free space is not
        // added through this overload.
        if (InventoryBackpack.Instance.FreeSpaceForItem(type) > 0)
        {
            LootTheItem(type, 1);
        }
    }
    public void LootTheItem(string type, int count = 1, bool hidden = false)
    {
        // A non-positive count returns before canloot is touched, so the flag keeps its previous
        // value.
        if (count <= 0) { return; }
        print(type + " " + count);
        inventoryBackpack.gridLayoutGroup.enabled = true;
        int itemCount = count;

        // A type already held is always accepted. A new type needs free space for the whole count;
        // for example, free space 3 with count 5 is refused and a journal message is shown.
        if (inventoryBackpack.HaveItem(type))
        {
            itemCount = inventoryBackpack.GetItemCount(type) + count;
            canloot = true;
        }
        else
        {
            if (InventoryBackpack.Instance.FreeSpaceForItem(type) >= count)
            {
                canloot = true;
            }
            else
            {
                print("Inventory is full");
                lootJournal.AddText("My inventory is full", null);
                canloot = false;
                itemCount = 0;
            }
        }

        if (canloot)
        {
            // The backpack and the hot panel both receive the added amount, and any open recipe
            // windows recount afterwards.
            inventoryBackpack.UpdateItemCount(type, count);
            InventoryHotPanel.Instance.UpdateItemCount(type, count);
            if (RecipeDetails.Instance) { RecipeDetails.Instance.UpdateCount(); }
            if (RecipesWindow.Instance) { RecipesWindow.Instance.UpdateAvailability(); }
            // hidden suppresses the journal line; PutOn uses it when returning a replaced piece of
            // clothing.
            if (!hidden) { lootJournal.AddText(ItemsSetup.Instance.GetName(type) + " +" + count, ItemsSetup.Instance.GetItemSprite(type)); }


        }
    }
    public void Loot2backpack(Chest item) // only boxes
    {
        // Binds the box view to this chest and its capacity, then gathers the backpack items into
        // the box view before filling it.
        BoxPack.Instance.loot = item;
        BoxPack.Instance.maxSize = item.maxCapacitySize;
        InventoryBackpackBox.Instance.GatherAllitem();
        string[] type = new string[item.loot.Count];
        int[] count = new int[item.loot.Count];
        // Copies each entry's minCount as its amount into parallel arrays indexed like the chest's
        // loot list.
        for (int i = 0; i < item.loot.Count; i++)
        {
            type[i] = item.loot[i].item;
            count[i] = item.loot[i].minCount;
        }
        Loot2backpack(type, count);
    }
    public void Loot2backpack(string[] type, int[] count) // only boxes
    {
        // The grid layout is enabled before the update so the new slots get arranged.
        BoxPack.Instance.gridLayoutGroup.enabled = true;
        BoxPack.Instance.UpdateItemCount(type, count);
    }
    public void poot2backpack() // only boxes
    {
        // Snapshots every known item type still in the box view. This must happen before the
        // removals below, which would leave all counts at zero.
        List<string> typelist = new List<string>();
        List<int> countlist = new List<int>();
        foreach (string type in ItemsSetup.Instance.itemsDictionary.Keys)
        {
            if (BoxPack.Instance.HaveItem(type))
            {
                typelist.Add(type);
                countlist.Add(BoxPack.Instance.GetItemCount(type));
            }
        }
        poot2backpack(typelist, countlist);
        // After the snapshot is written back to the chest, both the box view and
        // InventoryBackpackBox are emptied type by type.
        foreach (string type in ItemsSetup.Instance.itemsDictionary.Keys)
        {
            if (BoxPack.Instance.HaveItem(type))
            {
                BoxPack.Instance.RemoveItem(type, BoxPack.Instance.GetItemCount(type));
            }
        }
        foreach (string type in ItemsSetup.Instance.itemsDictionary.Keys)
        {
            if (InventoryBackpackBox.Instance.HaveItem(type))
            {
                InventoryBackpackBox.Instance.RemoveItem(type, InventoryBackpackBox.Instance.GetItemCount(type));
            }
        }

    }
    public void poot2backpack(List<string> type, List<int> count) // only boxes
    {
        // Replaces the chest's loot list with the snapshot, setting minCount and maxCount both to
        // the stored count.
        BoxPack.Instance.loot.loot = new List<Loot>();
        for (int i = 0; i < type.Count; i++)
        {
            BoxPack.Instance.loot.loot.Add(new Loot());
            BoxPack.Instance.loot.loot[i].item = type[i];
            BoxPack.Instance.loot.loot[i].minCount = count[i];
            BoxPack.Instance.loot.loot[i].maxCount = count[i];
        }
        // A chest left with no entries calls SelfDistruction.
        if (BoxPack.Instance.loot.loot.Count == 0)
        {
            BoxPack.Instance.loot.SelfDistruction();
        }
    }
    public void UpdateItems()
    {

    }
    public void ConsumeItem(string type, int count)
    {
        // Removes one unit per iteration. Iterations after the stock runs out return false and
        // change nothing, so fewer units than requested may be removed with no signal.
        for (int i = 0; i < count; i++)
        {
            ConsumeItem(type);
        }
    }
    public bool ConsumeItem(string type)
    {

        // Returns false without changing anything when the type is absent or its count is zero.
        if (inventoryBackpack.HaveItem(type) && inventoryBackpack.GetItemCount(type) > 0)
        {
            int itemCount = inventoryBackpack.GetItemCount(type);
            itemCount--;

            // Removes from the backpack and the hot panel together, then refreshes any open recipe
            // windows.
            inventoryBackpack.RemoveItem(type, 1);
            InventoryHotPanel.Instance.RemoveItem(type, 1);
            if (RecipeDetails.Instance) { RecipeDetails.Instance.UpdateCount(); }
            if (RecipesWindow.Instance) { RecipesWindow.Instance.UpdateAvailability(); }

            // Once the last unit of the equipped weapon's type is used, the default weapon is
            // equipped again.
            if (itemCount == 0 && weaponController.currentWeaponType == type)
            {
                Equip(ItemsSetup.Instance.defaultWeapon.itemID);
            }
            return true;
        }
        return false;
    }
    public void Equip(string type)
    {
        weaponController.ChangeWeaponTo(type);
    }

    public void Eat(string type)
    {
        // Stats are applied before the unit is removed. The cast requires the item's stats to be a
        // FoodItem.
        playerData.ChangeStats((FoodItem)ItemsSetup.Instance.GetStats(type));
        soundEat.Play();
        ConsumeItem(type);
    }
    //Одежда

    public void UpdateWear(ClothesItem clothes)
    {
        // Head is the starting value, so a slot that matches no case updates the head graphic.
        ArmoryItemSprite graphic = Head;

        switch (clothes.slot)
        {
            case Slot.head:
                graphic = this.Head;
                break;
            case Slot.body:
                graphic = this.Body;
                break;
            case Slot.hand:
                graphic = this.Hands;
                break;
            case Slot.lags:
                graphic = this.Lags;
                break;
            case Slot.steps:
                graphic = this.Steps;
                break;
            case Slot.bag:
                graphic = this.Bag;
                break;
        }
        graphic.sprite = clothes.inventoryItemSprite;
        graphic.Type = clothes.itemID;
        graphic.UpdateSprites();
    }

    public void Wear(string type)
    {
        GeneralItem item = ItemsSetup.Instance.GetStats(type);
        // The piece leaves the backpack before PutOn, which may return a replaced piece to it.
        ConsumeItem(type);
        PutOn((ClothesItem)item);
    }
    public void LoadWear(string type)
    {
        // A worn piece is saved outside the backpack, so nothing is taken from it here.
        PutOn((ClothesItem)ItemsSetup.Instance.GetStats(type));
    }
    void PutOn(ClothesItem clothes)
    {
        // A piece already in the slot goes back to the backpack and its boost is undone.
        if (clothController.weared.ContainsKey(clothes.slot))
        {
            ClothesItem old = clothController.weared[clothes.slot].Stats;
            clothController.RemoveCloth(old);
            LootTheItem(old.itemID, 1, true);
            // Undoes the old piece's boosts by passing the negated values in the same argument
            // positions that are added below, with zero in the fifth position both times.
            playerData.ChangeMaxStats(-old.AddHealth, -old.AddEnergy, -old.AddWarm, -old.WarmCoaf, 0f, -old.BagSlotAdd);
        }
        // The slot's entry is looked up in clothController.clothes by item ID.
        clothController.weared[clothes.slot] = clothController.clothes[clothes.itemID];
        clothController.UpdateArmor();
        UpdateWear(clothes);
        playerData.ChangeMaxStats(clothes.AddHealth, clothes.AddEnergy, clothes.AddWarm, clothes.WarmCoaf, 0f, clothes.BagSlotAdd);
    }

    public void SwitchIntro(bool on)
    {
        // on = true pauses the game, shows the game GUI, hides the intro and makes the joystick
        // image opaque. on = false reverses all of these, and LoadMission uses that direction.
        SetPause(on);
        ScreenGameGUI.SetActive(on);
        intro.SetActive(!on);
        Color joystickColor = Color.white;
        joystickColor.a = 0;
        if (on)
        {
            joystickColor.a = 1;
        }
        joy.transform.GetChild(0).GetComponent<Image>().color = joystickColor;
    }
    public void CloseInventory()
    {
        // Each open panel is closed separately, and each restores the playing panel and unpauses.
        if (inventoryPanel.activeSelf)
        {
            playingPanel.SetActive(true);
            inventoryPanel.SetActive(false);
            SetPause(false);
        }
        if (boxPanel.activeSelf)
        {
            playingPanel.SetActive(true);
            boxPanel.SetActive(false);
            SetPause(false);
        }
    }
    public void OpenTutor()
    {
        // The "tutor" key marks the tutorial as seen. The first call shows it and pauses the game;
        // later calls just unpause.
        tutorOpened = PlayerPrefs.HasKey("tutor");
        if (tutorOpened)
        {
            SetPause(false);
        }
        else
        {
            tutor.SetActive(true);
            SetPause(true);
            tutorOpened = true;
            PlayerPrefs.SetString("tutor", "true");
        }
    }
    public void HideJOY()
    {
        // HideJOY and ShowJOY toggle both the joystick canvas and its image, and SetPause calls
        // them.
        joy.GetComponent<Canvas>().enabled = false;
        joystickImage.enabled = false;
    }
    public void ShowJOY()
    {
        joy.GetComponent<Canvas>().enabled = true;
        joystickImage.enabled = true;
    }

    public void LoadMission()
    {
        SwitchIntro(false);
        PlayerPrefs.SetInt("tutor_", 1);
    }
    public void LoadMenu()
    {
        // Stores money and counts menu exits in PlayerPrefs before leaving the scene.
        PlayerPrefs.SetInt("money", this.playerController.money);
        PlayerPrefs.SetInt("ADS_EXITTOMENU", PlayerPrefs.GetInt("ADS_EXITTOMENU", 0) + 1);
        SceneManager.LoadScene("menu");
        // Time.timeScale is global and carries over into the next scene, so a paused game would
        // otherwise load the menu frozen.
        Time.timeScale = 1f;

    }
    public void SetPause(bool on)
    {
        // Read before gameState is overwritten, so repeated pause or unpause calls do not scale
        // the step volume again; for example, 1.0 becomes 0.1 and then 1.0 again.
        bool wasPaused = this.playerData.gameState == GameState.Pause;
        if (on)
        {
            Time.timeScale = 0;
            this.playerData.gameState = GameState.Pause;
            HideJOY();
            soundMenu.Play();
            soundMain.Pause();
            // Pausing scales step volume by 0.1 and unpausing by 10; a call that finds the game
            // already in that state leaves it.
            if (!wasPaused) { soundStep.volume *= 0.1f; }
        }
        else
        {
            Time.timeScale = 1;
            this.playerData.gameState = GameState.Play;
            ShowJOY();
            soundMenu.Pause();
            soundMain.Play();
            if (wasPaused) { soundStep.volume *= 10f; }
        }
    }

    public void DeleteFileAt(string filename)
    {
        // Paths here and in the texture helpers are relative to Application.persistentDataPath.
        File.Delete(Application.persistentDataPath + "/" + filename);
    }
    public Texture2D LoadTextureFromFile(string filename)
    {
        // The 1x1 texture is a placeholder; LoadImage resizes it to the image. A missing file
        // returns null instead.
        Texture2D texture = new Texture2D(1, 1);
        if (File.Exists(Application.persistentDataPath + "/" + filename))
        {
            byte[] img = File.ReadAllBytes(Application.persistentDataPath + "/" + filename);
            texture.LoadImage(img);
        }
        else
        {
            texture = null;
        }
        return texture;
    }
    public void SaveTextureToFile(Texture2D texture, string filename)
    {
        // Always writes the texture as PNG data, whatever the file name's extension.
        File.WriteAllBytes(Application.persistentDataPath + "/" + filename, texture.EncodeToPNG());
    }


    #region System
    void Awake()
    {
        // Reports the level start and caches PlayerData, the backpack and the transforms before
        // any Start runs, so InventoryBackpack.Instance must already be available at this point.
        AnalyticsPack.Analytics.Instance.CurrentMenu = Menu.GameWindow;
        AnalyticsPack.Analytics.Instance.events.main.StartLevel(-1, -1);
        playerData = GetComponent<PlayerData>();
        playerController.playerData = playerData;
        inventoryBackpack = InventoryBackpack.Instance;
        pltr = playerController.transform;
        // GameObject.Find matches by name, so the scene needs an object with exactly this name.
        wttr = GameObject.Find("WaterProDaytime").transform;
        creator = FindObjectOfType<Creator>();
    }
    void Start()
    {
        bool newGame = false;
        if (PlayerPrefs.HasKey("ADSonStart"))
        {
            // Consumes the flag set by RestartWithAds so the ad is shown once.
            GoogleMobileAdsDemoScript.Instance.Show("missiontrigger1");
            PlayerPrefs.DeleteKey("ADSonStart");
        }
        // The save is loaded before the first-run check, and the default weapon is equipped on
        // every start after loading.
        saver.LoadAll();
        //Starting
        if (PlayerPrefs.GetInt("gameStart", 0) == 0)
        {
            PlayerPrefs.SetInt("gameStart", 1);
            newGame = true;
        }
        Equip(ItemsSetup.Instance.defaultWeapon.itemID);
        if (newGame)
        {
            // A new game is saved immediately, then the joystick is hidden and the intro is shown.
            saver.SaveAll();
            HideJOY();
            LoadMission();
        }

    }
    public void ShowJumpButton(bool value)
    {
        playerController.GetComponent<SwimmingController>().JumpButton.SetActive(value);
    }

    void FixedUpdate()
    {
        // Stats advance at the physics rate, so their progress follows the fixed timestep.
        playerData.UpdateStats();
    }
    public void PrepareToReplay()
    {
        // Replay is passed as a callback, so the scene reload waits until DeleteAll invokes it.
        saver.DeleteAll(Replay);
    }
    void Replay()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene("game");
    }
    public void GimmeMoney(int money)
    {
        // Adds to playerData.scores, not to playerController.money, and refreshes any market in
        // the scene.
        playerData.scores += money;
        MarketContainer container = FindObjectOfType<MarketContainer>();
        if (container)
        {
            container.UpdateItems();
        }
    }

    void Update()
    {

        // Shows the sleep button while max energy is below a quarter of its ceiling, the player is
        // out of water, and more than 15 seconds have passed since the last hit; for example, with
        // maxEnergyMax 100 the threshold is 25.
        roughSleep.SetActive(playerData.maxEnergyCurrent < playerData.maxEnergyMax * 0.25f
            && !playerController.fps.GetComponent<SwimmingController>().inWater
            && Time.time - playerData.lastHit > 15f);
    }
    /// <summary>
    /// Depth-first search that returns parent itself on a match, otherwise the first match in child
    /// order, or null when none is found.
    /// </summary>
    public static Transform FindTransform(Transform parent, string name)
    {
        if (parent.name == name)
            return parent;
        for (int i = 0; i < parent.childCount; i++)
        {
            var result = FindTransform(parent.GetChild(i), name);
            if (result)
                return result;
        }

        return null;
    }
    #endregion







}
