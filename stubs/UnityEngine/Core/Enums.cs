// Stand-in for UnityEngine's small enums: KeyCode, SystemLanguage, RuntimePlatform, NetworkReachability, SendMessageOptions.
namespace UnityEngine
{
    public enum KeyCode
    {
        /// <summary>
        /// Only a few of Unity's key codes exist here.
        /// </summary>
        Escape = 27, Space = 32, P = 112, Home = 278, Menu = 319,
    }

    public enum SystemLanguage
    {
        English = 10, Japanese = 22,
    }

    public enum RuntimePlatform
    {
        IPhonePlayer = 8, Android = 11,
    }

    public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }

    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
}
