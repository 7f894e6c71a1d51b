/*
 * Drives a context menu for one inventory item: OpenWindow stores the chosen part, moves the menu
 * beside it and shows only the buttons that apply. Each button action then works on that stored
 * part and usually ends with CloseWindow, which clears it, so actions rely on OpenWindow having
 * run first. Dropping spawns a box holding the item, removes it from the inventory and reports to
 * analytics.
 */
using System.Collections.Generic;
using AnalyticsPack;
using UnityEngine;
using UnityEngine.UI;

public class DropDownMenu : MonoBehaviour
{
    public static DropDownMenu Instance
    {
        get
        {
            // Looked up lazily on first access and cached for later calls.
            if (_instance == null)
            {
                _instance = FindObjectOfType<DropDownMenu>();
            }
            return _instance;
        }
    }

    public void OpenWindow(InventoryItemPart part)
    {
        currentPart = part;
        content.SetActive(true);
        var rect = GetComponent<RectTransform>();
        // Grows the menu to 3000x3000 while open; CloseWindow shrinks it back to zero.
        rect.sizeDelta = new Vector2(3000, 3000);
        transform.position = currentPart.transform.position;

        //Configure buttons
        eatButton.SetActive(part.usingType == ItemUsingType.Eat);
        bool needToAdd = !InventoryHotPanel.Instance.HaveItem(part.type);
        bool isNotWeapon = part.type != ItemsSetup.Instance.defaultWeapon.itemID;
        // The ternary covers the whole OR chain, so the button shows only for these four types and
        // only when the hot panel lacks the item.
        fastAccessButton.SetActive(part.usingType == ItemUsingType.Eat ||
                                   part.usingType == ItemUsingType.Equip ||
                                   part.usingType == ItemUsingType.Enchant ||
                                   part.usingType == ItemUsingType.Use ? needToAdd : false);
        // Shown only when the item is already on the panel and is not the default weapon.
        bagButton.SetActive(needToAdd ? false : isNotWeapon);
        dropButton.SetActive(isNotWeapon);
    }

    public void Drop()
    {
        GameObject go = Instantiate(boxPrefab);
        go.transform.position = GameController.Instance.playerController.fps.transform.position;
        Loot l = new Loot();
        l.itemObj = ItemsSetup.Instance.GetStats(currentPart.type);
        l.item = currentPart.type;
        // Equal min and max put exactly the dropped count in the box.
        l.minCount = currentPart.count;
        l.maxCount = currentPart.count;
        l.chance = 0;
        Chest c = go.GetComponent<Chest>();
        c.loot = new List<Loot>();
        c.loot.Add(l);

        // Consumed before the weapon check, so the count read below is what remains after the
        // drop.
        GameController.Instance.ConsumeItem(currentPart.type, currentPart.count);

        //Check if drop current weapon
        if(WeaponController.Instance.currentWeaponType == currentPart.type)
        {
            // Falls back to the default weapon only once no units of the equipped type remain.
            if(InventoryBackpack.Instance.GetItemCount(currentPart.type) == 0)
            {
                WeaponController.Instance.ChangeWeaponTo(ItemsSetup.Instance.defaultWeapon.itemID);
            }
        }

        MonoSingleton<Analytics>.Instance.events.survival.Throw((int)currentPart.usingType + 1);
        CloseWindow();
    }

    public void FastAccess()
    {
        InventoryHotPanel.Instance.AddItem(currentPart.parent);
        MonoSingleton<Analytics>.Instance.events.survival.AddToPanel((int)currentPart.usingType + 1);
        CloseWindow();
    }

    public void AtTheBag()
    {
        InventoryHotPanel.Instance.RemoveItem(currentPart.parent, currentPart.count);
        InventoryHotPanel.Instance.UpdateUI();
        CloseWindow();
    }

    public void Use()
    {
        currentPart.UseItem();
        CloseWindow();
    }

    public void Eat()
    {
        currentPart.Eat();
        // Unlike other actions, eating keeps the menu open while the backpack still holds this
        // item type.
        CheckItem();
    }

    public void CloseWindow()
    {
        currentPart = null;
        content.SetActive(false);

        var rect = GetComponent<RectTransform>();
        rect.sizeDelta = new Vector2(0, 0);
    }

    public void CheckItem()
    {
        var have = InventoryBackpack.Instance.HaveItem(currentPart.type);
        if (!have)
        {
            CloseWindow();
        }
    }

    static DropDownMenu _instance;
    InventoryItemPart currentPart;

    [Header("References")]
    public GameObject content;
    public GameObject eatButton;
    public GameObject fastAccessButton;
    public GameObject bagButton;
    public GameObject dropButton;

    public GameObject boxPrefab;
}
