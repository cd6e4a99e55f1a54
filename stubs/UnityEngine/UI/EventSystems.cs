// Stand-in for UnityEngine.EventSystems: UIBehaviour (the base of the UI components), and the drag handler with
// the pointer's data that the event system passes to it (the host plays the event system).
namespace UnityEngine.EventSystems
{
	public abstract class UIBehaviour : MonoBehaviour
	{
		/// <summary>Active in the hierarchy and enabled, as Unity's UIBehaviour.IsActive.</summary>
		public virtual bool IsActive() => isActiveAndEnabled;
	}

	/// <summary>The pointer in screen pixels and its move since the last event.</summary>
	public class PointerEventData
	{
		public Vector2 position;
		public Vector2 delta;
	}

	public interface IDragHandler
	{
		void OnDrag(PointerEventData eventData);
	}
}
