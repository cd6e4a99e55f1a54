/*
 * Sets the parent ScrollRect to unrestricted movement once setup finishes and raises isSetuped;
 * OnUpdateItem forwards the index to the item's Item view only while isSetuped is still false.
 */
using UnityEngine;

using UnityEngine.UI;
using UnityEngine.EventSystems;

[RequireComponent(typeof(InfiniteScroll))]
public class ItemControllerLoop : UIBehaviour, IInfiniteScrollSetup
{
	private bool isSetuped;

	public void OnPostSetupItems ()
	{
		this.GetComponentInParent<ScrollRect> ().movementType = ScrollRect.MovementType.Unrestricted;
		isSetuped = true;
	}
	
	public void OnUpdateItem (int itemCount, GameObject obj)
	{
		if (isSetuped) {
			return;
		}
		
		var item = obj.GetComponentInChildren<Item> ();
		item.UpdateItem (itemCount);
	}
}
