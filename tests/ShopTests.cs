/*
 * Opens the inventory's market page and buys from it. The first BuyResource is the gearman's offer
 * and the rest are ShopManager's entries, each shown with name and cost. Purchases are checked
 * through backpack counts, money in playerData.scores, the ad log and the journal.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ShopTests
{

    // A new game with the inventory's market page open: the gearman's offer, then ShopManager's entries.
    static BuyResource[] OpenMarket()
    {
        World.Play();
        Host.Do("tap ButtonInventory");
        Host.Do("tap ButtonMarket");
        return Object.FindObjectsOfType<BuyResource>();
    }

    [Fact]
    public void BuyingAddsTheItemTakesTheMoneyAsksAnAdRefreshesTheMarketAndRerollsTheGearman()
    {
        BuyResource[] offers = OpenMarket();
        List<string> logs = World.Logs();
        Assert.Equal(new[] { "Wood", "Berry", "Rope" }, offers.Select(o => o.txtRes.text));
        Assert.Equal(new[] { "30", "10", "40" }, offers.Select(o => o.txtCost.text));
        GameController.Instance.GimmeMoney(45);
        // The rope's cost text is cleared, so the refresh after a purchase can be seen rewriting
        // it.
        offers[2].txtCost.text = "";

        Host.Do("tap ShopEntry(Clone)");
        Assert.Equal(5, InventoryBackpack.Instance.GetItemCount(World.Id("Berry")));
        // The entry sells 5 berries for 10: 45 - 10 = 35.
        Assert.Equal(35, GameController.Instance.playerData.scores);
        Assert.Contains("Ads: AdsController.Show(buyitem)", logs);
        Assert.Equal("40", offers[2].txtCost.text);

        List<Loot> before = offers[0].loots;
        Host.Do("tap GearmanOffer");
        Assert.Equal(3, InventoryBackpack.Instance.GetItemCount(World.Id("Wood")));
        // The gearman's 3 wood cost 30 (35 - 30 = 5); its loot list is then replaced by a new roll
        // without rare items, at the same cost.
        Assert.Equal(5, GameController.Instance.playerData.scores);
        Assert.NotSame(before, offers[0].loots);
        Assert.All(offers[0].loots, l => Assert.NotEqual(itemsGrade.Rare, l.itemObj.Grade));
        Assert.Equal(offers[0].loots[0].itemObj.itemName, offers[0].txtRes.text);
        Assert.Equal(30, offers[0].cost);
    }

    [Fact]
    public void WithoutMoneyTheNoMoneyWindowOpensAndWithAFullBackpackTheJournalSaysSo()
    {
        BuyResource[] offers = OpenMarket();
        GameController.Instance.GimmeMoney(5);
        // 5 is below the berry's cost of 10, so the no-money window opens and nothing changes.
        Host.Do("tap ShopEntry(Clone)");
        Assert.NotNull(GameObject.Find("NoMoneyPanel"));
        Assert.False(InventoryBackpack.Instance.HaveItem(World.Id("Berry")));
        Assert.Equal(5, GameController.Instance.playerData.scores);
        Host.Do("tap ButtonCloseNoMoney");

        GameController.Instance.GimmeMoney(100);
        GameController.Instance.LootTheItem(World.Id("Stone"), 9000);
        Assert.Equal(InventoryBackpack.Instance.maxSize, InventoryBackpack.Instance.currentSize);
        Host.Do("tap ShopEntry(Clone)");
        Assert.False(InventoryBackpack.Instance.HaveItem(World.Id("Berry")));
        // 9000 stones fill every slot, so the purchase is refused and 5 + 100 = 105 stays unspent;
        // this journal text differs from the loot pile's "Inventory is full".
        Assert.Equal(105, GameController.Instance.playerData.scores);
        Transform journal = LootJournal.Instance.transform;
        Assert.Contains("Your inventory is full", Enumerable.Range(0, journal.childCount).Select(i => journal.GetChild(i).GetComponent<LootJournalItem>().text.text));
    }
}
