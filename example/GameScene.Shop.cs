using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// The market (job 14): a page of the inventory window with MarketContainer, the offers ShopManager makes
// from items.parser.shopData (entries "ShopEntry(Clone)"), a placed gearman offer whose MarketLootGenerator
// rolls a new one after each purchase, and the ad plug-in's no-money window.
public partial class GameScene
{
    partial void Shop()
    {
        Transform inventory = gc.inventoryPanel.transform;
        GameObject market = Kit.Obj("MarketWindow", inventory, false);
        market.AddComponent<MarketContainer>();
        Kit.Btn("ButtonMarket", inventory, () => market.SetActive(true), "Market");
        Kit.Btn("ButtonCloseMarket", market.transform, () => market.SetActive(false), "Close");
        ShopManager shop = market.AddComponent<ShopManager>();
        shop.parent = Kit.Obj("MarketContent", market.transform).transform;
        shop.prefab = Offer(Engine.Prefab("ShopEntry"));
        BuyResource gearman = Offer(Kit.Obj("GearmanOffer", shop.parent));
        gearman.cost = 30;
        gearman.loots = new List<Loot> { new Loot { itemObj = wood, name = wood.itemName, minCount = 3, maxCount = 3 } };
        gearman.gameObject.AddComponent<MarketLootGenerator>();

        // Found by MonoSingleton while active; the panel it opens is hidden until then.
        NoMoneyWindow noMoney = Kit.Add<NoMoneyWindow>("NoMoneyWindow", canvas);
        noMoney.window = Kit.Obj("NoMoneyPanel", noMoney.transform, false);
        Kit.Label("NoMoneyText", noMoney.window.transform, "Not enough money");
        Kit.Btn("ButtonCloseNoMoney", noMoney.window.transform, () => noMoney.window.SetActive(false), "Close");
    }

    // One market offer: icon, name, count and cost; a tap buys it.
    static BuyResource Offer(GameObject go)
    {
        go.AddComponent<Image>();
        BuyResource offer = go.AddComponent<BuyResource>();
        offer.imgRes = Kit.Img(go.name + "Icon", go.transform);
        offer.txtRes = Kit.Label(go.name + "Name", go.transform);
        offer.txtCount = Kit.Label(go.name + "Count", go.transform);
        offer.txtCost = Kit.Label(go.name + "Cost", go.transform);
        go.GetComponent<Button>().onClick.AddPersistentListener(offer.BuyR);
        return offer;
    }
}
