// Stand-in for UnityEngine.SceneManagement: scene loads run the host's EngineHost.SceneBuilders.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal string m_Name;
        public string name { get { return m_Name; } }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Engine.LoadScene(sceneName); }
        public static Scene GetActiveScene() { return new Scene { m_Name = Engine.s_ActiveScene }; }
    }
}
