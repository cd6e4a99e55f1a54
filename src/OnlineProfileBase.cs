/*
 * One row in a profile list. SetData stores the row's index and name and colors the frame: color 0
 * if it is the current choice, color 1 otherwise. Click sends the stored index to
 * OnlineProfileList.ClickList.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class OnlineProfileBase : MonoBehaviour
{
    [SerializeField]
    private OnlineProfileList onlineProfileList;
    [SerializeField]
    private Image imageFrame;
    [SerializeField]
    private Text nameText;

    private int index;

    public void SetData(int ind, string name, bool selectFlg)
    {
        if (name == string.Empty)
            name = "なし";

        index = ind;
        nameText.text = name;

        if (selectFlg)
            imageFrame.color = onlineProfileList.ProfileColor[0];
        else
            imageFrame.color = onlineProfileList.ProfileColor[1];
    }

    public void Click()
    {
        onlineProfileList.ClickList(index);
    }
}
