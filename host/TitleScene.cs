// The TITLE screen root "Scene_Title" with its windows, dialogs and buttons (named as the player sees them),
// wired to the handlers as the scene wires them (a button's onClick calls the window's public handler).
using UnityEngine;
using UnityEngine.UI;
using static Host.SceneKit;

namespace Host
{
    public static class TitleScene
    {
        /// <summary>Builds "Scene_Title" (active) and returns it.</summary>
        public static GameObject Build()
        {
            Scene_Title title = Make<Scene_Title>("Scene_Title");
            Transform root = title.transform;
            tk2dSprite background = Sprite("BackGround", root);
            tk2dSprite fadeFilter = Sprite("BackFadeFilter", root);
            // The fade filter starts as black at alpha 0, so it is invisible until its colour
            // changes.
            fadeFilter.color = new Color(0f, 0f, 0f, 0f);

            // Order matters here. The profile window must exist before BuildDialogList, which
            // finds its EditableDialog child by name, and the mini-game window must exist before
            // BuildConnect, which keeps it.
            TitleProfile profile = BuildProfile(title);
            OpenDialogList dialogs = BuildDialogList(title, profile);
            // One mini-game window object goes both to the connect window and to Scene_Title's
            // mMiniGameWindow.
            GameObject miniGame = MiniGameScene.BuildWindow(root);
            // C# evaluates these arguments left to right, so the remaining windows are built in
            // the listed order. All are inactive children of the root except the ranking window,
            // which is a parentless prefab.
            Fields(title,
                "mTitleWindow", BuildSelect(title, dialogs),
                "mProfileWindow", profile,
                "mConnectWindow", BuildConnect(title, miniGame),
                "mHelpWindow", BuildHelp(title),
                "mSettingWindow", BuildSetting(title),
                "mMessageWindow", BuildMessage(title),
                "mRateWindow", BuildRate(title),
                "mRankingWindowPrefab", BuildRankingPrefab(),
                "mMultiPlayWindow", BuildMultiPlay(title),
                "mMiniGameWindow", miniGame,
                "mBackFadeFilter", fadeFilter,
                "mBackGroundSprite", background);
            return title.gameObject;
        }

        /// <summary>A window object under the title root (inactive: Scene_Title.OnEnable picks the one shown).</summary>
        static T Window<T>(Scene_Title title, string name) where T : Component
        {
            // Every window is made inactive under the title root and given mSceneTitle. Fields
            // hands back the component it was given, so this returns it already typed.
            return Fields(Make<T>(name, title.transform, false), "mSceneTitle", title);
        }

        /// <summary>A pop-up's frame (scaled by the dialog).</summary>
        static GameObject Frame(Transform parent) { return Obj("Frame", parent); }

        static TitleSelect BuildSelect(Scene_Title title, OpenDialogList dialogs)
        {
            TitleSelect select = Window<TitleSelect>(title, "TitleWindow");
            Transform w = select.transform;
            // The no-access dialog has an active frame with a fixed retry message and a Fade
            // object beside the frame.
            NoAccessDialog noAccess = Make<NoAccessDialog>("NoAccessDialog", w);
            noAccess.frame = Frame(noAccess.transform);
            Txt("Message", noAccess.frame.transform, "通信環境の良い所で再度お試しください");
            noAccess.fadeObj = Obj("Fade", noAccess.transform);
            // The desk renderer arrays are given empty, and dialogList is the list BuildDialogList
            // made.
            Fields(select,
                "mTitleLogo_a", Sprite("LogoA", w), "mTitleLogo_b", Sprite("LogoB", w),
                "mSpeechBallon", Sprite("SpeechBalloon", w), "mCheckBallon", Sprite("CheckBalloon", w),
                "mFireParticle", Particle("FireParticle", w, false),
                "mFadeLogo", Sprite("FadeLogo", w), "mFlashColorFilter", Sprite("FlashFilter", w),
                "mDesk_V_Array", new MeshRenderer[0], "mDesk_S_Array", new MeshRenderer[0],
                "mNoAccessDialog", noAccess, "dialogList", dialogs);
            // Each button calls the matching public handler of TitleSelect, and Promo is wired to
            // ClickLormeRioButton.
            Btn("Battle", w, select.ClickBattleButton);
            Btn("Tournament", w, select.ClickTournamentButton);
            Btn("MultiPlay", w, select.ClickMultiPlayButton);
            Btn("Profile", w, select.ClickProfileButton);
            Btn("Settings", w, select.ClickSettingButton);
            Btn("Help", w, select.ClickHelpButton);
            Btn("Promo", w, select.ClickLormeRioButton);
            return select;
        }

