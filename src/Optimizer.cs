using UnityEngine;

/// <summary>
/// Activates objects with the given tag near this transform and deactivates distant ones, checking
/// steps objects per frame.
/// </summary>
public class Optimizer : MonoBehaviour {
    private int x = 0;
    public float dist;
    private float d = 0f, dx, dy;
    public int steps;
    public string hidedTag;
    private GameObject[] gos;

    // Use this for initialization
    void Start () {
        // Tagged objects are gathered once, so objects created later are not handled.
        gos = GameObject.FindGameObjectsWithTag(hidedTag);
    }
	
	// Update is called once per frame
	void Update () {
        if(gos.Length == 0)
            return;
		for(int i = 0; i < steps; i++) {
            x++;
            if (x >= gos.Length)
                x = 0;
            if (gos[x] != null)
            {
                // Objects on layers 17 and 4 are never toggled.
                if (gos[x].layer == 17 || gos[x].layer == 4) continue;
                dx = transform.position.x - gos[x].transform.position.x;
                dy = transform.position.z - gos[x].transform.position.z;
                // Squared distance in the XZ plane, so dist is a squared radius: 100 means 10
                // units.
                d = dx * dx + dy * dy;
                if (d < dist)
                {
                    if (!gos[x].activeSelf)
                        gos[x].SetActive(true);
                }
                else
                {
                    if (gos[x].activeSelf)
                        gos[x].SetActive(false);
                }
            }
        }
    }
}
