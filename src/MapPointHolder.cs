using UnityEngine;

/// <summary>
/// A point on the map and its state.
/// </summary>
public class MapPointHolder : MonoBehaviour
{
    public enum MapPointType { Star, Visited }

    public MapPointType type;

    public void ChangeTo(MapPointType t)
    {
        type = t;
    }
}
