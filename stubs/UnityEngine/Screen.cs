// Stand-in for Unity's UnityEngine.Screen (a fixed 1920x1080 screen; nothing is drawn).
namespace UnityEngine
{
    public static class Screen
    {
        public static int width => 1920;
        public static int height => 1080;
    }
}
