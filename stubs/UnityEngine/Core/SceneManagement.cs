// Stand-in for UnityEngine.SceneManagement: scene loads run the host's EngineHost.SceneBuilders.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Engine.LoadScene(sceneName); }
    }
}
