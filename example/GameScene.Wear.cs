using UnityEngine;
using UnityEngine.UI;

// Clothes and weapons: the six armory slots of the inventory window, the weapon screen of the HUD and
// a pile of clothes to find (the weapons' wear state and the eat sound are set by Core).
public partial class GameScene
{
    partial void Wear()
    {
        Transform armory = Kit.Obj("Armory", gc.inventoryPanel.transform).transform;
        gc.Head = Armory("ArmoryHead", armory, Slot.head);
        gc.Body = Armory("ArmoryBody", armory, Slot.body);
        gc.Lags = Armory("ArmoryLags", armory, Slot.lags);
        gc.Hands = Armory("ArmoryHands", armory, Slot.hand);
        gc.Steps = Armory("ArmorySteps", armory, Slot.steps);
        gc.Bag = Armory("ArmoryBag", armory, Slot.bag);

        ScreenItem screen = Kit.Add<ScreenItem>("WeaponScreen", gc.playingPanel.transform);
        screen.ToolImage = Kit.Img("WeaponIcon", screen.transform);
        screen.FillArea = Kit.Img("WeaponDurability", screen.transform);
        screen.PercentText = Kit.Label("WeaponPercent", screen.transform);
        gc.weaponController.weaponScreen = screen;

        // A heap of clothes in the world (x -20), two hats to swap one for the other.
        LootSpot<LootItem>("ClothesPile", -20, (hat, 2), (jacket, 1), (backpack, 1));
    }

    // A tappable slot: its image shows the worn piece (or the empty sprite), a child bar its durability.
    static ArmoryItemSprite Armory(string name, Transform parent, Slot slot)
    {
        Image image = Kit.Img(name, parent);
        ArmoryItemSprite a = image.gameObject.AddComponent<ArmoryItemSprite>();
        a.emptySprite = new Sprite { name = "Empty" };
        image.sprite = a.emptySprite;
        a.DurabilityBar = Kit.Img(name + "Durability", image.transform, false);
        a.slot = slot;
        image.gameObject.AddComponent<Button>().onClick.AddPersistentListener(a.Onclick);
        return a;
    }
}
