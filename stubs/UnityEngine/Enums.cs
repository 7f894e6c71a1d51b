// Stand-in for Unity's small enums that the game names (only the members it uses).
namespace UnityEngine
{
    public enum TextAnchor { MiddleCenter = 4 }
    public enum Space { Self = 1 }
}
