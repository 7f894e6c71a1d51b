using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Clothes: the wear state of every clothes item, the pieces worn per slot and the protection
/// they give.
/// </summary>
public class ClothController : MonoBehaviour
{
    public Dictionary<string, Cloth> clothes = new Dictionary<string, Cloth>();
    public Dictionary<Slot, Cloth> weared = new Dictionary<Slot, Cloth>();
    public float coldResistance;
    public float warmResistance;

    void Awake()
    {
        // One entry per registered clothes item, in registry order (GameSaver keys them by it).
        foreach (ClothesItem c in ItemsSetup.Instance.itemsDictionary.Values.OfType<ClothesItem>())
        {
            clothes[c.itemID] = new Cloth { Stats = c, Durability = c.DurabilityMax };
        }
    }

    public void RemoveCloth(ClothesItem item)
    {
        weared.Remove(item.slot);
        UpdateArmor();
    }

    /// <summary>
    /// Cold and warm resistance are the sums of the worn pieces' own.
    /// </summary>
    public void UpdateArmor()
    {
        coldResistance = 0f;
        warmResistance = 0f;
        foreach (Cloth c in weared.Values)
        {
            coldResistance += c.Stats.coldResistance;
            warmResistance += c.Stats.warmResistance;
        }
    }

    /// <summary>
    /// The share of damage stopped: each worn piece lets its damageResistance share through, so
    /// two pieces of 0.5 stop 0.75.
    /// </summary>
    public float GetFullResistance()
    {
        float through = 1f;
        foreach (Cloth c in weared.Values)
        {
            through *= c.Stats.damageResistance;
        }
        return 1f - through;
    }

    /// <summary>
    /// A hit costs every worn piece one point of durability. A piece worn out comes off with its
    /// boost undone and is gone; the item's next copy starts whole.
    /// </summary>
    public void Hit()
    {
        foreach (Cloth c in weared.Values.ToList())
        {
            ClothesItem it = c.Stats;
            c.Durability--;
            if (c.Durability <= 0f)
            {
                c.Durability = it.DurabilityMax;
                RemoveCloth(it);
                GameController.Instance.playerData.ChangeMaxStats(-it.AddHealth, -it.AddEnergy, -it.AddWarm, -it.WarmCoaf, 0f, -it.BagSlotAdd);
                LootJournal.Instance.AddText(it.itemName + " is broken", it.inventoryItemSprite);
            }
            GameController.Instance.UpdateWear(it);
        }
    }
}