        /// <summary>OpenDialogList beside the windows: the server dialog (VERSION, MESSAGE, ERROR) and the profile's
        /// editable dialog.</summary>
        static OpenDialogList BuildDialogList(Scene_Title title, TitleProfile profile)
        {
            OpenDialogList list = Make<OpenDialogList>("DialogList", title.transform);
            OnlineServerDialog server = Make<OnlineServerDialog>("ServerDialog", list.transform);
            Transform s = server.transform;
            // The pages' order is their index in the "dialog" array: 0 VERSION, 1 MESSAGE, 2
            // ERROR. All three start inactive.
            GameObject[] pages = { Obj("VersionDialog", s, false), Obj("MessageDialog", s, false), Obj("ErrorDialog", s, false) };
            Txt("Message", pages[0].transform, "新しいバージョンがあります");
            // The version page offers the store or a return to the title. The message page only
            // closes, and the error page only returns to the title.
            Btn("Store", pages[0].transform, server.ToMarket);
            Btn("ToTitle", pages[0].transform, server.ToTitle);
            // Only the message and error pages have Text objects kept on the server dialog, while
            // the version page's message is fixed.
            Text message = Txt("Message", pages[1].transform);
            Btn("OK", pages[1].transform, server.ClickHide);
            Text error = Txt("Message", pages[2].transform);
            Btn("ToTitle", pages[2].transform, server.ToTitle);
            // Fade is created active, while Frame is passed inactive.
            server.fade = Obj("Fade", s);
            Fields(server, "mSceneTitle", title, "dialog", pages, "message", message, "error", error, "Frame", Obj("Frame", s, false));
            list.serverDialog = server;
            // Transform.Find gives null when no child is named EditableDialog, and GetComponent on
            // that null throws. So BuildProfile must run first and keep that exact name.
            list.editableDialog = profile.transform.Find("EditableDialog").GetComponent<OnlineEditableDialog>();
            return list;
        }

        static TitleProfile BuildProfile(Scene_Title title)
        {
            TitleProfile profile = Window<TitleProfile>(title, "ProfileWindow");
            Transform w = profile.transform;
            // OnlineProfileUser shares the window's GameObject, and it and TitleProfile are later
            // given the same input, toggle and text objects.
            OnlineProfileUser user = Add<OnlineProfileUser>(profile.gameObject);
            InputField name = Input("Name", w);
            // The InputCheck sits on the name field's own object and reads that same field.
            InputCheck check = Fields(Add<InputCheck>(name.gameObject), "text", name);
            // Both listeners run when editing ends, in the order added: the InputCheck first, then
            // the user's NameCheck.
            name.onEndEdit.AddListener(_ => check.Check());
            name.onEndEdit.AddListener(_ => user.NameCheck());
            // The age field starts as "0".
            InputField age = Input("Age", w, "0");
            ToggleGroup gender = Make<ToggleGroup>("Gender", w);
            // The toggles map to ClickGenderToggleSelect indexes 0 (Boy) and 1 (Girl). Their
            // ToggleGroup allows one on at a time, and Boy starts on.
            Toggle boy = Tgl("Boy", gender.transform, _ => profile.ClickGenderToggleSelect(0));
            Toggle girl = Tgl("Girl", gender.transform, _ => profile.ClickGenderToggleSelect(1));
            boy.group = gender;
            girl.group = gender;
            boy.isOn = true;
            // The two title buttons open the title picker for slot 0 or 1. The link button opens
            // the word list, passing the ACHIEVELINK list type cast to int.
            Button achieve1 = Btn("Achieve1", w, () => user.ShowAchieveList(0));
            Button achieve2 = Btn("Achieve2", w, () => user.ShowAchieveList(1));
            Button link = Btn("AchieveLink", w, () => user.ShowList((int)OnlineProfileList.LIST_TYPE.ACHIEVELINK));
            // Each button's Text child is the label that both OnlineProfileUser and TitleProfile
            // are given for it.
            Text achieve1Text = Txt("Text", achieve1.transform), achieve2Text = Txt("Text", achieve2.transform), linkText = Txt("Text", link.transform);
            OnlineEditableDialog editable = Make<OnlineEditableDialog>("EditableDialog", w);
            GameObject frame = Obj("Frame", editable.transform, false);
            // Six inactive pages, Dialog0 to Dialog5, sit under an inactive frame, and the three
            // check texts sit under that frame too.
            Fields(editable, "mTitleProfile", profile, "dialog", Many(6, i => Obj("Dialog" + i, frame.transform, false)), "Frame", frame,
                "check_text", Txt("CheckText", frame.transform), "first_check_text", Txt("FirstCheckText", frame.transform),
                "no_text", Txt("NoText", frame.transform));
            // The pickers OnlineProfileUser instantiates sit on the list parent (localPosition zero), at the screen's centre.
            GameObject listParent = Obj("ListParent", w);
            listParent.transform.localPosition = ScreenCentre;
            // Both picker prefabs are built here, once per Build call, and stored on
            // OnlineProfileUser for instancing under listParent.
            Fields(user, "mTitleProfile", profile, "textName", name, "toggleBoy", boy, "toggleGirl", girl, "textAge", age,
                "textAchieve1", achieve1Text, "textAchieve2", achieve2Text, "textAchieveLink", linkText,
                "listParent", listParent,
                "onlineAchieveList", ProfilePickers.AchieveListPrefab(), "onlineProfileList", ProfilePickers.ProfileListPrefab());
            Fields(profile, "mOnlineProfileUser", user, "name", name, "boy", boy, "girl", girl, "age", age,
                "achieve1", achieve1, "achieve1_Text", achieve1Text, "achieve2", achieve2, "achieve2_Text", achieve2Text,
                "achieveLink", link, "achieveLink_Text", linkText,
                "rate_Text", Txt("Rate", w), "battleRecord_Text", Txt("Record", w), "editableDialog", editable);
            Btn("Register", w, profile.ClickEntry);
            Btn("Return", w, profile.ClickReturn);
            return profile;
        }

