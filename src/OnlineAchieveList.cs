/*
 * Runs the title picker dialog for one of two profile slots. Show opens the dialog with a scale
 * tween and finds which of five tag tables holds the slot's current title, matching on the name
 * column against AchiveList. It then flags tabs that contain new titles, opens the matching tab
 * through ChangeTag and scrolls that tab's list toward the title's row. ChangeTag shows one tab
 * and hands the slot, tab and user to that tab's OnlineSetAchieveList. A row click reaches
 * ClickList, which stores the choice and calls Hide; 0.3 s later HideInvoke re-enables the profile
 * and destroys this object.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class OnlineAchieveList : MonoBehaviour
{
    public enum ACHIEVE_TYPE
    {
        ACHIEVE1,
        ACHIEVE2,
    };

    public enum TAG_TYPE
    {
        TAG0,
        TAG1,
        TAG2,
        TAG3,
        TAG4,
    }

    /// <summary>
    /// Which slot the dialog edits. Show sets it from its argument, and ChangeTag and ClickList
    /// read it.
    /// </summary>
    public ACHIEVE_TYPE StateType;

    [SerializeField, Header("選択タグ")]
    public TAG_TYPE TagType;

    /// <summary>
    /// Rows use index 0 for the current title, 1 for other selectable titles and 2 for blocked
    /// ones, so at least three colors are needed.
    /// </summary>
    [SerializeField, Header("ボタンの色")] public Color[] ProfileColor;

    public TitleProfile titleProfile;

    public OnlineProfileUser onlineProfileUser;

    [SerializeField]
    private GameObject dialog;

    [SerializeField]
    private GameObject Frame;

    [SerializeField]
    private OnlineSetAchieveList[] achieveList;

    [SerializeField]
    private ScrollRect[] scroll;

    [SerializeField]
    private GameObject[] tagList;

    [SerializeField]
    private GameObject[] tagObject;

    [SerializeField]
    private Text[] tagNewList;

    [SerializeField]
    private Text titleText;

    /// <summary>
    /// Indexed by Show's argument, so only 0 and 1 are valid; any other index throws before the
    /// dialog opens.
    /// </summary>
    private string[] titleList = { "称号を選んでください", "称号を選んでください" };

    public void Show(int index)
    {
        // Profile input stays off for as long as the dialog is open; HideInvoke turns it back on.
        titleProfile.Interactable(false);
        Frame.SetActive(true);
        titleText.text = titleList[index];
        StateType = (ACHIEVE_TYPE)index;
        // The x scale is reset to 0 and tweened to 0.5 over 0.2 s, so the dialog opens
        // horizontally.
        dialog.transform.localScale = new Vector3(0, dialog.transform.localScale.y, dialog.transform.localScale.z);
        iTween.ScaleTo(dialog, iTween.Hash("x", 0.5f, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad));
        dialog.SetActive(true);

        int tagRow = 0;
        int type = 0;
        int achieveindex = 0;
        int tagLength = 0;

        // achieveindex is the AchiveList row of the title currently held in this slot.
        if (StateType == ACHIEVE_TYPE.ACHIEVE1)
            achieveindex = onlineProfileUser.achieve1;
        if (StateType == ACHIEVE_TYPE.ACHIEVE2)
            achieveindex = onlineProfileUser.achieve2;

        bool found = false;

        // Length / 2 is the row count because each tag table has two columns, name and
        // requirement. Only column 0 is compared.
        for (int i = 0; i < OnlineUserData.AchiveTag0.Length / 2; i++)
        {
            if (OnlineUserData.AchiveTag0[i, 0] == OnlineUserData.AchiveList[achieveindex, 0])
            {
                type = 0;
                tagRow = i;
                found = true;
                // tagLength keeps the full element count (rows × 2) and is halved again when the
                // scroll limit is worked out.
                tagLength = OnlineUserData.AchiveTag0.Length;
                break;
            }
        }

        // Each table is searched only if the earlier ones failed; if none matches, type and
        // tagRow stay 0 and the first tab opens at the top.
        if (found == false)
        {
            for (int i = 0; i < OnlineUserData.AchiveTag1.Length / 2; i++)
            {
                if (OnlineUserData.AchiveTag1[i, 0] == OnlineUserData.AchiveList[achieveindex, 0])
                {
                    type = 1;
                    tagRow = i;
                    found = true;
                    tagLength = OnlineUserData.AchiveTag1.Length;
                    break;
                }
            }
            if (found == false)
            {
                for (int i = 0; i < OnlineUserData.AchiveTag2.Length / 2; i++)
                {
                    if (OnlineUserData.AchiveTag2[i, 0] == OnlineUserData.AchiveList[achieveindex, 0])
                    {
                        type = 2;
                        tagRow = i;
                        found = true;
                        tagLength = OnlineUserData.AchiveTag2.Length;
                        break;
                    }
                }
                if (found == false)
                {
                    for (int i = 0; i < OnlineUserData.AchiveTag3.Length / 2; i++)
                    {
                        if (OnlineUserData.AchiveTag3[i, 0] == OnlineUserData.AchiveList[achieveindex, 0])
                        {
                            type = 3;
                            tagRow = i;
                            found = true;
                            tagLength = OnlineUserData.AchiveTag3.Length;
                            break;
                        }
                    }
                    if (found == false)
                    {
                        for (int i = 0; i < OnlineUserData.AchiveTag4.Length / 2; i++)
                        {
                            if (OnlineUserData.AchiveTag4[i, 0] == OnlineUserData.AchiveList[achieveindex, 0])
                            {
                                type = 4;
                                tagRow = i;
                                found = true;
                                tagLength = OnlineUserData.AchiveTag4.Length;
                                break;
                            }
                        }
                    }
                }
            }
        }
        #region New用の処理
        // One flag per tab. Each new title is looked up in the tables in order, and `continue`
        // stops at the first table that contains it, so only that tab is flagged.
        bool[] tagFlgList = new bool[5];
        if (OnlineUserData.CheckNewAchieve() == true)
        {
            for (int i = 0; i < OnlineUserData.newAchieveList.Count; i++)
            {
                bool end = false;
                for (int j = 0; j < OnlineUserData.AchiveTag0.Length / 2; j++)
                {
                    if (OnlineUserData.AchiveTag0[j, 0] == OnlineUserData.AchiveList[OnlineUserData.newAchieveList[i], 0])
                    {
                        tagFlgList[0] = true;
                        end = true;
                        break;

                    }
                }
                if (end == true)
                    continue;

                for (int j = 0; j < OnlineUserData.AchiveTag1.Length / 2; j++)
                {
                    if (OnlineUserData.AchiveTag1[j, 0] == OnlineUserData.AchiveList[OnlineUserData.newAchieveList[i], 0])
                    {
                        tagFlgList[1] = true;
                        end = true;
                        break;
                    }
                }
                if (end == true)
                    continue;

                for (int j = 0; j < OnlineUserData.AchiveTag2.Length / 2; j++)
                {
                    if (OnlineUserData.AchiveTag2[j, 0] == OnlineUserData.AchiveList[OnlineUserData.newAchieveList[i], 0])
                    {
                        tagFlgList[2] = true;
                        end = true;
                        break;
                    }
                }
                if (end == true)
                    continue;

                for (int j = 0; j < OnlineUserData.AchiveTag3.Length / 2; j++)
                {
                    if (OnlineUserData.AchiveTag3[j, 0] == OnlineUserData.AchiveList[OnlineUserData.newAchieveList[i], 0])
                    {
                        tagFlgList[3] = true;
                        end = true;
                        break;
                    }
                }
                if (end == true)
                    continue;

                for (int j = 0; j < OnlineUserData.AchiveTag4.Length / 2; j++)
                {
                    if (OnlineUserData.AchiveTag4[j, 0] == OnlineUserData.AchiveList[OnlineUserData.newAchieveList[i], 0])
                    {
                        tagFlgList[4] = true;
                        end = true;
                        break;
                    }
                }
            }
        }

        // tagFlgList has five entries and tagList is read by the same index, so tagNewList must
        // not be longer than either of them.
        for (int i = 0; i < tagNewList.Length; i++)
        {
            Debug.Log("tagList:" + tagList[i]);
            if (tagFlgList[i] == true)
                tagNewList[i].text = "New";
            else
                tagNewList[i].text = string.Empty;
        }
        #endregion
        // Opens the tab that holds the current title. When no table matched, tab 0 opens.
        ChangeTag(type);

        // Rows are 95 units tall; the offset is capped so the list does not scroll past its end.
        // Example: tagRow 10 gives 1045; with 20 rows the limit is 95*20-400 = 1500, so 1045
        // stays and the final y is 1045+325-250 = 1120.
        float pos = tagRow * 95 + 95f;
        float rimit = 95f * (tagLength / 2) - 400;

        if (pos > rimit)
        {
            pos = rimit;
            Debug.Log("RIMIT");
        }

        pos += 325f;
        pos -= 250;

        // Only the opened tab's list is moved; the lists of the other tabs keep their positions.
        achieveList[type].transform.localPosition = new Vector3(achieveList[type].transform.localPosition.x, pos, achieveList[type].transform.localPosition.z);
    }

    /// <summary>
    /// Same opening tween as Show, but it grows the dialog to a full x scale of 1.
    /// </summary>
    private void ShowInvoke()
    {
        dialog.transform.localScale = new Vector3(0, dialog.transform.localScale.y, dialog.transform.localScale.z);
        iTween.ScaleTo(dialog, iTween.Hash("x", 1, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad));
        dialog.SetActive(true);
    }

    public void Hide()
    {
        // The button sound plays only when seInterval is 0 or less, and setting it to 0.2 keeps an
        // immediate second call silent.
        if (onlineProfileUser.seInterval <= 0)
        {
            SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01);
            onlineProfileUser.seInterval = 0.2f;
        }

        iTween.ScaleTo(dialog, iTween.Hash("x", 0, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad));
        // The frame disappears at once while the dialog is still shrinking.
        Frame.SetActive(false);

        // New marks are cleared on close, so the next opening flags only titles added after this
        // point.
        OnlineUserData.DeleteNewAchieve();

        // The 0.3 s delay outlasts the 0.2 s shrink tween, so the dialog is deactivated only after
        // it has fully closed.
        Invoke("HideInvoke", 0.3f);
    }

    public void HideInvoke()
    {
        dialog.SetActive(false);
        titleProfile.Interactable(true);
        // Destroys the whole picker, so every opening needs a fresh instance.
        Destroy(gameObject);
    }

    /// <summary>
    /// index is an AchiveList row, because rows pass curData. It is stored in the active slot
    /// before the dialog closes.
    /// </summary>
    public void ClickList(int index)
    {
        if (StateType == ACHIEVE_TYPE.ACHIEVE1)
            onlineProfileUser.SetAchieve1(index);
        if (StateType == ACHIEVE_TYPE.ACHIEVE2)
            onlineProfileUser.SetAchieve2(index);

        Hide();
    }

    public void ChangeTag(int index)
    {
        // scroll, tagObject and achieveList are indexed alongside tagList and must be at least as
        // long. The active tab is raised to y 10 and the others sit at 0.
        for (int i = 0; i < tagList.Length; i++)
        {
            // Stops leftover scroll inertia so switching tabs does not carry the motion over.
            scroll[i].StopMovement();
            if (i == index)
            {
                tagList[i].SetActive(true);
                tagObject[i].transform.localPosition = new Vector3(tagObject[i].transform.localPosition.x, 10, tagObject[i].transform.localPosition.z);
            }
            else
            {
                tagList[i].SetActive(false);
                tagObject[i].transform.localPosition = new Vector3(tagObject[i].transform.localPosition.x, 0, tagObject[i].transform.localPosition.z);
            }
        }

        TagType = (TAG_TYPE)index;

        // Rebinds the shown list to the chosen table and slot, which also resets its max row
        // count.
        achieveList[index].SetListType(StateType, TagType, onlineProfileUser);
    }
}
