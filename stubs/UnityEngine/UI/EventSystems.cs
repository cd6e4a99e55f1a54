// Stand-in for UnityEngine.EventSystems' UIBehaviour: the base of the UI components.
namespace UnityEngine.EventSystems
{
	public abstract class UIBehaviour : MonoBehaviour
	{
		/// <summary>Active in the hierarchy and enabled, as Unity's UIBehaviour.IsActive.</summary>
		public virtual bool IsActive() => isActiveAndEnabled;
	}
}
