// Stand-in for Unity's UnityEngine.SceneManagement: the scenes the host registers (Engine.RegisterScene).
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        public static int sceneCountInBuildSettings => Engine.scenes.Count;
        public static Scene GetActiveScene() => new Scene { name = Engine.scene < 0 ? "" : Engine.scenes[Engine.scene].name, buildIndex = Engine.scene };
        // Applied at the end of the frame.
        public static void LoadScene(string sceneName) => Engine.next = Engine.scenes.FindIndex(s => s.name == sceneName);
        public static void LoadScene(int sceneBuildIndex) => Engine.next = sceneBuildIndex;
    }
}
