/*
 * Holds a string type tag for an object.
 */
using UnityEngine;


public class CraftingObject : MonoBehaviour
{
    public string currentType;
}