        static TitleBattleConnect BuildConnect(Scene_Title title, GameObject miniGame)
        {
            TitleBattleConnect connect = Window<TitleBattleConnect>(title, "ConnectWindow");
            Transform w = connect.transform;
            // The viewID is fixed from MainScene. Photon delivers a networked call to the view
            // with the same ID on each client, so every client must use the same value.
            Add<PhotonView>(connect.gameObject).viewID = MainScene.ViewTitleBattleConnect;
            OnlineAccessFailedDialog failed = Make<OnlineAccessFailedDialog>("AccessFailedDialog", w);
            GameObject dialog = Obj("Dialog", failed.transform, false);
            GameObject frame = Frame(dialog.transform);
            // This is a fixed failure message with an OK button that calls ClickHide.
            Txt("Message", frame.transform, "通信に失敗しました");
            Btn("OK", frame.transform, failed.ClickHide);
            Fields(failed, "dialog", dialog, "frame", frame);
            // mMiniGameWindow is the same object that Build gave Scene_Title.
            Fields(connect, "mMiniGameWindow", miniGame, "mStatusText", Mesh("Status", w), "mAccessFailedDialog", failed);
            Btn("Return", w, connect.ClickReturnButton);
            return connect;
        }

        static TitleHelp BuildHelp(Scene_Title title)
        {
            TitleHelp help = Window<TitleHelp>(title, "HelpWindow");
            Transform w = help.transform;
            // The help pages are pictures: blank placeholders.
            Fields(help, "mHelpPage", Many(3, i => Sprite("Page" + (i + 1), w, "help_" + (i + 1)).gameObject));
            Btn("Next", w, help.ClickNextButton);
            Btn("Close", w, help.ClickCloseButton);
            return help;
        }

        static TitleSetting BuildSetting(Scene_Title title)
        {
            TitleSetting setting = Window<TitleSetting>(title, "SettingWindow");
            Transform w = setting.transform;
            Button sound = Btn("Sound", w, setting.ClickSoundButton);
            // The sound button's Mesh label becomes mSoundText, and HotBalloon is a bare object
            // beside the buttons.
            Fields(setting, "mSoundText", Mesh("Label", sound.transform), "mHotBalloon", Obj("HotBalloon", w));
            Btn("Review", w, setting.ClickReviewButton);
            Btn("Share", w, setting.ClickSNSButton);
            Btn("Mail", w, setting.ClickMailButton);
            Btn("Message", w, setting.ClickMessageButton);
            Btn("Rate", w, setting.ClickRateGraphButton);
            Btn("Ranking", w, setting.ClickRankingButton);
            Btn("Help", w, setting.ClickHelpButton);
            Btn("Close", w, setting.ClickCloseButton);
            return setting;
        }

        static TitleMessage BuildMessage(Scene_Title title)
        {
            TitleMessage window = Window<TitleMessage>(title, "MessageWindow");
            Transform w = window.transform;
            // SendDialog and TextSizeDialog share one shape: an active frame, a Fade beside it and
            // a Mesh text inside the frame. Only SendDialog is pointed back at the window.
            SendDialog send = Make<SendDialog>("SendDialog", w);
            send.titleMessage = window;
            send.frame = Frame(send.transform);
            send.fade = Obj("Fade", send.transform);
            send.text = Mesh("Text", send.frame.transform);
            TextSizeDialog size = Make<TextSizeDialog>("TextSizeDialog", w);
            size.frame = Frame(size.transform);
            size.fade = Obj("Fade", size.transform);
            size.text = Mesh("Text", size.frame.transform);
            Fields(window, "mMessageInput", Input("MessageInput", w), "mSendDialog", send, "mTextSizeDialog", size);
            Btn("Send", w, window.ClickSendButton);
            Btn("Close", w, window.ClickCloseButton);
            return window;
        }

