/*
 * Drives crafting and building scenarios through the host's command strings, then checks inventory
 * counts, panel text, skills and placed objects. The static helpers read state by display name,
 * which World.Id maps to item ids. Give, Pick and Use stand for player actions that the tests
 * chain between World.Play and their asserts. Crafting tests go from panel to recipe to craft
 * button, then wait out the cooldown. Building tests call Use to spawn the Creator preview, then
 * place or cancel it.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Jobs 10 and 11: crafting at the workbench, the campfire or from the recipe list, and building from an
// item, played through the host; and the checks they rest on.
public class CraftingTests
{

    static int Count(string name) => InventoryBackpack.Instance.GetItemCount(World.Id(name));

    /// <summary>
    /// Captions of every RecipeItem in the scene; the asserted order is the order FindObjectsOfType
    /// returns them in.
    /// </summary>
    static string[] Entries() => Object.FindObjectsOfType<RecipeItem>().Select(r => r.text.text).ToArray();

    /// <summary>
    /// Inactive ingredient rows are dropped, so the array holds exactly the rows the player sees,
    /// e.g. two for the wall.
    /// </summary>
    static string[] Rows() => RecipeDetails.Instance.ingredients.Where(r => r.gameObject.activeSelf).Select(r => r.text.text).ToArray();

    static string CraftText() => RecipeDetails.Instance.CraftButtonText.text;

    /// <summary>
    /// Goes from item id to weapon slot index and then to the Weapon, so durability is read from
    /// the controller's record of the axe.
    /// </summary>
    static Weapon Axe() => WeaponController.Instance.GetWeapon(WeaponController.Instance.GetNumber(World.Id("Axe")));

    // The player taps a recipe in the list (by its caption; "Boat" also names the boat in the water).
    static void Pick(string name)
    {
        // Matches on the recipe's result name instead of tapping an object by name; First throws
        // if no listed recipe has that result.
        Object.FindObjectsOfType<RecipeItem>().First(r => r.craftingRecipe.result.itemName == name).button.onClick.Invoke();
        Engine.Step();
    }

    /// <summary>
    /// Positions match within 0.001 units; a failure message shows the actual vector.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual) => Assert.True(Vector3.Distance(expected, actual) < 0.001f, actual.ToString());

    static void Give(string name, int count) => GameController.Instance.LootTheItem(World.Id(name), count);

    /// <summary>
    /// Taps the item's "&lt;name&gt;BackpackItem(Clone)" entry and picks Use from its menu; for a
    /// buildable this starts the placement preview the building tests read.
    /// </summary>
    static void Use(string name)
    {
        Host.Do("tap ButtonInventory");
        Host.Do("tap " + name + "BackpackItem(Clone)");
        Host.Do("tap MenuUse");
        Host.Do("wait 0.1");
    }

    [Fact]
    public void AtTheWorkbenchAWallIsCraftedFromWoodWithTheAxeAfterTheCooldown()
    {
        World.Play();
        // Seven wood against a cost of four shows as "Wood 7/4" and makes the wall craftable,
        // which the list marks with "(ready)".
        Give("Wood", 7);
        Give("Axe", 1);
        Host.Do("goto CraftStation");
        Host.Do("tap ButtonWorkbench");
        Assert.True(GameController.Instance.craftwindow.activeSelf);
        Assert.Equal(new[] { "Axe", "Wall (ready)", "Boat" }, Entries());
        Host.Do("tap Wall");
        Assert.Equal("Wall", RecipeDetails.Instance.Recname.text);
        Assert.Equal(new[] { "Wood 7/4", "Axe" }, Rows());
        Assert.Equal("Craft", CraftText());
        // The wall appears between 1.5 s and 2.5 s of waiting after the press, so the craft
        // completes only after the cooldown.
        Host.Do("tap ButtonCraftItem");
        Host.Do("wait 1.5");
        Assert.Equal(0, Count("Wall"));
        Host.Do("wait 1");
        // 7 - 4 = 3 wood remain, the axe drops to 29 durability and Building gains 3 steps; with
        // 3/4 the wall loses its "(ready)" mark.
        Assert.Equal(new[] { 1, 3 }, new[] { Count("Wall"), Count("Wood") });
        Assert.Equal(29, Axe().durability);
        Assert.Equal(3, SkillController.Instance.skills[(int)Skills.Building].steps);
        Assert.Equal(new[] { "Wood 3/4", "Axe" }, Rows());
        Assert.Equal(new[] { "Axe", "Wall", "Boat" }, Entries());
    }

    [Fact]
    public void TheCraftButtonSaysWhatIsMissingLevelToolCampfireOrRoom()
    {
        World.Play();
        GameController gc = GameController.Instance;
        Give("Wood", 4);
        Give("Raw Meat", 1);
        Host.Do("goto CraftStation");
        Host.Do("tap ButtonWorkbench");
        Pick("Boat");
        Assert.Equal("Level 2 is required", CraftText());
        // The axe on the workbench is the wall's tool.
        Pick("Wall");
        Assert.Equal("Craft", CraftText());
        Assert.True(RecipeDetails.Instance.CheckCanCraft());

        Host.Do("tap ButtonCloseCraft");
        Host.Do("goto 0 1 -10");
        // Away from the bench, with no axe held, the tool row turns red once the panel refreshes.
        Give("Wood", 1);
        Host.Do("tap ButtonCraft");
        Assert.Equal(new[] { "Axe" }, Entries());
        Host.Do("tap ButtonCraftItem");
        // A refused press starts no cooldown, and the craft button itself turns red.
        Assert.False(gc.cooldown.isCooldown);
        Assert.False(RecipeDetails.Instance.ingredients[1].isEnough);
        Assert.Equal(Color.red, RecipeDetails.Instance.CraftButton.color);

        Host.Do("tap ButtonCloseCraft");
        Host.Do("goto Campfire");
        Assert.True(gc.playerData.nearFire);
        Host.Do("tap ButtonCook");
        // Standing by the fire adds the campfire recipe, and the one raw meat makes cooked meat
        // ready.
        Assert.Equal(new[] { "Axe", "Cooked Meat (ready)" }, Entries());
        Host.Do("tap Cooked Meat");
        Assert.Equal("Craft", CraftText());
        Host.Do("tap ButtonCloseCraft");
        Host.Do("goto 0 1 -10");
        Assert.False(gc.playerData.nearFire);
        Host.Do("tap ButtonCraft");
        Host.Do("tap ButtonCraftItem");
        Assert.Equal("Campfire is required", CraftText());
        Assert.False(gc.cooldown.isCooldown);

        // 7000 stones take 7 slots of 1000, which with the wood and raw meat fills all 9; the
        // expected text keeps its four spaces exactly.
        Give("Stone", 7000);
        Assert.Equal(9, InventoryBackpack.Instance.currentSize);
        Host.Do("tap Axe");
        Assert.Equal("Inventory    is full", CraftText());
        Assert.True(RecipeDetails.Instance.AttText.enabled);
        // The backpack tab swaps the window for the backpack.
        CraftButtonSwicth tabs = Object.FindObjectOfType<CraftButtonSwicth>();
        Host.Do("tap TabBackpack");
        Assert.True(gc.inventoryPanel.activeSelf && !gc.craftwindow.activeSelf);
        Assert.Equal(new[] { "TabOff", "TabOn" }, tabs.buttons_Image.Select(i => i.sprite.name));
    }

    [Fact]
    public void TheBuildingSkillLowersABuildingsCostAndAWornOutToolBreaks()
    {
        World.Play();
        GameController gc = GameController.Instance;
        Give("Wood", 4);
        Give("Axe", 1);
        gc.Equip(World.Id("Axe"));
        Axe().durability = 1;
        SkillController.Instance.AddStep(Skills.Building, 50);
        Host.Do("goto CraftStation");
        Host.Do("tap ButtonWorkbench");
        Host.Do("tap Wall");
        Host.Do("tap ButtonCraftItem");
        Host.Do("wait 2.5");
        // With 50 Building steps the wall costs 2 wood instead of 4, so 4 - 2 = 2 remain; the axe
        // at durability 1 breaks on this craft and leaves the backpack.
        Assert.Equal(new[] { 1, 2, 0 }, new[] { Count("Wall"), Count("Wood"), Count("Axe") });
        // The controller's axe record reads 30 again after the break, and the hand is equipped in
        // its place; the journal line names the axe by id, not by display name.
        Assert.Equal(30, Axe().durability);
        Assert.Equal(World.Id("Hand"), gc.weaponController.currentWeaponType);
        Transform journal = LootJournal.Instance.transform;
        Assert.Contains(Enumerable.Range(0, journal.childCount), i => journal.GetChild(i).GetComponent<LootJournalItem>().text.text == World.Id("Axe") + " is broken");
    }

    [Fact]
    public void AWallIsPreviewedOnTheGroundAheadTurnedAndLiftedPlacedAndBackOnTheNextStart()
    {
        World.Play();
        GameController gc = GameController.Instance;
        Creator creator = gc.creator;
        Give("Wall", 2);
        Host.Do("goto 0 1 -10");
        Use("Wall");
        // Placement runs at normal time, unlike the slowed crafting cooldown.
        Assert.Equal(1, Time.timeScale);
        Assert.All(new[] { "ButtonPlace", "ButtonCancel", "SliderTurn", "SliderLift" }, n => Assert.NotNull(GameObject.Find(n)));
        // From the player at (0, 1, -10) the preview stands 3 units ahead and 0.2 above, at (0,
        // 1.2, -7).
        Near(new Vector3(0, 1.2f, -7), creator.transform.position);
        creator.horizontalSlider.GetComponent<Slider>().value = 1;
        creator.verticalSlider.GetComponent<Slider>().value = 1;
        Host.Do("wait 0.1");
        // With both sliders at 1 the preview drops 0.4 to y 0.8 and turns 45 degrees about y,
        // while x and z stay put.
        Near(new Vector3(0, 0.8f, -7), creator.transform.position);
        Assert.Equal(45, creator.transform.eulerAngles.y, 3);
        Host.Do("tap ButtonPlace");
        // Placing leaves the built object in creator.obj and uses one wall (2 - 1 = 1), and the
        // build controls go away.
        GameObject wall = creator.obj;
        Near(new Vector3(0, 0.8f, -7), wall.transform.position);
        Assert.Equal(1, Count("Wall"));
        Assert.Null(GameObject.Find("ButtonPlace"));
        // Taken down again, it gives its wall back.
        Assert.Equal(World.Id("Wall"), wall.GetComponent<TreeController>().loot.Single().item);

        // The autosave (every 60 s) writes the builds.
        Host.Do("wait 61");
        World.Restart();
        // After the restart the wall comes back as WallBuild(Clone) with the position and yaw it
        // was placed with.
        GameObject again = GameObject.Find("WallBuild(Clone)");
        Near(new Vector3(0, 0.8f, -7), again.transform.position);
        Assert.Equal(45, again.transform.eulerAngles.y, 3);
    }

    [Fact]
    public void AWallBuiltIntoAFloorSlotFillsItAndTheNextFreeBuildStandsApart()
    {
        World.Play();
        Creator creator = GameController.Instance.creator;
        // The wall's stats and prefab are edited in place, so that a wall carries the "Floor" tag
        // the slot accepts.
        OtherItem wall = (OtherItem)ItemsSetup.Instance.GetStatsByName("Wall");
        wall.prefab.GetComponent<ReferenceOnMeshFilter>().buildTag = "Floor";
        // The slot sits at (0, 1, -7), where the preview lands from (0, 1, -10) as the previous
        // test shows; it starts empty, has no meshes and accepts only "Floor".
        GameObject slotGo = Kit.At(new GameObject("FloorSlot"), 0, 1, -7);
        slotGo.AddComponent<MeshRenderer>();
        Kit.Box(slotGo, Vector3.one);
        CreatorMeshPlace slot = slotGo.AddComponent<CreatorMeshPlace>();
        slot.meshes = new Mesh[0];
        slot.possibleTag = new[] { "Floor" };
        slot.isSlot = slot.isEmpty = true;
        Give("Wall", 2);
        Host.Do("goto 0 1 -10");
        wall.buildMode = buildMode.OnlyFloorCraft;
        Use("Wall");
        Host.Do("tap ButtonPlace");
        // Placed into the slot, the wall becomes its child and the slot is marked filled.
        Assert.Same(slot.transform, creator.obj.transform.parent);
        Assert.False(slot.isEmpty);

        // Back in normal mode at (0, 1, 10), far from the slot, the second wall stands without a
        // parent and uses the last wall.
        wall.buildMode = buildMode.Normal;
        Host.Do("goto 0 1 10");
        Use("Wall");
        Host.Do("tap ButtonPlace");
        Assert.Equal(0, Count("Wall"));
        Assert.Null(creator.obj.transform.parent);
    }

    [Fact]
    public void CancelRemovesThePreviewAndABoatIsPlacedOnlyOnWater()
    {
        World.Play();
        Creator creator = GameController.Instance.creator;
        Give("Wall", 1);
        Give("Boat", 1);
        Host.Do("goto 0 1 -10");
        Use("Wall");
        GameObject wall = creator.obj;
        Host.Do("tap ButtonCancel");
        // Compared with == so that Unity's destroyed-object equality applies; the cancelled wall
        // is not used up.
        Assert.True(wall == null);
        Assert.Equal(1, Count("Wall"));
        Assert.Null(GameObject.Find("ButtonCancel"));

        // At (0, 1, -10) there is no water, so placing does nothing, canbuild stays false and the
        // preview shows the Of material.
        Use("Boat");
        Host.Do("tap ButtonPlace");
        Assert.Equal(1, Count("Boat"));
        Assert.False(creator.canbuild);
        Assert.Equal(creator.Of, creator.GetComponent<MeshRenderer>().material);
        Host.Do("goto 44 1 -24");
        Host.Do("wait 0.1");
        Assert.Equal(creator.On, creator.GetComponent<MeshRenderer>().material);
        // Taken over the shore and off the water again, it may not be placed on land.
        Host.Do("goto 44 1 -26");
        Host.Do("wait 0.1");
        Host.Do("goto 44 1 -30");
        Host.Do("wait 0.1");
        Assert.False(creator.canbuild);
        Host.Do("goto 44 1 -24");
        Host.Do("wait 0.1");
        // The boat is placed 3 units ahead at water level, (44, 0, -21), and the last boat is
        // used.
        Host.Do("tap ButtonPlace");
        Assert.Equal(0, Count("Boat"));
        Near(new Vector3(44, 0, -21), creator.obj.transform.position);
    }
}
