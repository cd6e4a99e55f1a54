// Stand-in for UnityEngine.UI's ScrollRect: a drag moves its content under the pointer (the content is a child of the
// viewport, measured from its pivot) and, unless Unrestricted, keeps the content over the viewport; no inertia, no drawing.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public class ScrollRect : UIBehaviour, IDragHandler
	{
		public enum MovementType { Unrestricted, Elastic, Clamped }

		public RectTransform content;
		public RectTransform viewport;
		public bool horizontal = true;
		public bool vertical = true;
		public MovementType movementType = MovementType.Elastic;
		public float decelerationRate = 0.135f;
		public Vector2 velocity;

		/// <summary>Stops the inertial scrolling.</summary>
		public void StopMovement() { velocity = Vector2.zero; }

		/// <summary>Moves the content by the pointer's move in the viewport's space (UI world units are screen pixels).</summary>
		public void OnDrag(PointerEventData eventData)
		{
			RectTransform view = viewport != null ? viewport : (RectTransform)transform;
			Matrix4x4 toView = view.worldToLocalMatrix;
			Vector3 move = toView.MultiplyPoint3x4(eventData.position) - toView.MultiplyPoint3x4(eventData.position - eventData.delta);
			Vector3 p = content.localPosition;
			Rect c = content.rect, v = view.rect;
			if (horizontal) p.x = Clamp(p.x + move.x, c.x, c.width, v.x, v.width);
			if (vertical) p.y = Clamp(p.y + move.y, c.y, c.height, v.y, v.height);
			content.localPosition = p;
		}

		// The content at pos spans pos + min .. pos + min + size; it may not leave an edge of the view uncovered.
		float Clamp(float pos, float min, float size, float viewMin, float viewSize)
		{
			if (movementType == MovementType.Unrestricted) return pos;
			if (pos + min > viewMin) return viewMin - min;
			if (pos + min + size < viewMin + viewSize) return viewMin + viewSize - min - size;
			return pos;
		}
	}
}
