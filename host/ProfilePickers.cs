// The profile window's pickers (prefabs OnlineProfileUser instantiates under its list parent): the title picker
// (OnlineAchieveList, five tabs of InfiniteScroll lists) and the word list (OnlineProfileList, used for the
// linking word).
using UnityEngine;
using UnityEngine.UI;
using static Host.SceneKit;

namespace Host
{
    public static class ProfilePickers
    {
        /// <summary>
        /// Both pickers use this 500 by 710 view with rows 80 high, so about 710 / 80 = 8.9 rows
        /// show at once.
        /// </summary>
        static readonly Vector2 ViewSize = new Vector2(500f, 710f);     // OnlineProfileList's view height
        const float RowHeight = 80f;
        /// <summary>
        /// Tabs sizes every per-tab array, and index i belongs to "Tab" + (i + 1): Tab1 passes 0 to
        /// ChangeTag and Tab5 passes 4.
        /// </summary>
        const int Tabs = 5;

        /// <summary>The title picker prefab: tabs "Tab1".."Tab5" (ChangeTag), rows "Title0".. (ClickAchieveButton), "Close" (Hide).</summary>
        public static OnlineAchieveList AchieveListPrefab()
        {
            OnlineAchieveList picker = Make<OnlineAchieveList>("AchievePicker");
            picker.ProfileColor = new[] { new Color(1f, 0.8f, 0.2f), Color.white, Color.gray };
            // Frame and Dialog are made inactive by the trailing false, like each window in
            // TitleScene.
            GameObject frame = Obj("Frame", picker.transform, false);
            GameObject dialog = Obj("Dialog", picker.transform, false);
            Transform d = dialog.transform;
            var tagList = new GameObject[Tabs];
            var tagObject = new GameObject[Tabs];
            var scrolls = new ScrollRect[Tabs];
            var lists = new OnlineSetAchieveList[Tabs];
            for (int i = 0; i < Tabs; i++)
            {
                // Each pass makes one tab's button, its TabList parent, its row prototype, its
                // list and its ScrollRect together, so entry i of every array belongs to the same
                // tab.
                tagObject[i] = BtnArg("Tab" + (i + 1), d, picker.gameObject, "ChangeTag", i).gameObject;
                tagList[i] = Obj("TabList" + (i + 1), d);
                // Each tab gets its own parentless row prototype. Its Button calls that row's
                // ClickAchieveButton, and its onlineAchieveList points back at the picker.
                OnlineAchieveBase row = Make<OnlineAchieveBase>("Title", null);
                Add<Button>(row.gameObject).onClick.AddListener(row.ClickAchieveButton);
                Fields(row, "onlineAchieveList", picker, "imageFrame", Add<Image>(row.gameObject),
                    "nameText", Txt("Name", row.transform), "requireText", Txt("Require", row.transform), "newText", Txt("New", row.transform));
                lists[i] = ScrollList<OnlineSetAchieveList>("Scroll", tagList[i].transform, row.gameObject, ViewSize, RowHeight, out scrolls[i]);
            }
            // The arrays are handed over in tab order, and tagNewList adds one "New" text under
            // each tab button in that same order.
            Fields(picker, "dialog", dialog, "Frame", frame, "achieveList", lists, "scroll", scrolls,
                "tagList", tagList, "tagObject", tagObject,
                "tagNewList", Many(Tabs, i => Txt("New", tagObject[i].transform)), "titleText", Txt("Heading", d));
            Btn("Close", d, picker.Hide);
            return Prefab(picker);
        }

        /// <summary>The word list prefab: rows "Word0".. (Click), "Close" (Hide).</summary>
        public static OnlineProfileList ProfileListPrefab()
        {
            OnlineProfileList picker = Make<OnlineProfileList>("WordPicker");
            picker.ProfileColor = new[] { new Color(1f, 0.8f, 0.2f), Color.white };
            GameObject frame = Obj("Frame", picker.transform, false);
            GameObject dialog = Obj("Dialog", picker.transform, false);
            // One parentless row prototype serves the whole list. It is wired like a title row but
            // calls Click.
            OnlineProfileBase row = Make<OnlineProfileBase>("Word", null);
            Add<Button>(row.gameObject).onClick.AddListener(row.Click);
            Fields(row, "onlineProfileList", picker, "imageFrame", Add<Image>(row.gameObject), "nameText", Txt("Name", row.transform));
            ScrollRect scroll;
            // With no tabs, the single list sits straight under Dialog.
            OnlineSetProfileList list = ScrollList<OnlineSetProfileList>("Scroll", dialog.transform, row.gameObject, ViewSize, RowHeight, out scroll);
            picker.scrollRect = scroll;
            Fields(picker, "dialog", dialog, "Frame", frame, "profileList", list, "titleText", Txt("Heading", dialog.transform));
            Btn("Close", dialog.transform, picker.Hide);
            return Prefab(picker);
        }
    }
}
