// Stand-in for Unity's Time and the coroutine yield instructions; the clock runs on the host's simulated frames.
using System.Collections;

namespace UnityEngine
{
    public static class Time
    {
        internal static double t, ft, ut; // scaled, fixed and unscaled time
        internal static float dt;
        internal static bool inFixed;
        public static float time => (float)(inFixed ? ft : t);
        public static float deltaTime => inFixed ? fixedDeltaTime : dt;
        public static float unscaledTime => (float)ut;
        public static float unscaledDeltaTime => Engine.FrameTime;
        // Simulated too, so waits on it follow the frames the host runs.
        public static float realtimeSinceStartup => (float)ut;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; internal set; }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;      // what it last yielded
        internal double until;     // end of a WaitForSeconds
        internal int frame;        // frame it last ran in
        internal Coroutine waiter; // a coroutine waiting for this one to end
        internal bool done;
    }
}
