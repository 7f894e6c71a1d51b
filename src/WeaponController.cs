using System;
using UnityEngine;

/// <summary>
/// On the player: the wear state of every weapon item and the one in hand, shown on weaponScreen.
/// </summary>
public class WeaponController : MonoBehaviour
{
    private static WeaponController _instance;
    public Weapon[] weapons;
    public string currentWeaponType;
    public Weapon currentWeapon;
    public Animator cameraAnimator;
    [Header("Interface")]
    public ScreenItem weaponScreen;

    public static WeaponController Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<WeaponController>();
            }
            return _instance;
        }
    }

    public void ChangeWeaponTo(string type)
    {
        currentWeaponType = type;
        currentWeapon = GetWeapon(GetNumber(type));
        UpdateInterface();
    }

    /// <summary>
    /// Index of the weapon with this item ID in weapons, or -1 when the item is not a weapon.
    /// </summary>
    public int GetNumber(string itemID)
    {
        return Array.FindIndex(weapons, w => w.itemType == itemID);
    }

    public Weapon GetWeapon(int n)
    {
        return weapons[n];
    }

    /// <summary>
    /// Shows the weapon in hand and its durability, as a fill and in percent.
    /// </summary>
    public void UpdateInterface()
    {
        float f = currentWeapon.durability / currentWeapon.durabilityMax;
        weaponScreen.ToolImage.sprite = ItemsSetup.Instance.GetItemSprite(currentWeaponType);
        weaponScreen.FillArea.fillAmount = f;
        weaponScreen.PercentText.text = Mathf.RoundToInt(f * 100f) + "%";
    }
}
