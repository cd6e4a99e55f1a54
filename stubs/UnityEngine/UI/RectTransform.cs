// Stand-in for UnityEngine's RectTransform and CanvasGroup: layout values kept, nothing drawn.
// A RectTransform's localPosition is its pivot's place measured from its parent's pivot, as in Unity.
namespace UnityEngine
{
	/// <summary>A Transform with a size.</summary>
	public class RectTransform : Transform
	{
		public Vector2 sizeDelta = new Vector2(100f, 100f);
		public Vector2 pivot = new Vector2(0.5f, 0.5f);

		/// <summary>The rectangle in its own space, around the pivot (its size is sizeDelta: no stretching anchors here).</summary>
		public Rect rect => new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y);
	}

	/// <summary>Alpha and interaction for a subtree; Selectable.IsInteractable reads interactable here.</summary>
	public class CanvasGroup : Behaviour
	{
		public float alpha = 1f;
		public bool interactable = true;
	}
}
