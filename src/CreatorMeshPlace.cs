/*
 * Snap slot that Creator shows by mesh or tag and marks filled.
 */
using UnityEngine;

public class CreatorMeshPlace : MonoBehaviour
{
    public Mesh[] meshes;
    public string[] possibleTag;
    MeshFilter meshFilter;
    MeshRenderer meshRenderer;
    public bool isSlot;
    public bool isEmpty;

}
