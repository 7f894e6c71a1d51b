/*
 * Holds the item definitions set in the inspector and merges them, the first time they are needed,
 * into one dictionary keyed by itemID. Each item's ID is set from its index in its own list.
 * Lookups go by id (GetStats and the helpers built on it), by display name, by slot enum name, and
 * by recipe result name. Instance finds the scene object on first use.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class ItemsSetup : MonoBehaviour
{
    private static ItemsSetup _instance;
    public List<WeaponItem> weapons;
    public List<FoodItem> foods;
    public List<ClothesItem> clothes;
    public List<OtherItem> others;
    public Parser parser;
    public WeaponItem defaultWeapon;
    public GeneralItem magicCrystal;

    private Dictionary<string, GeneralItem> _itemsDictionary;


    public static ItemsSetup Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<ItemsSetup>();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Built once, so later changes to the lists are not picked up. The order is weapons, foods,
    /// others, then clothes. When SetID fails or Add throws on a duplicate itemID, the error is
    /// logged, that item is skipped and the earlier entry is kept.
    /// </summary>
    public Dictionary<string, GeneralItem> itemsDictionary
    {
        get{
            if(_itemsDictionary == null){
                _itemsDictionary = new Dictionary<string, GeneralItem>();

                for(int i = 0; i < weapons.Count; i++){
                    try{
                        weapons[i].SetID(i);
                        _itemsDictionary.Add(weapons[i].itemID, weapons[i]);
                    }catch{
                    	Debug.LogError("weapon " + weapons[i].itemName + " exception");
                    }        
                }
                for(int i = 0; i < foods.Count; i++){
                    try{
                        foods[i].SetID(i);
                        _itemsDictionary.Add(foods[i].itemID, foods[i]);
                    }catch{
                    	Debug.LogError("food " + foods[i].itemName + " exception");
                    }      
                }
                for(int i = 0; i < others.Count; i++){
                    try{
                        others[i].SetID(i);
                        _itemsDictionary.Add(others[i].itemID, others[i]);
                    }catch{
                    	Debug.LogError("otherItem " + others[i].itemName + " exception");
                    }                 
                }
                for(int i = 0; i < clothes.Count; i++){
                    try{
                        clothes[i].SetID(i);
                        _itemsDictionary.Add(clothes[i].itemID, clothes[i]);
                    }catch{
                    	Debug.LogError("cloth " + clothes[i].itemName + " exception");
                    }                     
                }
            }

            return _itemsDictionary;
        }
    }

    /// <summary>
    /// When the id is unknown, GetStats returns null. Reading itemName then throws, and the catch
    /// returns the id itself.
    /// </summary>
    public string GetName(string type)
    {
        try {
            return GetStats(type).itemName;
        }
        catch {
            Debug.LogError("cant find item: " + type);
            return type.ToString();
        }
    }

    /// <summary>
    /// An unknown id throws KeyNotFoundException, which is logged and turned into null. GetPrefab
    /// and GetItemSprite read from that result directly.
    /// </summary>
    public GeneralItem GetStats(string type)
    {
        try
        {
            if(type == "Steel WeelSteel Weel14"){
                Debug.Log("Get: " + type);
            }
            return itemsDictionary[type];
        }
        catch (Exception e)
        {
            Debug.LogError("cant find stats for item: " + type + "\n" + e.ToString());
            return null;
        }
    }

    public string GetType(string type)
    {
        return type;
    }

    /// <summary>
    /// Linear scan that returns the first item with this display name, in dictionary order, or null
    /// when none matches.
    /// </summary>
    public GeneralItem GetStatsByName(string type) {
        foreach (var v in itemsDictionary.Values)
        {
            if (v.itemName == type)
            {
                return v;
            }
        }
        return null;
    }

    /// <summary>
    /// Compares the string with each Slot name, case-sensitive, and falls back to Slot.body when
    /// none matches.
    /// </summary>
    public Slot GetSlot(string type) {
        var result = Slot.body;
        foreach (Slot v in Enum.GetValues(typeof(Slot))) {
            if (v.ToString() == type) {
                result = v;
                break;
            }
        }
        return result;
    }

    public GameObject GetPrefab(string type)
    {
        return GetStats(type).prefab;
    }

    public Sprite GetItemSprite(string type)
    {
        return GetStats(type).inventoryItemSprite;
    }

    public List<Recipe> recipes;

    /// <summary>
    /// Returns the first recipe whose result has this itemName, or null.
    /// </summary>
    public Recipe GetRecipeByName(string type)
    {
        foreach (Recipe r in recipes)
        {
            if (r.result.itemName == type)
            {
                return r;
            }
        }
        return null;
    }
}
