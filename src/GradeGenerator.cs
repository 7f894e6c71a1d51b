/*
 * Produces random loot lists for a given grade. On its first access, Instance finds the scene
 * object and sorts ItemsSetup's items into four lists by grade, replacing whatever the serialized
 * lists held. GenerateLoot gets that grade's Chance settings and rolls each slot of each tier
 * against its percentage. For each slot that passes, GenLoot picks a random item name from the
 * tier's list and a count within the tier's range.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;


public class GradeGenerator : MonoBehaviour
{
    private static GradeGenerator _instance;

    /// <summary>
    /// Settings for each tier (low, normal, rare): the threshold on a 0–99 roll, how many slots are
    /// rolled, and the inclusive min and max count for each drop.
    /// </summary>
    private struct Chance
    {
        public float LowK;
        public int countLSlot;
        public int countLObjmin;
        public int countLObjmax;

        public float NormalK;
        public int countNSlot;
        public int countNObjmin;
        public int countNObjmax;

        public float Rare;
        public int countRSlot;
        public int countRObjmin;
        public int countRObjmax;
    }

    [SerializeField]
    private List<string> mapGradeItems;
    [SerializeField]
    private List<string> lowGradeItems;
    [SerializeField]
    private List<string> normalGradeItems;
    [SerializeField]
    private List<string> rareGradeItems;

    private Dictionary<string, GeneralItem> items;


    public static GradeGenerator Instance
    {
        get
        {
            if (_instance == null)
            {
                // Needs a GradeGenerator in the scene; the item lists are built only on this first
                // lookup.
                _instance = FindObjectOfType<GradeGenerator>();
                _instance.CollectItems();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Any grade not listed here gets the all-zero Chance, so GenerateLoot returns an empty list.
    /// For Low, Rare is -1, which no roll from 0 to 99 can reach, and the rare tier also has 0
    /// slots.
    /// </summary>
    private Chance GetChance(itemsGrade grade)
    {
        Chance result = new Chance();
        switch (grade)
        {
            case itemsGrade.Map:
                result.countLSlot = 1;
                result.countLObjmin = 2;
                result.countLObjmax = 8;
                result.countNSlot = 1;
                result.countNObjmin = 1;
                result.countNObjmax = 2;
                result.countRSlot = 1;
                result.countRObjmin = 1;
                result.countRObjmax = 2;
                result.LowK = 50;
                result.NormalK = 15;
                result.Rare = 5;
                break;
            case itemsGrade.Low:
                result.countLSlot = 2;
                result.countLObjmin = 2;
                result.countLObjmax = 8;
                result.countNSlot = 1;
                result.countNObjmin = 1;
                result.countNObjmax = 2;
                result.countRSlot = 0;
                result.countRObjmin = 0;
                result.countRObjmax = 0;
                result.LowK = 100;
                result.NormalK = 25;
                result.Rare = -1;
                break;
            case itemsGrade.Normal:
                result.countLSlot = 2;
                result.countLObjmin = 2;
                result.countLObjmax = 8;
                result.countNSlot = 1;
                result.countNObjmin = 1;
                result.countNObjmax = 2;
                result.countRSlot = 1;
                result.countRObjmin = 1;
                result.countRObjmax = 2;
                result.LowK = 100;
                result.NormalK = 75;
                result.Rare = 10;
                break;
            case itemsGrade.Rare:
                result.countLSlot = 2;
                result.countLObjmin = 2;
                result.countLObjmax = 8;
                result.countNSlot = 2;
                result.countNObjmin = 1;
                result.countNObjmax = 2;
                result.countRSlot = 1;
                result.countRObjmin = 1;
                result.countRObjmax = 2;
                result.LowK = 100;
                result.NormalK = 75;
                result.Rare = 50;
                break;
        }
        return result;
    }

    /// <summary>
    /// Items whose grade is none of the four are left out of every list.
    /// </summary>
    private void CollectItems()
    {
        items = ItemsSetup.Instance.itemsDictionary;
        mapGradeItems = new List<string>();
        lowGradeItems = new List<string>();
        normalGradeItems = new List<string>();
        rareGradeItems = new List<string>();
        foreach (string key in ItemsSetup.Instance.itemsDictionary.Keys)
        {
            if (!items.ContainsKey(key))
                continue;
            if (items[key].Grade == itemsGrade.Map)
            {
                mapGradeItems.Add(key);
            }
            else if (items[key].Grade == itemsGrade.Low)
            {
                lowGradeItems.Add(key);
            }
            else if (items[key].Grade == itemsGrade.Normal)
            {
                normalGradeItems.Add(key);
            }
            else if (items[key].Grade == itemsGrade.Rare)
            {
                rareGradeItems.Add(key);
            }
        }
    }

    /// <summary>
    /// The list must not be empty. Random.Range(0, 0) returns 0 and list[0] would then throw.
    /// minCount is set equal to maxCount, so each drop has a fixed count.
    /// </summary>
    public Loot GenLoot(int min, int max, List<string> list)
    {
        Loot loot = new Loot();
        
        loot.item = list[Random.Range(0, list.Count)];
        loot.itemObj = ItemsSetup.Instance.GetStats(loot.item);
        loot.name = loot.item.ToString();
        
        // The integer upper bound is exclusive, so max + 1 lets max itself come up: 1 to 2 gives
        // 1 or 2.
        loot.maxCount = Random.Range(min, max + 1);
        loot.minCount = loot.maxCount;
        return loot;
    }

    public List<Loot> GenerateLoot(itemsGrade grade)
    {
        List<Loot> loots = new List<Loot>();

        // Find the correct item grade settings
        Chance chance = GetChance(grade);

        // Random.Range(0, 100) returns 0 to 99, so a threshold K passes on K+1 of 100 values. LowK
        // 50 gives 51%, 100 always passes, and Rare 5 gives 6%.
        for (int i = 0; i < chance.countLSlot; i++)
        {
            if (Random.Range(0, 100) <= chance.LowK)
            {
                loots.Add(GenLoot(chance.countLObjmin, chance.countLObjmax, lowGradeItems));
            }
        }

        for (int i = 0; i < chance.countNSlot; i++)
        {
            if (Random.Range(0, 100) <= chance.NormalK)
            {
                loots.Add(GenLoot(chance.countNObjmin, chance.countNObjmax, normalGradeItems));
            }
        }

        for (int i = 0; i < chance.countRSlot; i++)
        {
            if (Random.Range(0, 100) <= chance.Rare)
            {
                loots.Add(GenLoot(chance.countRObjmin, chance.countRObjmax, rareGradeItems));
            }
        }

        return loots;
    }
}
