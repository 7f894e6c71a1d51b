/*
 * Placement data that Creator.UpdateObj2 reads from a buildable prefab: mesh, offsets, tag.
 */
using UnityEngine;

public class ReferenceOnMeshFilter : MonoBehaviour
{
    public MeshFilter Mesh;
    public Vector3 offsetPosition;
    public Vector3 offsetRotation;
    public Vector3 offsetScale;
    public string buildTag;
}
