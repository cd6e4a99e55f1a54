/*
 * Feeds an InfiniteScroll with profile choices of one kind: address, club, subject, tactics or
 * linked title. SetListType picks the name array and the user's current choice. OnPostSetupItems
 * registers OnUpdateItem and sizes the content from max, and OnUpdateItem fills each visible row
 * in display order.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

[RequireComponent(typeof(InfiniteScroll))]
public class OnlineSetProfileList : UIBehaviour, IInfiniteScrollSetup
{
    string[] profName;
    /// <summary>
    /// Display order. It is the same array as profName for every kind except club, which shows
    /// ClubListSort.
    /// </summary>
    string[] profNameSort;

    [SerializeField]
    private ScrollRect scrollRect;

    public OnlineProfileList.LIST_TYPE StateType;

    private int selectIndex;

    [SerializeField, Range(1, 999)]
    public int max = 30;

    public void OnPostSetupItems()
    {
        var scroller = GetComponent<InfiniteScroll>();
        scroller.onUpdateItem.AddListener(OnUpdateItem); // onUpdateItemを登録
        var rectTransform = GetComponent<RectTransform>();
        scrollRect.movementType = ScrollRect.MovementType.Elastic; //必須
        var sizeDelta = rectTransform.sizeDelta;
        sizeDelta.y = scroller.ItemScale * max;
        rectTransform.sizeDelta = sizeDelta;
    }

    public void OnUpdateItem(int rankCount, GameObject obj)
    {
        if (rankCount < 0 || rankCount >= max)
        {
            obj.SetActive(false);
            return;
        }

        obj.SetActive(true);
        var profileBase = obj.GetComponentInChildren<OnlineProfileBase>();

        var selectFlg = false;

        // selectIndex is a position in display order, so it is compared directly with rankCount.
        if (rankCount == selectIndex)
        {
            selectFlg = true;
        }
        // IndexOf maps the displayed name back to its index in the unsorted list, which is the
        // value rows report on click. Duplicate names map to the first match, and a missing name
        // gives −1.
        profileBase.SetData(Array.IndexOf(profName, profNameSort[rankCount]), profNameSort[rankCount], selectFlg);
    }

    public void SetListType(OnlineProfileList.LIST_TYPE type, OnlineProfileUser onlineProfileUser)
    {
        if (type == OnlineProfileList.LIST_TYPE.ADDRESS)
        {
            profName = OnlineUserData.AddressList;
            profNameSort = OnlineUserData.AddressList;
            selectIndex = onlineProfileUser.address;
        }

        if (type == OnlineProfileList.LIST_TYPE.CLUB)
        {
            profName = OnlineUserData.ClubList;
            profNameSort = OnlineUserData.ClubListSort;
            selectIndex = onlineProfileUser.club;
            // The stored club is an index into ClubList, converted here to its position in
            // ClubListSort. For example, if ClubList[3] sits at sorted position 0, selectIndex
            // becomes 0.
            selectIndex = Array.IndexOf(OnlineUserData.ClubListSort, OnlineUserData.ClubList[selectIndex]);
        }

        if (type == OnlineProfileList.LIST_TYPE.SUBJECT)
        {
            profName = OnlineUserData.SubjectList;
            profNameSort = OnlineUserData.SubjectList;
            selectIndex = onlineProfileUser.subject;
        }

        if (type == OnlineProfileList.LIST_TYPE.TACTICS)
        {
            profName = OnlineUserData.TacticsList;
            profNameSort = OnlineUserData.TacticsList;
            selectIndex = onlineProfileUser.tactics;
        }

        if (type == OnlineProfileList.LIST_TYPE.ACHIEVELINK)
        {
            profName = OnlineUserData.AchiveLinkList;
            profNameSort = OnlineUserData.AchiveLinkList;
            selectIndex = onlineProfileUser.achievelink;
        }

        // max comes from profName, so both arrays need the same length. A type matching no branch
        // keeps the previous arrays, or null on a first call.
        max = profName.Length;
    }
}
