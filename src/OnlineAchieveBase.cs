/*
 * One row in the title-selection list. SetData fills the row's texts, picks its frame color and
 * decides whether it can be chosen. ClickAchieveButton passes the stored index to the owning
 * OnlineAchieveList only when SetData left the row selectable.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class OnlineAchieveBase : MonoBehaviour
{
    [SerializeField]
    private OnlineAchieveList onlineAchieveList;
    [SerializeField]
    private Image imageFrame;
    [SerializeField]
    private Text nameText;
    [SerializeField]
    private Text requireText;
    [SerializeField]
    private Text newText;

    [SerializeField]
    private int index;

    [SerializeField, Header("称号選択フラグ")]
    private bool mSelectAchieveFlg = true;

    public void SetData(OnlineAchieveList.ACHIEVE_TYPE type, int ind, string name, string require, bool selectFlg, bool newFlg)
    {
        // An empty name shows a placeholder text instead of a blank row.
        if (name == string.Empty)
            name = "なし";

        index = ind;
        nameText.text = name;
        requireText.text = require;

        if (newFlg)
            newText.text = "New";
        else
            newText.text = string.Empty;

        // Index 0 is blocked in the ACHIEVE1 slot while achieve2 is 0, and in the ACHIEVE2 slot
        // while achieve1 is 0. The frame gets color 2 and clicks are refused.
        if (ind == 0 && type == OnlineAchieveList.ACHIEVE_TYPE.ACHIEVE1 && onlineAchieveList.onlineProfileUser.achieve2 == 0)
        {
            imageFrame.color = onlineAchieveList.ProfileColor[2];
            mSelectAchieveFlg = false;
        }

        else if (ind == 0 && type == OnlineAchieveList.ACHIEVE_TYPE.ACHIEVE2 && onlineAchieveList.onlineProfileUser.achieve1 == 0)
        {
            imageFrame.color = onlineAchieveList.ProfileColor[2];
            mSelectAchieveFlg = false;
        }

        else if (OnlineUserData.CheckOpenAchieve(ind))
        {
            mSelectAchieveFlg = true;

            if (selectFlg)
                imageFrame.color = onlineAchieveList.ProfileColor[0];
            else
                imageFrame.color = onlineAchieveList.ProfileColor[1];
        }
        else
        {
            imageFrame.color = onlineAchieveList.ProfileColor[2];
            mSelectAchieveFlg = false;
        }
    }

    public void ClickAchieveButton()
    {
        Debug.Log("選択権" + mSelectAchieveFlg);
        // Rows that SetData marked as blocked ignore clicks, so ClickList never receives their
        // index.
        if (mSelectAchieveFlg == false)
            return;

        onlineAchieveList.ClickList(index);
    }
}
