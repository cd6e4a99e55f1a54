/*
 * Caps an InfiniteScroll at max entries: after setup it sizes the content to hold exactly max
 * items and uses elastic scrolling, and it hides any recycled item whose index falls outside 0 to
 * max−1.
 */
using UnityEngine;

using UnityEngine.UI;
using UnityEngine.EventSystems;

[RequireComponent(typeof(InfiniteScroll))]
public class ItemControllerLimited : UIBehaviour, IInfiniteScrollSetup
{
	[SerializeField, Range(1, 999)]
	private int max = 30;

	public void OnPostSetupItems ()
	{
		var infinite = this.GetComponent<InfiniteScroll> ();

		infinite.onUpdateItem.AddListener (OnUpdateItem);
		this.GetComponentInParent<ScrollRect> ().movementType = ScrollRect.MovementType.Elastic;
		var rectTransform = this.GetComponent<RectTransform> ();
		var sizeDelta = rectTransform.sizeDelta;
		// The content height is one item size per entry, for example an ItemScale of 100 and max
		// 30 give 3000.
		sizeDelta.y = infinite.ItemScale * max;
		rectTransform.sizeDelta = sizeDelta;
	}
	
	public void OnUpdateItem (int itemCount, GameObject obj)
	{
		if (itemCount < 0 || itemCount >= max) {
			obj.SetActive (false);
			return;
		}
		
		obj.SetActive (true);
		var item = obj.GetComponentInChildren<Item> ();
		item.UpdateItem (itemCount);
	}
}
