using UnityEngine;

/// <summary>
/// A star over a place in the world, shown until its map point is visited. ident keys its saved
/// state.
/// </summary>
public class FlyingStarPoint : MonoBehaviour
{
    public MapPointHolder mapaPoint;
    public int ident;

    /// <summary>
    /// The star (this object's children) shows until its point is visited. The object itself
    /// stays active so GameSaver still finds it.
    /// </summary>
    public void UpdateState()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(mapaPoint.type != MapPointHolder.MapPointType.Visited);
        }
    }
}
