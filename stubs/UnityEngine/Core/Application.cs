// Stand-in for UnityEngine's Application: data folder, platform, language and reachability are settings the host sets.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        static string s_PersistentDataPath = Path.Combine(Path.GetTempPath(), "unity-data");

        public static string persistentDataPath
        {
            get { return s_PersistentDataPath; }
            // Unity gives this property no setter; here setting the path also unloads PlayerPrefs.
            set { s_PersistentDataPath = value; PlayerPrefs.Unload(); }
        }
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.Japanese;
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

        /// <summary>
        /// This only prints the URL, while Unity opens it.
        /// </summary>
        public static void OpenURL(string url) { Console.Out.WriteLine("OpenURL: " + url); Console.Out.Flush(); }

        public static void Quit()
        {
            PlayerPrefs.Save();
            EngineHost.QuitRequested = true;
        }

        [Obsolete] public static void LoadLevel(string name) { Engine.LoadScene(name); }
    }
}
