// Stand-in for Unity's UnityEngine.SceneManagement: scenes are the builders the host registers.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        // Loads at the end of the frame, as Unity does.
        public static void LoadScene(int sceneBuildIndex) { Engine.LoadScene(sceneBuildIndex); }
        public static void LoadScene(string sceneName) { Engine.LoadScene(Engine.scenes.FindIndex(s => s.Key == sceneName)); }
        public static Scene GetActiveScene() { return Engine.Active(); }
    }
}
