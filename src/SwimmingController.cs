using UnityEngine;

/// <summary>
/// On the player: inWater while the player is below the water object.
/// </summary>
public class SwimmingController : MonoBehaviour
{
    public GameObject JumpButton;
    public bool inWater;
    Transform water;

    void Start()
    {
        water = GameObject.Find("WaterProDaytime").transform;
    }

    void Update()
    {
        inWater = transform.position.y < water.position.y;
    }
}
