/*
 * Feeds an InfiniteScroll with title rows for one tag. SetListType picks the tag table, records
 * the slot's selected AchiveList row and sets max to the table's row count. OnPostSetupItems
 * registers OnUpdateItem and sizes the content to ItemScale × max, and OnUpdateItem fills each
 * item as it is shown. profName stays null until SetListType runs, so it has to be called before
 * any item updates.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

[RequireComponent(typeof(InfiniteScroll))]
public class OnlineSetAchieveList : UIBehaviour, IInfiniteScrollSetup
{
    private string[,] profName;

    [SerializeField]
    private ScrollRect scrollRect;

    public OnlineAchieveList.ACHIEVE_TYPE StateType;

    private int selectIndex;

    [SerializeField, Range(1, 999)]
    public int max = 30;

    public void OnPostSetupItems()
    {
        var scroller = GetComponent<InfiniteScroll>();
        scroller.onUpdateItem.AddListener(OnUpdateItem); // onUpdateItemを登録
        var rectTransform = GetComponent<RectTransform>();
        var sizeDelta = rectTransform.sizeDelta;
        // Content height grows with the row count; for example, an ItemScale of 95 and max 20 give
        // 1900.
        sizeDelta.y = scroller.ItemScale * max;
        rectTransform.sizeDelta = sizeDelta;
    }

    public void OnUpdateItem(int rankCount, GameObject obj)
    {
        // Items with an index outside 0 to max − 1 are hidden rather than filled.
        if (rankCount < 0 || rankCount >= max)
        {
            obj.SetActive(false);
            return;
        }
        obj.SetActive(true);
        var achieveBase = obj.GetComponentInChildren<OnlineAchieveBase>();

        var selectFlg = false;

        // The selection is matched by name, because selectIndex is an AchiveList row while
        // rankCount is a row of the tag table.
        if (profName[rankCount, 0] == OnlineUserData.AchiveList[selectIndex, 0])
            selectFlg = true;

        int curData = 0;

        // Maps the tag row to its AchiveList row by name. If nothing matches, curData stays 0 and
        // the entry is treated as row 0.
        for (int i = 0; i < OnlineUserData.AchiveList.GetLength(0); i++)
        {
            if (profName[rankCount, 0] == OnlineUserData.AchiveList[i, 0])
            {
                curData = i;
                break;
            }
        }

        bool newFlg = false;
        if (OnlineUserData.CheckNewAchieve() == true)
        {
            for (int i = 0; i < OnlineUserData.newAchieveList.Count; i++)
            {
                if (OnlineUserData.newAchieveList[i] == curData)
                {
                    newFlg = true;
                    break;
                }
            }
        }
        achieveBase.SetData(StateType, curData, profName[rankCount, 0], profName[rankCount, 1], selectFlg, newFlg);
    }

    public void SetListType(OnlineAchieveList.ACHIEVE_TYPE type, OnlineAchieveList.TAG_TYPE tag, OnlineProfileUser onlineProfileUser)
    {
        StateType = type;

        profName = null;

        if (tag == OnlineAchieveList.TAG_TYPE.TAG0)
            profName = OnlineUserData.AchiveTag0;
        if (tag == OnlineAchieveList.TAG_TYPE.TAG1)
            profName = OnlineUserData.AchiveTag1;
        if (tag == OnlineAchieveList.TAG_TYPE.TAG2)
            profName = OnlineUserData.AchiveTag2;
        if (tag == OnlineAchieveList.TAG_TYPE.TAG3)
            profName = OnlineUserData.AchiveTag3;
        if (tag == OnlineAchieveList.TAG_TYPE.TAG4)
            profName = OnlineUserData.AchiveTag4;

        if (type == OnlineAchieveList.ACHIEVE_TYPE.ACHIEVE1)
            selectIndex = onlineProfileUser.achieve1;

        if (type == OnlineAchieveList.ACHIEVE_TYPE.ACHIEVE2)
            selectIndex = onlineProfileUser.achieve2;

        // Two columns per row, so Length / 2 gives the row count.
        max = profName.Length / 2;
    }
}
