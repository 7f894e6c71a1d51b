using UnityEngine;

/// <summary>
/// On the camera: isUnder while the camera is below the water object.
/// </summary>
public class UnderwaterCamera : MonoBehaviour
{
    public bool isUnder;
    Transform water;

    void Start()
    {
        water = GameObject.Find("WaterProDaytime").transform;
    }

    void Update()
    {
        isUnder = transform.position.y < water.position.y;
    }
}
