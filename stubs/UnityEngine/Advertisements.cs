// Stand-in for the Unity Ads namespace UnityEngine.Advertisements (imported by the game, never used).
namespace UnityEngine.Advertisements
{
    public static class Advertisement { }
}