        /// <summary>The rate graph: one RateGauge per NiftyNetwork.fieldList bucket (22), each with its bar (a unit-wide
        /// placeholder that RateGauge scales to its width).</summary>
        static TitleRate BuildRate(Scene_Title title)
        {
            TitleRate rate = Window<TitleRate>(title, "RateWindow");
            Transform w = rate.transform;
            // Many builds one gauge per index in fieldList order, and each gauge is named after
            // its fieldList entry, so rateGaugeList follows the bucket order.
            rate.rateGaugeList = Many(NiftyNetwork.fieldList.Length, i =>
            {
                RateGauge gauge = Make<RateGauge>("Gauge" + NiftyNetwork.fieldList[i], w);
                // Fields hands the gauge back, so the lambda returns it with its bar already set.
                return Fields(gauge, "gaugeSprite", Sprite("Bar", gauge.transform, "rate_bar"));
            });
            rate.rateText = Mesh("MyRate", w);
            Btn("Close", w, rate.ClickCloseButton);
            return rate;
        }

        /// <summary>The ranking window prefab, instantiated under Scene_Title: a list (SetRanking + InfiniteScroll)
        /// whose row prototype (43.2 high) holds a RankBase. The list's viewport (the ScrollRect, about seven rows high)
        /// sits at the screen's centre; its content and rows are pivoted at their top, as InfiniteScroll asks.</summary>
        static TitleRanking BuildRankingPrefab()
        {
            TitleRanking ranking = Make<TitleRanking>("RankingWindow");
            Transform w = ranking.transform;
            GameObject list = Obj("List", w);
            ScrollRect scroll;
            SetRanking set = ScrollList<SetRanking>("Scroll", list.transform, BuildRankRow(), new Vector2(600f, 300f), 43.2f, out scroll);
            // The viewport is what moves to the centre, not the List object that holds it.
            scroll.transform.localPosition = ScreenCentre;
            // Horizontal scrolling is off, so the list moves only up and down.
            scroll.horizontal = false;
            // Top and Bottom are bare objects under List, beside the scroll view, given to
            // SetRanking.
            Fields(set, "topObj", Obj("Top", list.transform), "bottomObj", Obj("Bottom", list.transform));
            Fields(ranking, "loadText", Txt("Loading", w), "numText", Txt("MyRank", w), "rankingObj", list,
                "setRanking", set, "scrollRect", scroll, "imageDialog", Make<Image>("Dialog", w));
            Btn("Privacy", w, ranking.ClickPrivacyPolicy);
            Btn("Close", w, ranking.ClickCloseButton);
            return Prefab(ranking);
        }

        static GameObject BuildRankRow()
        {
            // Row is a bare parentless wrapper. The RankBase sits on its child Rank, together with
            // the CanvasGroup.
            GameObject row = Obj("Row");
            RankBase rank = Make<RankBase>("Rank", row.transform);
            Transform r = rank.transform;
            // The three medal sprites carry only the names rank_gold, rank_silver and rank_bronze,
            // with no texture given.
            Fields(rank, "imageFrame", Make<Image>("Frame", r), "numImage", Make<Image>("Medal", r),
                "numText", Txt("No", r), "nameText", Txt("Name", r), "rateText", Txt("Rate", r),
                "gold", new UnityEngine.Sprite { name = "rank_gold" }, "silver", new UnityEngine.Sprite { name = "rank_silver" },
                "bronze", new UnityEngine.Sprite { name = "rank_bronze" }, "canvasGroup", Add<CanvasGroup>(rank.gameObject));
            return row;
        }

        static TitleMultiPlay BuildMultiPlay(Scene_Title title)
        {
            TitleMultiPlay multi = Window<TitleMultiPlay>(title, "MultiPlayWindow");
            Transform w = multi.transform;
            MultiDialog dialog = Make<MultiDialog>("MultiDialog", w);
            dialog.frame = Frame(dialog.transform);
            // Both warnings start inactive inside the frame: the first asks for hiragana and the
            // second asks for a password.
            dialog.kanaObj = Txt("Kana", dialog.frame.transform, "ひらがなで入力してください", false).gameObject;
            dialog.noneObj = Txt("None", dialog.frame.transform, "合言葉を入力してください", false).gameObject;
            dialog.fadeObj = Obj("Fade", dialog.transform);
            Fields(multi, "mPasswordInput", Input("Password", w), "mMultiDialog", dialog);
            Btn("Battle", w, multi.ClickBattleButton);
            Btn("Return", w, multi.ClickReturnButton);
            return multi;
        }
    }
}
