/*
 * Points to an object Creator hides while previewing and reactivates.
 */
using UnityEngine;

public class SetOff : MonoBehaviour
{
    public GameObject setObject;
    public bool isActive;
}
