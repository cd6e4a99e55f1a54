/*
 * Hooks each item that InfiniteScroll recycles to its Item view, passing the index straight
 * through, and makes the parent ScrollRect unrestricted so scrolling never stops at an end.
 */
using UnityEngine;

using UnityEngine.UI;
using UnityEngine.EventSystems;

[RequireComponent(typeof(InfiniteScroll))]
public class ItemControllerInfinite : UIBehaviour, IInfiniteScrollSetup
{
	public void OnPostSetupItems ()
	{
		this.GetComponent<InfiniteScroll> ().onUpdateItem.AddListener (OnUpdateItem);
		this.GetComponentInParent<ScrollRect> ().movementType = ScrollRect.MovementType.Unrestricted;
	}
	
	public void OnUpdateItem (int itemCount, GameObject obj)
	{
		var item = obj.GetComponentInChildren<Item> ();
		item.UpdateItem (itemCount);
	}
}
