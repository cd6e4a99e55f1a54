// Stand-in for UnityEngine's Screen: its size is a setting of the host (default 640x1136 portrait).
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; set; } = 640;
        public static int height { get; set; } = 1136;
    }
}
