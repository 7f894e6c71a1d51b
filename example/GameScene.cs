/*
 * Builds the game scene in code: Build makes the canvas and world roots, then runs each scene part
 * in a fixed order on one instance. The parts share the fields below, so one part's assets and
 * components are read by the parts after it. Items fills the item and recipe fields and the
 * ItemsSetup registry before any other part runs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// The "game" scene (build index 1), built in code as the scene file would hold it. Each part lives in
// its own file (GameScene.*.cs) and wires its objects into the shared references below.
public partial class GameScene
{
    // Shared references: set by the part that makes them, read by the others (Awake runs after the build).
    public GameController gc;
    public PlayerData pd;
    public PlayerController pc;
    public GameSaver saver;
    public ItemsSetup items;
    public GameObject player;
    public Transform canvas, hud, world;

    public WeaponItem hand, axe, spear;
    public FoodItem berry, rawMeat, cookedMeat;
    public OtherItem wood, stone, rope, crystal, wall, boat;
    public ClothesItem hat, jacket, backpack;
    public Recipe axeRecipe, spearRecipe, wallRecipe, boatRecipe, hatRecipe, cookRecipe;

    /// <summary>
    /// Uses a fresh instance each time, so its fields hold only this build's objects. The canvas
    /// and world come before any part because the parts parent their objects under them. Items
    /// comes before the rest because later parts, such as Wear, read its item fields.
    /// </summary>
    public static void Build()
    {
        var s = new GameScene();
        s.canvas = Kit.Obj("Canvas").transform;
        s.canvas.gameObject.AddComponent<Canvas>();
        s.world = Kit.Obj("World").transform;
        s.Items();
        s.Core();
        s.Hud();
        s.Inventory();
        s.Crafting();
        s.Survival();
        s.Bots();
        s.Vehicles();
        s.Zones();
        s.Console();
        s.Shop();
        s.Wear();
    }

    partial void Core();
    partial void Hud();
    partial void Inventory();
    partial void Crafting();
    partial void Survival();
    partial void Bots();
    partial void Vehicles();
    partial void Zones();
    partial void Console();
    partial void Shop();
    partial void Wear();

    // The item and recipe assets, and the registry that holds them.
    void Items()
    {
        hand = Kit.Item<WeaponItem>("Hand", itemsGrade.Map, ItemUsingType.Equip);
        axe = Kit.Item<WeaponItem>("Axe", itemsGrade.Normal, ItemUsingType.Equip);
        spear = Kit.Item<WeaponItem>("Spear", itemsGrade.Rare, ItemUsingType.Equip);
        berry = Kit.Item<FoodItem>("Berry", itemsGrade.Low, ItemUsingType.Eat);
        berry.fulnessAmount = 10; berry.waterAmount = 5; berry.healingAmount = 2;
        rawMeat = Kit.Item<FoodItem>("Raw Meat", itemsGrade.Low, ItemUsingType.Eat);
        // Raw meat heals -5, so eating it costs health; cookRecipe turns one into cooked meat
        // worth 30 fulness and 10 healing.
        rawMeat.fulnessAmount = 15; rawMeat.healingAmount = -5;
        cookedMeat = Kit.Item<FoodItem>("Cooked Meat", itemsGrade.Normal, ItemUsingType.Eat);
        cookedMeat.fulnessAmount = 30; cookedMeat.healingAmount = 10; cookedMeat.energyAmount = 10; cookedMeat.warmAmount = 5;
        wood = Kit.Item<OtherItem>("Wood", itemsGrade.Low, ItemUsingType.NONE);
        stone = Kit.Item<OtherItem>("Stone", itemsGrade.Low, ItemUsingType.NONE);
        rope = Kit.Item<OtherItem>("Rope", itemsGrade.Normal, ItemUsingType.NONE);
        crystal = Kit.Item<OtherItem>("Crystal", itemsGrade.Rare, ItemUsingType.Enchant);
        wall = Kit.Item<OtherItem>("Wall", itemsGrade.Normal, ItemUsingType.Use);
        wall.buildMode = buildMode.Normal;
        boat = Kit.Item<OtherItem>("Boat", itemsGrade.Rare, ItemUsingType.Use);
        boat.buildMode = buildMode.Normal;
        // The last argument is the share of damage let through, since
        // ClothController.GetFullResistance multiplies them: the hat alone stops 0.1, and hat and
        // jacket together let 0.9 × 0.7 = 0.63 through and stop 0.37.
        hat = Clothes("Hat", Slot.head, 0, 0.9f);
        hat.AddHealth = 10; hat.coldResistance = 0.2f;
        jacket = Clothes("Jacket", Slot.body, 0, 0.7f);
        jacket.AddWarm = 20; jacket.WarmCoaf = 0.1f; jacket.coldResistance = 0.4f;
        // Three extra bag slots and a damage factor of 1, so wearing it stops no damage.
        backpack = Clothes("Backpack", Slot.bag, 3, 1f);

        axeRecipe = Recipe(axe, RecipeList.Basic, 1, (wood, 2), (stone, 1));
        spearRecipe = Recipe(spear, RecipeList.Weapons, 2, (wood, 3), (stone, 2));
        // Set after Recipe, which gives every recipe an empty needItems array, to list the axe as
        // needed besides the wood and stone.
        spearRecipe.needItems = new GeneralItem[] { axe };
        wallRecipe = Recipe(wall, RecipeList.Buildings, 1, (wood, 4));
        boatRecipe = Recipe(boat, RecipeList.Buildings, 1, (wood, 6), (rope, 2));
        hatRecipe = Recipe(hat, RecipeList.Clothes, 1, (rope, 2));
        cookRecipe = Recipe(cookedMeat, RecipeList.Cook, 1, (rawMeat, 1));

        items = Kit.Add<ItemsSetup>("ItemsSetup", world);
        items.weapons = new List<WeaponItem> { hand, axe, spear };
        items.foods = new List<FoodItem> { berry, rawMeat, cookedMeat };
        items.others = new List<OtherItem> { wood, stone, rope, crystal, wall, boat };
        items.clothes = new List<ClothesItem> { hat, jacket, backpack };
        items.recipes = new List<Recipe> { axeRecipe, spearRecipe, wallRecipe, boatRecipe, hatRecipe, cookRecipe };
        items.defaultWeapon = hand;
        items.magicCrystal = crystal;
        items.parser.shopData = new List<ShopItemBalance>
        {
            new ShopItemBalance { name = "Berry", price = 10, value = 5 },
            new ShopItemBalance { name = "Rope", price = 40, value = 2 },
        };
        world.gameObject.AddComponent<GradeGenerator>();
    }

    /// <summary>
    /// Every clothes asset is Normal grade, equipped, with DurabilityMax 20; ClothController.Hit
    /// takes one point per hit, so a worn piece breaks on the twentieth hit.
    /// </summary>
    static ClothesItem Clothes(string itemName, Slot slot, int bagSlots, float damageResistance)
    {
        ClothesItem c = Kit.Item<ClothesItem>(itemName, itemsGrade.Normal, ItemUsingType.Equip);
        c.slot = slot;
        c.BagSlotAdd = bagSlots;
        c.damageResistance = damageResistance;
        c.DurabilityMax = 20;
        return c;
    }

    /// <summary>
    /// Copies the ingredient pairs in the order given, so axeRecipe gets wood ×2 then stone ×1.
    /// Every recipe gets craftTime 2 and no needed items, which callers overwrite afterwards where
    /// needed.
    /// </summary>
    static Recipe Recipe(GeneralItem result, RecipeList list, int level, params (GeneralItem item, int count)[] ingredients)
    {
        Recipe r = ScriptableObject.CreateInstance<Recipe>();
        r.result = result;
        r.recList = list;
        r.LvlNeed = level;
        r.craftTime = 2;
        r.ingredients = new CraftingIngredient[ingredients.Length];
        for (int i = 0; i < ingredients.Length; i++)
            r.ingredients[i] = new CraftingIngredient { type = ingredients[i].item, count = ingredients[i].count };
        r.needItems = new GeneralItem[0];
        return r;
    }
}
