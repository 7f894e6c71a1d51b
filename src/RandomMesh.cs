/*
 * Picks a random mesh for the target at start.
 */
using UnityEngine;

public class RandomMesh : MonoBehaviour {
	public Mesh[] array;
	public GameObject target;

	private void Start ()
    {
		// Integer Random.Range excludes its maximum; an empty array leaves the mesh unchanged.
		if (array.Length > 0) target.GetComponent<MeshFilter>().mesh = array[Random.Range(0, array.Length)];
	}
}
