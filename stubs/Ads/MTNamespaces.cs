// Stand-in for the namespaces MTNetwork and MTUtility that Scene_Title names in using lines (nothing in src uses them).
namespace MTNetwork
{
	internal static class NamespaceMarker { }
}

namespace MTUtility
{
	internal static class NamespaceMarker { }
}
