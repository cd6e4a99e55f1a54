// Stand-in for the uGUI InfiniteScroll plug-in's sample row (used by src/ItemController*.cs): shows its index in its Text.
using UnityEngine;
using UnityEngine.UI;

public class Item : MonoBehaviour
{
	public void UpdateItem(int count)
	{
		Text text = GetComponentInChildren<Text>();
		if (text != null) text.text = count.ToString();
	}
}
