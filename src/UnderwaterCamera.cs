using UnityEngine;

/// <summary>
/// On the camera: isUnder while the camera is below the water object; under water the oxygen bar
/// shows (PlayerData hides it once oxygen is full again).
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
        PlayerData pd = GameController.Instance.playerData;
        if (isUnder && pd.useOxygen) pd.barOxygen.gameObject.SetActive(true);
    }
}
