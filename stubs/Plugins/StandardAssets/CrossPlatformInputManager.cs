// Stand-in for Unity Standard Assets' CrossPlatformInputManager: reads the axis the host holds through UnityEngine.Input.
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        public static float GetAxis(string name)
        {
            return Input.GetAxis(name);
        }
    }
}
