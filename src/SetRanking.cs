/*
 * Supplies ranking rows to an InfiniteScroll. SetData stores the three parallel arrays and turns
 * on updates. OnPostSetupItems hooks OnUpdateItem into the scroll and sizes the content to max
 * rows. Each OnUpdateItem call hides recycled objects outside 0 to max-1 and fills the rest
 * through RankBase.SetData, passing the edge markers used for fading.
 */
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine;

[RequireComponent(typeof(InfiniteScroll))]
public class SetRanking : UIBehaviour, IInfiniteScrollSetup
{
	private bool setDataFlg = false;


	[SerializeField]
	private ScrollRect scrollRect;

	[SerializeField]
	private GameObject topObj;

	[SerializeField]
	private GameObject bottomObj;

	[SerializeField]
	[Range(1, 999)]
	public int max = 30;

	private string[] userIdList = new string[1];
	private string[] userNameList = new string[1];
	private long[] rateList = new long[1];

	public void OnPostSetupItems()
	{
		InfiniteScroll scroll = GetComponent<InfiniteScroll>();
		scroll.onUpdateItem.AddListener(OnUpdateItem);

		scrollRect.movementType = ScrollRect.MovementType.Clamped;

		RectTransform rectTransform = GetComponent<RectTransform>();
		Vector2 sizeDelta = rectTransform.sizeDelta;
		// The content height is row height times max; for example, an ItemScale of 40 with max 30
		// gives 1200.
		sizeDelta.y = scroll.ItemScale * max;
		rectTransform.sizeDelta = sizeDelta;


	}

	public void OnUpdateItem(int rankCount, GameObject obj)
	{
		// Until SetData runs, the one-element placeholder arrays are never read and item objects
		// are left untouched.
		if (!setDataFlg) {
			return;
		}

		if(rankCount < 0 || rankCount >= max) {
			obj.SetActive(false);
			return;
		}

		obj.SetActive(true);

		RankBase script = obj.GetComponentInChildren<RankBase>();

		script.SetData(rankCount, userIdList[rankCount], userNameList[rankCount], rateList[rankCount], topObj, bottomObj);
	}

	public void SetData(string[] _userId, string[] _userName, long[] _rate)
	{
		this.userIdList = _userId;
		this.userNameList = _userName;
		this.rateList = _rate;
		this.setDataFlg = true;
	}
}
