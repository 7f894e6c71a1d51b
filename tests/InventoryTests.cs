/*
 * Plays looting, the chest box, the item menu and the fast-access panel through host commands,
 * then checks counts, slots, menus and rewards. Counts reads any InventoryPanel by display names,
 * and MenuButtons lists the item menu's active buttons by object name. Loot walks to a target,
 * presses loot and waits out the cooldown. Several tests share the scene's LootPile, whose Berry
 * 3, Wood 4, Stone 2 and Axe 1 are the base numbers below.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 6-9: loot, box, item menu and fast access, played through the host; and the rules they rest on.
public class InventoryTests
{

    /// <summary>
    /// One count per name, in argument order, so an assert reads as a row of numbers.
    /// </summary>
    static int[] Counts(InventoryPanel panel, params string[] names) => names.Select(n => panel.GetItemCount(World.Id(n))).ToArray();

    static string[] MenuButtons()
    {
        Transform c = DropDownMenu.Instance.content.transform;
        // Inactive buttons are dropped, so the array is the menu as shown, in child order.
        return Enumerable.Range(0, c.childCount).Select(c.GetChild).Where(b => b.gameObject.activeSelf).Select(b => b.name).ToArray();
    }

    static void Loot(string target)
    {
        Host.Do("goto " + target);
        Host.Do("tap ButtonLoot");
        // 2.5 s covers the loot cooldown, which the first test shows ending between 1.4 s and 2.4
        // s.
        Host.Do("wait 2.5");
    }

    [Fact]
    public void LootPileGivesItemsMoneyXpLevelsAndASkillStepAfterTheCooldownThenGoes()
    {
        World.Play();
        GameController gc = GameController.Instance;
        Host.Do("goto LootPile");
        Assert.True(gc.btnLoot.activeInHierarchy);
        Host.Do("tap ButtonLoot");
        Host.Do("wait 1.4");
        // Still mid-cooldown at 1.4 s, with time slowed to 0.01 and nothing added yet.
        Assert.True(gc.cooldown.isCooldown);
        Assert.Equal(0.01f, Time.timeScale);
        Assert.Equal(0, InventoryBackpack.Instance.currentSize);
        Host.Do("wait 1");
        Assert.Equal(new[] { 3, 4, 2, 1 }, Counts(InventoryBackpack.Instance, "Berry", "Wood", "Stone", "Axe"));
        Assert.Equal(new[] { "Berry +3", "Wood +4", "Stone +2", "Axe +1" }, World.Journal());
        // The pile gives 15 money and 40 XP, which reaches level 3 with 2 skill points and one
        // Squirrel step; the loot button and the pile are gone afterwards.
        Assert.Equal(15, gc.playerData.scores);
        Assert.Equal(40, gc.playerData.playerXP);
        Assert.Equal(3, gc.playerData.playerLVL);
        Assert.Equal(2, SkillController.Instance.availibleSkills);
        Assert.Equal(1, SkillController.Instance.skills[(int)Skills.Squirrel].steps);
        Assert.False(gc.btnLoot.activeSelf);
        Assert.Null(GameObject.Find("LootPile"));
    }

    [Fact]
    public void AFullBackpackSaysSoAndThePileKeepsWhatDidNotFitUntilThereIsRoom()
    {
        World.Play();
        GameController gc = GameController.Instance;
        InventoryBackpack bag = InventoryBackpack.Instance;
        gc.LootTheItem(World.Id("Axe"), 1);
        // One slot already holds the axe, so with room for 2 only one new stack fits.
        bag.maxSize = 2;
        Loot("LootPile");
        // Berries take the last slot, the axe stacks on its own, wood and stones wait: the list
        // closes up behind each entry taken and the skipped ones stay in place.
        Assert.Equal(new[] { 3, 0, 0, 2 }, Counts(bag, "Berry", "Wood", "Stone", "Axe"));
        Assert.Equal(2, bag.currentSize);
        LootItem pile = GameObject.Find("LootPile").GetComponent<LootItem>();
        Assert.Equal(new[] { World.Id("Wood"), World.Id("Stone") }, pile.loot.Select(l => l.item));
        // The last journal line reports the full backpack, and the loot button stays up for what
        // is left.
        Assert.Equal("Inventory is full", World.Journal().Last());
        Assert.True(gc.btnLoot.activeSelf);

        bag.maxSize = 9;
        Loot("LootPile");
        Assert.Equal(new[] { 3, 4, 2, 2 }, Counts(bag, "Berry", "Wood", "Stone", "Axe"));
        // The second loot takes the rest and removes the pile, yet money is still 15, so it is not
        // paid twice.
        Assert.Equal(15, gc.playerData.scores);
        Assert.Null(GameObject.Find("LootPile"));
    }

    [Fact]
    public void StacksHoldCountInStackAndFreeSpaceIsFreeSlotsPlusRoomInOwnStacks()
    {
        World.Play();
        GameController gc = GameController.Instance;
        InventoryBackpack bag = InventoryBackpack.Instance;
        string meat = World.Id("Raw Meat"), axe = World.Id("Axe");
        gc.LootTheItem(meat, 2500);
        InventoryItemParent entry = bag.itemsDictionary[meat];
        // 2500 raw meat splits into stacks of at most 1000: 1000, 1000 and 500, three of nine
        // slots.
        Assert.Equal(new[] { 1000, 1000, 500 }, entry.parts.Select(p => p.count));
        Assert.Equal("500", entry.parts[2].countText.text);
        Assert.Equal("3/9", bag.countText.text);
        // Free space is empty slots times 1000 plus room in the item's own stacks: 6 × 1000 + 500
        // = 6500 for meat, and 6 × 1000 = 6000 for the axe.
        Assert.Equal(6 * 1000 + 500, bag.FreeSpaceForItem(meat));
        Assert.Equal(6000, bag.FreeSpaceForItem(axe));
        // 6001 exceeds the 6000 free, so the loot is refused whole: canloot goes false and no axe
        // is added.
        gc.LootTheItem(axe, 6001);
        Assert.False(gc.canloot);
        Assert.False(bag.HaveItem(axe));

        // Consuming takes 1600 across stacks and leaves one stack of 2500 - 1600 = 900; taking the
        // last 900 frees the slot.
        gc.ConsumeItem(meat, 1600);
        Assert.Equal(new[] { 900 }, entry.parts.Select(p => p.count));
        gc.ConsumeItem(meat, 900);
        Assert.False(bag.HaveItem(meat));
        Assert.Equal("0/9", bag.countText.text);
    }

    [Fact]
    public void AChestOpensTheBoxTakenStacksGoToTheBackpackTheRestGoesBackAndAnEmptyChestGoes()
    {
        World.Play();
        GameController gc = GameController.Instance;
        BoxPack box = BoxPack.Instance;
        // Moved beside the pile, the chest keeps the loot button when the player leaves the pile.
        GameObject.Find("Chest").transform.position = new Vector3(20, 0.5f, 1.8f);
        Host.Do("goto 20 1 0.9");
        Host.Do("wait 0.05");
        Host.Do("goto 20 1 2.2");
        Host.Do("wait 0.05");
        Assert.True(gc.btnLoot.activeSelf);
        Loot("Chest");
        // The box opens with time stopped at 0, showing the chest in six slots and the backpack's
        // view in nine.
        Assert.True(gc.boxPanel.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(new[] { 2, 12, 1 }, Counts(box, "Rope", "Raw Meat", "Crystal"));
        Assert.Equal("3/6", box.countText.text);
        Assert.Equal("0/9", InventoryBackpackBox.Instance.countText.text);
        // Tapping a box stack moves all of it; the backpack and its box-side view both show the 2
        // rope.
        Host.Do("tap RopeBoxItem(Clone)");
        Assert.Equal(2, InventoryBackpack.Instance.GetItemCount(World.Id("Rope")));
        Assert.Equal(2, InventoryBackpackBox.Instance.GetItemCount(World.Id("Rope")));
        Assert.False(box.HaveItem(World.Id("Rope")));
        Host.Do("tap ButtonCloseBox");
        Assert.False(gc.boxPanel.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Chest chest = GameObject.Find("Chest").GetComponent<Chest>();
        // On closing, the chest keeps only the stacks not taken, with minCount holding each
        // amount.
        Assert.Equal(new[] { World.Id("Raw Meat"), World.Id("Crystal") }, chest.loot.Select(l => l.item));
        Assert.Equal(new[] { 12, 1 }, chest.loot.Select(l => l.minCount));

        Host.Do("goto 0 1 0");
        Loot("Chest");
        // Reopened, the chest shows the same remaining loot; taking the rest and closing removes
        // the chest.
        Assert.Equal(new[] { 0, 12, 1 }, Counts(box, "Rope", "Raw Meat", "Crystal"));
        Host.Do("tap Raw MeatBoxItem(Clone)");
        Host.Do("tap CrystalBoxItem(Clone)");
        Host.Do("tap ButtonCloseBox");
        Assert.Equal(new[] { 2, 12, 1 }, Counts(InventoryBackpack.Instance, "Rope", "Raw Meat", "Crystal"));
        Assert.Null(GameObject.Find("Chest"));
    }

    [Fact]
    public void TheItemMenuShowsTheFittingButtonsEatsUsesDropsAndSetsFastAccess()
    {
        World.Play();
        GameController gc = GameController.Instance;
        InventoryBackpack bag = InventoryBackpack.Instance;
        Loot("LootPile");
        Host.Do("tap ButtonInventory");
        Host.Do("tap BerryBackpackItem(Clone)");
        Assert.Equal(new[] { "MenuEat", "MenuUse", "MenuFastAccess", "MenuDrop", "MenuClose" }, MenuButtons());
        gc.playerData.fulnessCurrent = 50;
        SkillController.Instance.skills[(int)Skills.Cooking].level = 5;
        Host.Do("tap MenuEat");
        // Eating one berry at fullness 50 with Cooking level 5 gives 70, the count drops from 3 to
        // 2, and the menu stays open.
        Assert.Equal(70, gc.playerData.fulnessCurrent);
        Assert.Equal(2, bag.GetItemCount(World.Id("Berry")));
        Assert.True(DropDownMenu.Instance.content.activeSelf);
        Host.Do("tap MenuFastAccess");
        // Adding to fast access closes the menu, and the berry's menu then offers MenuAtTheBag in
        // place of MenuFastAccess.
        Assert.True(InventoryHotPanel.Instance.HaveItem(World.Id("Berry")));
        Assert.False(DropDownMenu.Instance.content.activeSelf);
        Host.Do("tap BerryBackpackItem(Clone)");
        Assert.Equal(new[] { "MenuEat", "MenuUse", "MenuAtTheBag", "MenuDrop", "MenuClose" }, MenuButtons());
        Host.Do("tap MenuAtTheBag");
        Assert.False(InventoryHotPanel.Instance.HaveItem(World.Id("Berry")));
        Host.Do("tap WoodBackpackItem(Clone)");
        // Wood is not edible, so its menu has no Eat button.
        Assert.Equal(new[] { "MenuUse", "MenuDrop", "MenuClose" }, MenuButtons());
        Host.Do("tap MenuClose");

        Host.Do("tap AxeBackpackItem(Clone)");
        Host.Do("tap MenuUse");
        Assert.Equal(World.Id("Axe"), gc.weaponController.currentWeaponType);
        Host.Do("tap AxeBackpackItem(Clone)");
        Host.Do("tap MenuDrop");
        // Dropping the equipped axe switches back to the hand and leaves a DroppedBox at the
        // player holding (axe, 1).
        Assert.Equal(World.Id("Hand"), gc.weaponController.currentWeaponType);
        Assert.False(bag.HaveItem(World.Id("Axe")));
        Chest dropped = GameObject.Find("DroppedBox(Clone)").GetComponent<Chest>();
        Assert.Equal(gc.playerController.transform.position, dropped.transform.position);
        Assert.Equal((World.Id("Axe"), 1), (dropped.loot[0].item, dropped.loot[0].minCount));
    }

    [Fact]
    public void FastAccessItemsAreUsedByATapFollowTheBackpackAndAreSavedAndRestored()
    {
        World.Play();
        GameController gc = GameController.Instance;
        string berry = World.Id("Berry");
        Loot("LootPile");
        Host.Do("tap ButtonInventory");
        Host.Do("tap BerryBackpackItem(Clone)");
        Host.Do("tap MenuFastAccess");
        Host.Do("tap ButtonCloseInventory");
        gc.playerData.fulnessCurrent = 50;
        Host.Do("tap BerryHotItem(Clone)");
        // A tap on the hot entry eats one berry, and the hot panel's count follows the backpack's
        // from 3 to 2.
        Assert.True(gc.playerData.fulnessCurrent > 55);
        Assert.Equal(new[] { 2, 2 }, new[] { InventoryHotPanel.Instance.GetItemCount(berry), InventoryBackpack.Instance.GetItemCount(berry) });
        gc.LootTheItem(berry, 1000);
        // 1000 more berries make 1002, more than one 1000 stack, and the hot panel still shows the
        // total.
        Assert.Equal(1002, InventoryHotPanel.Instance.GetItemCount(berry));
        gc.saver.SaveAll();

        World.Restart();
        Assert.Equal(1002, InventoryHotPanel.Instance.GetItemCount(berry));
        // Taken off from the first of its two stacks, the whole item leaves the panel.
        Host.Do("tap ButtonInventory");
        Host.Do("tap BerryBackpackItem(Clone)");
        Host.Do("tap MenuAtTheBag");
        Assert.False(InventoryHotPanel.Instance.HaveItem(berry));
    }
}
