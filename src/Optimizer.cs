/*
 * Switches tagged objects on or off depending on their horizontal distance from this object,
 * checking a fixed number of them each frame in round-robin order.
 */
using UnityEngine;

public class Optimizer : MonoBehaviour {
    private int index = 0;
    public float dist;
    private float sqrDistance = 0f, dx, dz;
    public int steps;
    public string hidedTag;
    private GameObject[] gos;

    // Use this for initialization
    void Start () {
        // Collected once, so objects tagged after Start are never handled.
        gos = GameObject.FindGameObjectsWithTag(hidedTag);
    }
	
	// Update is called once per frame
	void Update () {
        if(gos.Length == 0)
            return;
		// Checks steps objects per frame, wrapping the index. With 1000 objects and steps 50, a
		// full pass takes 20 frames.
		for(int i = 0; i < steps; i++) {
            index++;
            if (index >= gos.Length)
                index = 0;
            if (gos[index] != null)
            {
                // Objects on layers 17 and 4 are skipped and never toggled.
                if (gos[index].layer == 17 || gos[index].layer == 4) continue;
                dx = transform.position.x - gos[index].transform.position.x;
                dz = transform.position.z - gos[index].transform.position.z;
                // Only x and z count. dist is compared with the squared distance, so a dist of
                // 2500 means a 50-unit radius.
                sqrDistance = dx * dx + dz * dz;
                if (sqrDistance < dist)
                {
                    if (!gos[index].activeSelf)
                        gos[index].SetActive(true);
                }
                else
                {
                    if (gos[index].activeSelf)
                        gos[index].SetActive(false);
                }
            }
        }
    }
}
