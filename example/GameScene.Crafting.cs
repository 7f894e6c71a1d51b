using UnityEngine;
using UnityEngine.UI;

// Crafting and building (jobs 10, 11): the craft window's recipe list and recipe panel, the workbench
// "CraftStation" (x -20, z 0: building recipes, an axe on it) and the "Campfire" (x -20, z 10: cooking),
// the Creator with its place/cancel buttons and sliders, the wall and boat prefabs, and the "Lake" (layer
// Water, x 40..64, z -22..26, surface at y 1) where boats are placed.
public partial class GameScene
{
    partial void Crafting()
    {
        Transform win = gc.craftwindow.transform, playing = gc.playingPanel.transform;
        // This scene's recipe tuning: a wall needs an axe, a boat level 2.
        wallRecipe.needItems = new GeneralItem[] { axe };
        boatRecipe.LvlNeed = 2;

        // The recipe list; an entry's caption sits on its button.
        RecipesWindow list = Kit.Add<RecipesWindow>("RecipesWindow", win);
        list.content = Kit.Obj("RecipeContent", list.transform).transform;
        GameObject entry = Engine.Prefab("RecipeItem");
        entry.AddComponent<Text>();
        entry.AddComponent<Button>();
        list.recipeItemPrefab = entry.AddComponent<RecipeItem>();

        // The recipe panel: rows for up to three ingredients and a tool, the Craft button.
        RecipeDetails details = Kit.Add<RecipeDetails>("RecipeDetails", win);
        details.icon = Kit.Img("RecipeIcon", details.transform);
        details.Recname = Kit.Label("RecipeName", details.transform);
        details.ingredientContainer = Kit.Obj("Ingredients", details.transform).transform;
        for (int i = 1; i <= 4; i++)
        {
            IngredientItem row = Kit.Img("Ingredient" + i, details.ingredientContainer).gameObject.AddComponent<IngredientItem>();
            Kit.Img("Image", row.transform);
            row.lineImage = Kit.Img("Ingredient" + i + "ToolMark", row.transform);
            Kit.Label("Ingredient" + i + "Text", row.transform);
        }
        Button craft = Kit.Btn("ButtonCraftItem", details.transform, details.Craft, "Craft");
        details.CraftButton = craft.GetComponent<Image>();
        details.CraftButtonText = craft.transform.Find("ButtonCraftItemText").GetComponent<Text>();
        details.AttText = Kit.Label("CraftAttention", details.transform, "No room in the backpack");
        details.AttText.enabled = false;
        details.soundCraft = Sound("sndCraft");

        // Tabs: recipes, or the backpack.
        CraftButtonSwicth tabs = Kit.Add<CraftButtonSwicth>("CraftTabs", win);
        tabs.ActiveImage = new Sprite { name = "TabOn" };
        tabs.InActiveImage = new Sprite { name = "TabOff" };
        tabs.buttons_Image = new[]
        {
            Kit.Btn("TabRecipes", tabs.transform, () => tabs.OnClick(0), "Recipes").GetComponent<Image>(),
            Kit.Btn("TabBackpack", tabs.transform, () => { tabs.OnClick(1); gc.craftwindow.SetActive(false); gc.inventoryPanel.SetActive(true); }, "Backpack").GetComponent<Image>(),
        };

        // In the world: the workbench (an axe lies on it) and the campfire.
        Station("CraftStation", 0, RecipeList.Buildings, "ButtonWorkbench").gameObject.AddComponent<CraftingObject>().currentType = axe.itemID;
        Station("Campfire", 10, RecipeList.Cook, "ButtonCook").gameObject.AddComponent<CampfireZone>();

        // Building: the preview follows a point 3 ahead of the player, snapped to whole units.
        Creator creator = Kit.At(Kit.Obj("Creator", world), 0, -500, 0).AddComponent<Creator>();
        creator.gameObject.AddComponent<MeshFilter>();
        creator.gameObject.AddComponent<MeshRenderer>();
        // A kinematic body, so its trigger box meets the static ground and water.
        creator.gameObject.AddComponent<Rigidbody>().isKinematic = true;
        creator.soundBuild = Sound("sndBuild");
        creator.btnCreator = Kit.Btn("ButtonPlace", playing, creator.CreateObj, "Place").gameObject;
        creator.btnCreatorCancel = Kit.Btn("ButtonCancel", playing, creator.CancelCreate, "Cancel").gameObject;
        creator.horizontalSlider = Kit.Add<Slider>("SliderTurn", playing).gameObject;
        creator.verticalSlider = Kit.Add<Slider>("SliderLift", playing).gameObject;
        creator.fbGridSize = 0.5f;
        creator.target = Kit.Obj("BuildPoint", player.transform).transform;
        creator.target.localPosition = new Vector3(0, 1, 3);
        creator.On = new Material { name = "BuildOn" };
        creator.Of = new Material { name = "BuildOff" };
        creator.boat = boat;
        wall.prefab = Buildable("WallBuild", 1);
        boat.prefab = Buildable("BoatBuild", 2.5f);

        // The pond's water volume stands 1 above the ground, so a boat preview (2.5 big) over it touches
        // the water and not the ground; over land it touches the ground and may not be placed.
        GameObject lake = Kit.At(Kit.Obj("Lake", world), 52, 0, 2);
        lake.layer = LayerMask.NameToLayer("Water");
        Kit.Box(lake, new Vector3(24, 2, 48));
    }

    // A craft zone: while the player stands in it, its tap button opens its recipes.
    CraftArea Station(string name, float z, RecipeList recipes, string button)
    {
        GameObject go = Kit.At(Kit.Obj(name, world), -20, 1, z);
        Kit.Box(go, new Vector3(4, 2, 4));
        CraftArea area = go.AddComponent<CraftArea>();
        area.recList = recipes;
        ButtonTrigger trigger = go.AddComponent<ButtonTrigger>();
        trigger.mask = 1 << player.layer;
        trigger.button = Kit.Tap(button, gc.playingPanel.transform, null, false);
        trigger.tapEvent.AddPersistentListener(area.Activate);
        return area;
    }

    // A build's prefab: its mesh for the preview, its size, and loot giving the item back.
    static GameObject Buildable(string name, float size)
    {
        GameObject go = Engine.Prefab(name);
        go.transform.localScale = Vector3.one * size;
        ReferenceOnMeshFilter reference = go.AddComponent<ReferenceOnMeshFilter>();
        reference.Mesh = go.AddComponent<MeshFilter>();
        reference.Mesh.sharedMesh = new Mesh { name = name };
        reference.offsetScale = go.transform.localScale;
        Kit.Box(go, Vector3.one);
        go.AddComponent<TreeController>();
        return go;
    }
}
