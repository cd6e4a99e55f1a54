// Stand-in for the uGUI InfiniteScroll plug-in: a vertical list that builds a few rows from a prototype and re-uses them as its content scrolls.
using UnityEngine;
using UnityEngine.Events;

public class InfiniteScroll : MonoBehaviour
{
	public class OnItemChangeEvent : UnityEvent<int, GameObject> { }

	// The row to copy, set by the scene (its RectTransform's sizeDelta.y is the row height), and how many copies (the scenes keep the default).
	public RectTransform itemPrototype;
	public int instantiateItemCount = 9;

	public OnItemChangeEvent onUpdateItem = new OnItemChangeEvent();

	private RectTransform[] rows;	// rows[(i - topIndex)] shows index i, topIndex <= i < topIndex + rows.Length
	private int topIndex;

	// The height of one row.
	public float ItemScale
	{
		get { return itemPrototype.sizeDelta.y; }
	}

	// Row k's pivot lies at y = -k * ItemScale from the content's pivot (this object; both pivoted at their top, as the
	// plug-in asks); the content's localPosition is measured from its parent's pivot (the viewport's), so the first
	// row in view is floor((localPosition.y - the viewport's top) / ItemScale).
	private void Start()
	{
		itemPrototype.gameObject.SetActive(false);
		rows = new RectTransform[instantiateItemCount];
		for (int i = 0; i < rows.Length; i++)
		{
			GameObject row = Instantiate(itemPrototype.gameObject);
			row.transform.SetParent(transform, false);
			row.name = itemPrototype.name + i;
			row.SetActive(true);
			rows[i] = row.GetComponent<RectTransform>();
			Place(rows[i], i);
		}
		foreach (MonoBehaviour behaviour in GetComponents<MonoBehaviour>())
			if (behaviour is IInfiniteScrollSetup setup) setup.OnPostSetupItems();
		for (int i = 0; i < rows.Length; i++) onUpdateItem.Invoke(i, rows[i].gameObject);
	}

	private void Place(RectTransform row, int index)
	{
		row.localPosition = new Vector3(row.localPosition.x, -index * ItemScale, row.localPosition.z);
	}

	private void Update()
	{
		if (rows == null || rows.Length == 0 || ItemScale <= 0f) return;
		Rect view = ((RectTransform)transform.parent).rect;
		int top = Mathf.FloorToInt((transform.localPosition.y - (view.y + view.height)) / ItemScale);
		while (topIndex < top)
		{
			// The top row goes to the bottom.
			RectTransform row = rows[0];
			System.Array.Copy(rows, 1, rows, 0, rows.Length - 1);
			rows[rows.Length - 1] = row;
			topIndex++;
			Place(row, topIndex + rows.Length - 1);
			onUpdateItem.Invoke(topIndex + rows.Length - 1, row.gameObject);
		}
		while (topIndex > top)
		{
			// The bottom row goes to the top.
			RectTransform row = rows[rows.Length - 1];
			System.Array.Copy(rows, 0, rows, 1, rows.Length - 1);
			rows[0] = row;
			topIndex--;
			Place(row, topIndex);
			onUpdateItem.Invoke(topIndex, row.gameObject);
		}
	}
}
