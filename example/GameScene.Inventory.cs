using System.Collections.Generic;
using UnityEngine;

// The item menu of the backpack (its drop box prefab), and in the world a loot pile and a chest
// (x 20..30, z 0). The panels, their item prefabs and the box close button are made by Core.
public partial class GameScene
{
    partial void Inventory()
    {
        DropDownMenu menu = Kit.Img("DropDownMenu", canvas).gameObject.AddComponent<DropDownMenu>();
        menu.content = Kit.Obj("MenuContent", menu.transform, false);
        Transform content = menu.content.transform;
        menu.eatButton = Kit.Btn("MenuEat", content, menu.Eat, "Eat").gameObject;
        Kit.Btn("MenuUse", content, menu.Use, "Use");
        menu.fastAccessButton = Kit.Btn("MenuFastAccess", content, menu.FastAccess, "Fast access").gameObject;
        menu.bagButton = Kit.Btn("MenuAtTheBag", content, menu.AtTheBag, "Back to the bag").gameObject;
        menu.dropButton = Kit.Btn("MenuDrop", content, menu.Drop, "Drop").gameObject;
        Kit.Btn("MenuClose", content, menu.CloseWindow, "Close");
        // A dropped stack lies in a box at the player's feet; Drop fills its loot.
        menu.boxPrefab = Engine.Prefab("DroppedBox");
        menu.boxPrefab.AddComponent<Chest>();
        Kit.Box(menu.boxPrefab, new Vector3(2, 2, 2));

        LootItem pile = LootSpot<LootItem>("LootPile", 20, (berry, 3), (wood, 4), (stone, 2), (axe, 1));
        pile.money = 15;
        pile.xp = 40;
        pile.addSkill = true;
        pile.skill = Skills.Squirrel;
        Chest chest = LootSpot<Chest>("Chest", 26, (rope, 2), (rawMeat, 12), (crystal, 1));
        chest.maxCapacitySize = 6;
    }

    // A lootable object on the ground with a trigger the player walks into.
    T LootSpot<T>(string name, float x, params (GeneralItem item, int count)[] entries) where T : LootItem
    {
        GameObject go = Kit.At(Kit.Obj(name, world), x, 0.5f, 0);
        Kit.Box(go, new Vector3(2, 2, 2));
        T loot = go.AddComponent<T>();
        loot.loot = new List<Loot>();
        foreach (var e in entries)
            loot.loot.Add(new Loot { itemObj = e.item, name = e.item.itemName, minCount = e.count, maxCount = e.count, chance = 1 });
        return loot;
    }
}
