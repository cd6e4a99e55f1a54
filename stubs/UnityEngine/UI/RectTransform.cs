// Stand-in for UnityEngine's RectTransform, Canvas and CanvasGroup: layout values kept, nothing drawn.
namespace UnityEngine
{
	/// <summary>A Transform with a rectangle. anchoredPosition is the local x and y (anchors taken at the parent's pivot).</summary>
	public class RectTransform : Transform
	{
		public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
		public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
		public Vector2 sizeDelta = new Vector2(100f, 100f);
		public Vector2 pivot = new Vector2(0.5f, 0.5f);

		public Vector2 anchoredPosition
		{
			get { Vector3 p = localPosition; return new Vector2(p.x, p.y); }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}

		/// <summary>The rectangle in local space: its size is sizeDelta, placed by the pivot.</summary>
		public Rect rect => new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y);
	}

	public class Canvas : Behaviour
	{
	}

	/// <summary>Alpha and interaction for a subtree; Selectable.IsInteractable reads interactable here.</summary>
	public class CanvasGroup : Behaviour
	{
		public float alpha = 1f;
		public bool interactable = true;
		public bool blocksRaycasts = true;
		public bool ignoreParentGroups;
	}
}
