/*
 * Samples GradeGenerator.GenerateLoot 200 times per grade and checks each roll against that
 * grade's slot counts from the InlineData rows. A roll may hold fewer items of a grade than its
 * slots. The exception is that every grade but Map fills each low slot. Amounts are fixed per
 * item, 2 to 8 for low items and 1 to 2 otherwise, and each item object is the registry's own.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class LootGradeTests
{
    [Theory]
    [InlineData(itemsGrade.Map, 1, 3, 1)]
    [InlineData(itemsGrade.Low, 2, 1, 0)]
    [InlineData(itemsGrade.Normal, 2, 1, 1)]
    [InlineData(itemsGrade.Rare, 2, 2, 1)]
    public void EachGradeFillsItsSlotsFromTheRegistry(itemsGrade grade, int lowSlots, int normalSlots, int rareSlots)
    {
        World.Fresh();
        Engine.RegisterScene("game", GameScene.Build);
        Engine.Load("game");
        var seen = new HashSet<(bool, int)>();
        for (int run = 0; run < 200; run++)
        {
            var loot = GradeGenerator.Instance.GenerateLoot(grade);
            var byGrade = loot.GroupBy(l => l.itemObj.Grade).ToDictionary(g => g.Key, g => g.ToList());
            int Count(itemsGrade g) => byGrade.TryGetValue(g, out var l) ? l.Count : 0;
            Assert.True(Count(itemsGrade.Low) <= lowSlots && Count(itemsGrade.Normal) <= normalSlots && Count(itemsGrade.Rare) <= rareSlots);
            // Only Map may leave low slots unfilled; Low grade, for example, must give exactly 2
            // low items.
            if (grade != itemsGrade.Map) Assert.Equal(lowSlots, Count(itemsGrade.Low));
            foreach (Loot l in loot)
            {
                Assert.Equal(l.minCount, l.maxCount);
                bool low = l.itemObj.Grade == itemsGrade.Low;
                Assert.InRange(l.minCount, low ? 2 : 1, low ? 8 : 2);
                seen.Add((low, l.minCount));
                Assert.Same(ItemsSetup.Instance.GetStats(l.item), l.itemObj);
            }
        }
        // Each slot's configured maximum comes up too.
        Assert.Contains((true, 8), seen);
        Assert.Contains((false, 2), seen);
    }
}
