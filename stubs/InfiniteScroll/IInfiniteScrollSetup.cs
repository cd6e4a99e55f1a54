// Stand-in for the uGUI InfiniteScroll plug-in's setup interface: what a list component on the scroller implements.
using UnityEngine;

public interface IInfiniteScrollSetup
{
	void OnPostSetupItems();
	void OnUpdateItem(int itemCount, GameObject obj);
}
