/*
 * Plays eating, clothes and weapons through the host on top of the same fresh-game setup, then
 * checks the numbers those actions change. Clothes come from a pile in the scene or are looted
 * directly, and they are worn or used from the open backpack by tapping item buttons. Worn pieces
 * feed health max, bag size and resistances, and hits wear them down. SaveAll followed by
 * World.Restart checks which of that state survives a new start.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 8 (Eat), 12 (clothes) and 13 (weapons), played through the host; and the rules they rest on.
public class WearTests
{
    static GameController gc => GameController.Instance;
    static PlayerData pd => GameController.Instance.playerData;
    /// <summary>
    /// Items are counted by display name, which World.Id turns into an item id.
    /// </summary>
    static int Count(string name) => InventoryBackpack.Instance.GetItemCount(World.Id(name));
    /// <summary>
    /// Returns null for an empty slot instead of throwing.
    /// </summary>
    static Cloth Worn(Slot slot) => gc.clothController.weared.TryGetValue(slot, out Cloth c) ? c : null;

    static void Use(string name)
    {
        // Instantiated prefabs carry Unity's "(Clone)" suffix, and the backpack must already be
        // open for this button to exist.
        Host.Do("tap " + name + "BackpackItem(Clone)");
        Host.Do("tap MenuUse");
    }

    // The player picks up the clothes pile and opens the backpack.
    static void TakeClothes()
    {
        Host.Do("goto ClothesPile");
        Host.Do("tap ButtonLoot");
        // The two-second wait gives the loot time to finish, and going back to the origin leaves
        // the pile's zone before the backpack opens.
        Host.Do("wait 2");
        Host.Do("goto 0 1 0");
        Host.Do("tap ButtonInventory");
    }

    [Fact]
    public void EatingChangesTheStatsByTheFoodTimesTheCookingFactorConsumesOneAndPlaysTheSound()
    {
        World.Play();
        // Two are looted so that one remains after eating.
        gc.LootTheItem(World.Id("Cooked Meat"), 2);
        SkillController.Instance.skills[(int)Skills.Cooking].level = 5;
        // This chained assignment sets both health and energy to 50, so the eaten food lifts them
        // by 10 × 2 to 70.
        pd.healthCurrent = pd.energyCurrent = 50;
        pd.fulnessCurrent = 20;
        pd.warm2Current = 0;
        Host.Do("tap ButtonInventory");
        Host.Do("tap Cooked MeatBackpackItem(Clone)");
        Host.Do("tap MenuEat");
        // Cooked meat: health 10, energy 10, fulness 30, warmth 5, all doubled at cooking level 5.
        Assert.Equal(70f, pd.healthCurrent, 0.01f);
        Assert.Equal(70f, pd.energyCurrent, 0.5f);
        Assert.Equal(80f, pd.fulnessCurrent, 0.01f);
        Assert.Equal(10f, pd.warm2Current, 0.01f);
        Assert.Equal(1, Count("Cooked Meat"));
        Assert.True(gc.soundEat.isPlaying);
    }

    [Fact]
    public void WornClothesShowInTheirSlotRaiseMaxStatsAndBagSlotsAndComeOffIntoTheBackpack()
    {
        World.Play();
        TakeClothes();
        Use("Hat");
        // One hat is left in the backpack, so the pile held two.
        Assert.Equal(1, Count("Hat"));
        Assert.Equal(World.Id("Hat"), Worn(Slot.head).Stats.itemID);
        Assert.Equal("Hat", gc.Head.sprite.name);
        Assert.True(gc.Head.DurabilityBar.gameObject.activeSelf);
        Assert.Equal(1f, gc.Head.DurabilityBar.fillAmount);
        // The hat raises max health from 100 to 110 and lifts current health along with it.
        Assert.Equal((110f, 110f), (pd.healthMax, pd.healthCurrent));
        Use("Backpack");
        // The worn bag enlarges the backpack to 12 slots.
        Assert.Equal(12, InventoryBackpack.Instance.maxSize);
        Assert.Equal("110/110", pd.inventoryStats.Health.text);

        // A second hat takes the first one's place: that one comes back, the boost is not doubled.
        Use("Hat");
        Assert.Equal(1, Count("Hat"));
        // After the swap, max health is still 110 and not 120.
        Assert.Equal(110f, pd.healthMax);

        // The bag stays on; the hat comes off into the backpack.
        Host.Do("tap ArmoryBag");
        Assert.NotNull(Worn(Slot.bag));
        Assert.Equal(0, Count("Backpack"));
        Host.Do("tap ArmoryHead");
        Assert.Null(Worn(Slot.head));
        // Taking the worn hat off returns it, making two again.
        Assert.Equal(2, Count("Hat"));
        Assert.Equal((100f, 100f), (pd.healthMax, pd.healthCurrent));
        Assert.Equal("Empty", gc.Head.sprite.name);
        Assert.False(gc.Head.DurabilityBar.gameObject.activeSelf);
    }

    [Fact]
    public void HitsWearTheWornPiecesTheirResistancesLowerDamageAndCoolingAndAWornOutPieceComesOff()
    {
        World.Play();
        // Bare, warmth cools by 0.06 a second.
        pd.warm2Current = 50;
        Host.Do("wait 10");
        Assert.Equal(49.4f, pd.warm2Current, 0.02f);

        TakeClothes();
        Use("Hat");
        Use("Jacket");
        Host.Do("tap ButtonCloseInventory");
        // Cold resistance 0.6 leaves 0.06 × 0.4 = 0.024 a second, so 10 seconds take 50 to 49.76.
        Assert.Equal(0.6f, gc.clothController.coldResistance, 0.001f);
        // Full resistance is 1 − 0.9 × 0.7 = 0.37.
        Assert.Equal(0.37f, gc.clothController.GetFullResistance(), 0.001f);
        pd.warm2Current = 50;
        Host.Do("wait 10");
        Assert.Equal(49.76f, pd.warm2Current, 0.02f);

        // The harm zone hits for 2 twice in its first second; hat and jacket let 0.9 * 0.7 through.
        Host.Do("goto HarmZone");
        Host.Do("wait 1");
        Host.Do("goto 0 1 0");
        // Two hits of 2, each cut to 0.63, leave 110 − 2.52 = 107.48.
        Assert.Equal(110f - 2 * 2 * 0.63f, pd.healthCurrent, 0.01f);
        // Each hit takes 1 from every worn piece: the hat goes from 20 to 18, and the bar reads 18
        // / 20 = 0.9.
        Assert.Equal(18f, Worn(Slot.head).Durability);
        Assert.Equal(0.9f, gc.Head.DurabilityBar.fillAmount, 0.001f);

        // With durability at 1, the next hit wears the hat out.
        Worn(Slot.head).Durability = 1;
        Host.Do("goto HarmZone");
        Host.Do("wait 0.3");
        Host.Do("goto 0 1 0");
        Assert.Null(Worn(Slot.head));
        Assert.Equal("Hat is broken", World.Journal().Last());
        Assert.Equal("Empty", gc.Head.sprite.name);
        Assert.Equal(100f, pd.healthMax);
        // The count stays at 1, so the broken hat is not returned; only the spare remains.
        Assert.Equal(1, Count("Hat"));
        // The record for the hat's id reads full durability 20 again after the break.
        Assert.Equal(20f, gc.clothController.clothes[World.Id("Hat")].Durability);
        // The jacket has now taken three hits in all: from 20 down to 17.
        Assert.Equal(17f, Worn(Slot.body).Durability);
    }

    [Fact]
    public void WornClothesAndTheirWearComeBackOnTheNextStart()
    {
        World.Play();
        TakeClothes();
        Use("Hat");
        Use("Backpack");
        Worn(Slot.head).Durability = 15;
        gc.saver.SaveAll();

        World.Restart();
        Assert.Equal(World.Id("Hat"), Worn(Slot.head).Stats.itemID);
        Assert.Equal("Hat", gc.Head.sprite.name);
        // The saved durability of 15 comes back as a 15 / 20 = 0.75 fill.
        Assert.Equal(0.75f, gc.Head.DurabilityBar.fillAmount);
        Assert.Equal(110f, pd.healthMax);
        Assert.Equal(12, InventoryBackpack.Instance.maxSize);
        // The count label shows current size over the bag-raised maximum of 12.
        Assert.Equal(InventoryBackpack.Instance.currentSize + "/12", InventoryBackpack.Instance.countText.text);
        Assert.Equal(1, Count("Hat"));
        Assert.Equal(0, Count("Backpack"));
    }

    [Fact]
    public void AWeaponIsEquippedAndShownItsWearIsSavedCrystalsEnchantItAndTheDefaultComesBackWhenItGoes()
    {
        World.Play();
        gc.LootTheItem(World.Id("Axe"), 1);
        gc.LootTheItem(World.Id("Crystal"), 1);
        WeaponController wc = gc.weaponController;
        Host.Do("tap ButtonInventory");
        Use("Axe");
        Assert.Equal(World.Id("Axe"), wc.currentWeaponType);
        Assert.Equal("Axe", wc.weaponScreen.ToolImage.sprite.name);
        Assert.Equal("100%", wc.weaponScreen.PercentText.text);
        Use("Crystal");
        Assert.True(wc.currentWeapon.isEnchanted);
        Assert.Equal(0, Count("Crystal"));
        // The restart shows this as 50%, so the axe's full durability is 30.
        wc.currentWeapon.durability = 15;
        gc.saver.SaveAll();

        World.Restart();
        wc = gc.weaponController;
        // After the restart the hand is in use; only using the axe again brings back its saved
        // wear and enchantment.
        Assert.Equal(World.Id("Hand"), wc.currentWeaponType);
        Host.Do("tap ButtonInventory");
        Use("Axe");
        Assert.Equal("50%", wc.weaponScreen.PercentText.text);
        Assert.Equal(0.5f, wc.weaponScreen.FillArea.fillAmount);
        Assert.True(wc.currentWeapon.isEnchanted);
        // Removing the equipped weapon falls back to the hand, both in the controller and in the
        // weapon screen.
        gc.ConsumeItem(World.Id("Axe"));
        Assert.Equal(World.Id("Hand"), wc.currentWeaponType);
        Assert.Equal("Hand", wc.weaponScreen.ToolImage.sprite.name);
    }
}
