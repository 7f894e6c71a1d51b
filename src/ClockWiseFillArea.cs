/*
 * Caches the weapon controller from the game controller singleton at start.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClockWiseFillArea : MonoBehaviour
{
    public Image fillArea;
    public GameObject parent;
    private WeaponController wc;

    private void Start()
    {
        wc = GameController.Instance.weaponController;
    }
}
