// The prefabs src loads by path (Resources.Load, PhotonNetwork.Instantiate), each in its plainest working form,
// registered with Resources.Register; and the prefab-name tables of GlobalEraserManager and PhotonObjManager.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using static Host.SceneKit;

namespace Host
{
    public static class Prefabs
    {
        /// <summary>The desk of every stage (width along x, length along z); FieldSizeManager gets the same size.</summary>
        public const float DeskWidth = 1.6f, DeskLength = 2.8f;

        /// <summary>Size of an eraser's box.</summary>
        static readonly Vector3 EraserSize = new Vector3(0.2f, 0.1f, 0.3f);

        /// <summary>The field objects under StageObject/ (the names MainStageManager lists): small ones, then big
        /// ones, with the tag that picks their hit sound.</summary>
        static readonly string[,] SmallObjects =
        {
            { "Pen", "PlasticObj" }, { "Scissors", "MetalObj" }, { "Banana", "LightObj" }, { "Ruler", "PlasticObj" },
            { "Toy_Camero_car", "HeavyObj" }, { "Ski_Chara", "PlasticObj" }, { "Sushi_Maguro", "LightObj" },
            { "Sushi_Tamago", "LightObj" }, { "Toy_Camero_car2", "HeavyObj" }, { "Conpas", "MetalObj" },
        };
        static readonly string[,] BigObjects = { { "FudeBako", "WoodenObj" }, { "Note", "NormalObj" } };

        /// <summary>Registers every prefab (call inside a scene build, so no prefab ever wakes) and fills the name tables
        /// of the scene's GlobalEraserManager and PhotonObjManager.</summary>
        public static void Register(GlobalEraserManager tables, PhotonObjManager objects)
        {
            Resources.Register("DeathEffect", Particle("DeathEffect", null).gameObject);
            Resources.Register("AfterEffect", Particle("AfterEffect", null).gameObject);
            for (int i = 0; i < TitleBattleConnect.MAX_STAGE_NO; i++) Resources.Register("StageObj_" + i, Stage(i));
            foreach (KeyValuePair<string, string> e in ErasersByPath(tables)) Resources.Register(e.Key, Eraser(e.Value));
            for (int i = 0; i < SmallObjects.GetLength(0); i++)
                Resources.Register("StageObject/" + SmallObjects[i, 0], FieldObject(SmallObjects[i, 0], SmallObjects[i, 1], new Vector3(0.3f, 0.06f, 0.06f), 0.05f));
            for (int i = 0; i < BigObjects.GetLength(0); i++)
                Resources.Register("StageObject/" + BigObjects[i, 0], FieldObject(BigObjects[i, 0], BigObjects[i, 1], new Vector3(0.5f, 0.1f, 0.35f), 0.3f));
            Resources.Register("Direction/StartDirection", StartDirection());
            Resources.Register("UI/OnlineUIAnchor", OnlineUI());
            Resources.Register("UI/OnlineResultAnchor", OnlineResult());
            Resources.Register("BattleResult", BattleResultScreen());
            Resources.Register("MiniGameStartDirection", MiniGameStartDirection());
            Resources.Register("UI/PauseSingleMenuAnchor", PauseMenu("PauseSingleMenuAnchor"));
            Resources.Register("UI/PauseMulitiMenuAnchor", PauseMenu("PauseMulitiMenuAnchor"));
            Resources.Register("Direction/EndlessNextStage", NextStage());
            Resources.Register("UI/ResultEndlessFailedAnchor", EndlessFailed());
            FillTables(tables, objects);
        }

        // ---- the name tables ----

        static int[] Ints(GlobalEraserManager m, string field)
        {
            return (int[])typeof(GlobalEraserManager).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(m);
        }

        static string Category(GlobalEraserManager m, int no)
        {
            if (System.Array.IndexOf(Ints(m, "SPECIAL_ERASER_NO"), no) >= 0) return "Special";
            if (System.Array.IndexOf(Ints(m, "DELUXE_ERASER_NO"), no) >= 0) return "Deluxe";
            return "Normal";
        }

        static string PrefabName(GlobalEraserManager m, int no, bool color)
        {
            return Category(m, no) + "_" + no.ToString("000") + (color ? "_Color" : "");
        }

        static string PathOf(string prefabName)
        {
            return "Eraser/" + prefabName.Substring(0, prefabName.IndexOf('_')) + "/" + prefabName;
        }

        /// <summary>Resources path -> prefab name of every eraser: eraser numbers 0 .. MAX_ERASER_NO-1 (the rows of
        /// PuckStatusManager's table) and the colour variants GlobalEraserManager lists, each under
        /// Eraser/Normal|Special|Deluxe by GlobalEraserManager's category lists. Prefab names carry the category
        /// ("Normal_000") as GlobalEraserManager.GetEraser expects.</summary>
        static Dictionary<string, string> ErasersByPath(GlobalEraserManager m)
        {
            var d = new Dictionary<string, string>();
            for (int no = 0; no < TitleBattleConnect.MAX_ERASER_NO; no++) d[PathOf(PrefabName(m, no, false))] = PrefabName(m, no, false);
            foreach (int no in Ints(m, "differentColorEraserNo")) d[PathOf(PrefabName(m, no, true))] = PrefabName(m, no, true);
            return d;
        }

        /// <summary>Fills the scene's GlobalEraserManager (prefab names; Photon names = Resources paths, "none" when an
        /// eraser has no colour variant) and PhotonObjManager (the small and big field objects' Photon names).</summary>
        static void FillTables(GlobalEraserManager eraser, PhotonObjManager objects)
        {
            int n = TitleBattleConnect.MAX_ERASER_NO;
            int[] colorNo = Ints(eraser, "differentColorEraserNo");
            Fields(eraser,
                "eraserPrefabName", Many(n, i => PrefabName(eraser, i, false)),
                "differentColorEraserPrefabName", Many(colorNo.Length, i => PrefabName(eraser, colorNo[i], true)));
            eraser.eraserName = Many(n, i => PathOf(PrefabName(eraser, i, false)));
            eraser.eraserNameColor = Many(n, i => System.Array.IndexOf(colorNo, i) >= 0 ? PathOf(PrefabName(eraser, i, true)) : "none");
            objects.mCreateSmallObjPrefName = Many(SmallObjects.GetLength(0), i => "StageObject/" + SmallObjects[i, 0]);
            objects.mCreateBigObjPrefName = Many(BigObjects.GetLength(0), i => "StageObject/" + BigObjects[i, 0]);
        }

        // ---- networked pieces ----

        /// <summary>What the battle's and the mini game's erasers share: Rigidbody + BoxCollider, the model, and T
        /// (MainObjectEraser or MiniGameObjectEraser) with its three effects.</summary>
        static T EraserBody<T>(string name) where T : Component
        {
            GameObject go = Obj(name, null);
            go.AddComponent<Rigidbody>().mass = 0.1f;
            go.AddComponent<BoxCollider>().size = EraserSize;
            Obj("Model", go.transform).AddComponent<MeshRenderer>();
            return Fields(go.AddComponent<T>(), "mCrashWaveEffect", Particle("CrashWaveEffect", go.transform),
                "mApperEffect", Particle("ApperEffect", go.transform), "mTurnEffect", Particle("TurnEffect", go.transform, false));
        }

        /// <summary>An eraser: tag TargetPack, the shared body with MainObjectEraser and its trail, PhotonView +
        /// PhotonTransformView (MainObjectEraser.Init needs the latter).</summary>
        static GameObject Eraser(string name)
        {
            MainObjectEraser eraser = EraserBody<MainObjectEraser>(name);
            GameObject go = eraser.gameObject;
            go.tag = "TargetPack";
            eraser.mTrailEffect = new[] { Obj("Trail", go.transform, false) };
            go.AddComponent<PhotonView>();
            go.AddComponent<PhotonTransformView>();
            return go;
        }

        /// <summary>A field object: MainNormalObject (one material, one model), Rigidbody, BoxCollider, PhotonView,
        /// PhotonTransformView; the tag picks its hit sound.</summary>
        static GameObject FieldObject(string name, string tag, Vector3 size, float mass)
        {
            GameObject go = Obj(name, null);
            go.tag = tag;
            go.AddComponent<Rigidbody>().mass = mass;
            go.AddComponent<BoxCollider>().size = size;
            GameObject model = Obj("Model", go.transform);
            model.AddComponent<MeshRenderer>();
            MainNormalObject obj = go.AddComponent<MainNormalObject>();
            obj.mObject = new[] { model };
            obj.mObjectMaterial = new[] { new Material { name = name } };
            go.AddComponent<PhotonView>();
            go.AddComponent<PhotonTransformView>();
            return go;
        }

        // ---- the stage ----

        /// <summary>StageObj_N: Main_Stage with the two players' spawn anchors (player 1 at the near end facing the
        /// far one), the desk (a box tagged Field, top at y 0) and GoalCheck trigger volumes around its edges.</summary>
        static GameObject Stage(int no)
        {
            Main_Stage stage = Make<Main_Stage>("StageObj_" + no);
            Transform t = stage.transform;
            float y = EraserSize.y * 0.5f + 0.01f, z = DeskLength * 0.5f - 0.5f;
            Transform p1 = Obj("Player1Anchor", t).transform, p2 = Obj("Player2Anchor", t).transform;
            p1.localPosition = new Vector3(0f, y, -z);
            p2.localPosition = new Vector3(0f, y, z);
            p2.localEulerAngles = new Vector3(0f, 180f, 0f);
            stage.createAnchor2Player = new[] { p1, p2 };
            stage.createAnchorSingleMode = new[] { p1, p2 };

            GameObject desk = Obj("Desk", t);
            desk.tag = "Field";
            BoxCollider top = desk.AddComponent<BoxCollider>();
            top.size = new Vector3(DeskWidth, 0.2f, DeskLength);
            top.center = new Vector3(0f, -0.1f, 0f);
            desk.AddComponent<MeshRenderer>();
            Fields(stage, "deskObject", new[] { desk });

            // Beyond each edge out to the floor's edge, from just under the desk top down to 2 below it: the other
            // process's copy of a flicked piece moves by synced positions (10 a second), so it must land in the volume.
            float w = DeskWidth * 0.5f, l = DeskLength * 0.5f, d = 20f;
            Goal("GoalLeft", t, new Vector3(-w - d * 0.5f, -1.05f, 0f), new Vector3(d, 2f, DeskLength + 2f * d));
            Goal("GoalRight", t, new Vector3(w + d * 0.5f, -1.05f, 0f), new Vector3(d, 2f, DeskLength + 2f * d));
            Goal("GoalNear", t, new Vector3(0f, -1.05f, -l - d * 0.5f), new Vector3(DeskWidth, 2f, d));
            Goal("GoalFar", t, new Vector3(0f, -1.05f, l + d * 0.5f), new Vector3(DeskWidth, 2f, d));
            return stage.gameObject;
        }

        static void Goal(string name, Transform parent, Vector3 at, Vector3 size)
        {
            GameObject go = Obj(name, parent);
            go.tag = "GoalCheck";
            go.transform.localPosition = at;
            BoxCollider box = go.AddComponent<BoxCollider>();
            box.size = size;
            box.isTrigger = true;
        }

        // ---- the battle's directions and screens ----

        /// <summary>Direction/StartDirection: GameStart with the falling start texts (each with a Rigidbody and a
        /// collider, tag StartText), the two erasers that knock them away (GameStartEraser on a trigger) and the
        /// crash effect.</summary>
        static GameObject StartDirection()
        {
            GameStart start = Make<GameStart>("StartDirection");
            Transform t = start.transform;
            string[] texts = { "start_text_0", "start_text_1", "start_text_2" };
            start.mStartText = Many(texts.Length, i =>
            {
                tk2dSpriteController c = Ctl("StartText" + i, t, texts[i]);
                c.gameObject.tag = "StartText";
                c.transform.localPosition = new Vector3(-100f + 100f * i, 0f, 0f);
                c.gameObject.AddComponent<Rigidbody>().useGravity = false;
                c.gameObject.AddComponent<BoxCollider>().size = new Vector3(90f, 90f, 10f);
                return c;
            });
            start.mStartEraser = Many(2, i =>
            {
                tk2dSpriteController c = Ctl("StartEraser" + i, t, "start_eraser_" + i);
                c.transform.localPosition = new Vector3(i == 0 ? 300f : -300f, 0f, 0f);
                c.gameObject.AddComponent<GameStartEraser>();
                BoxCollider box = c.gameObject.AddComponent<BoxCollider>();
                box.size = new Vector3(60f, 60f, 10f);
                box.isTrigger = true;
                c.gameObject.AddComponent<Rigidbody>().isKinematic = true;
                return c;
            });
            start.crashEffect = new[] { Ctl("CrashEffect", t, "crash_effect", false) };
            return start.gameObject;
        }

        /// <summary>UI/OnlineUIAnchor: OnlineUIManager with the children it finds by name.</summary>
        static GameObject OnlineUI()
        {
            OnlineUIManager ui = Make<OnlineUIManager>("OnlineUIAnchor");
            Transform t = ui.transform;
            GameObject turn = Obj("TurnCutIn", t, false);
            Ctl("CutIn", turn.transform, "turn_cutin_0");
            GameObject enemy = Obj("RivalNamePlate", t, false);
            Mesh("RivalName", enemy.transform);
            Mesh("Achieve", enemy.transform);
            GameObject me = Obj("MyNamePlate", t, false);
            Mesh("MyName", me.transform);
            Mesh("Achieve", me.transform);
            GameObject word = Obj("Word", t);
            for (int i = 0; i < 2; i++) Mesh("Text", Sprite("WordBubble_" + i, word.transform, "word_bubble", false).transform);
            GameObject round = Obj("RoundCutIn", t);
            tk2dSpriteController frame = Ctl("RoundFrame", round.transform, "round_frame");
            frame.transform.localScale = new Vector3(1f, 0f, 1f);
            Ctl("RoundValue", frame.transform, "round_1");
            Ctl("RoundText", frame.transform, "round_text");
            Ctl("RoundFinal", frame.transform, "round_final", false);
            Fields(ui, "turnCutInObj", turn, "enemyNameObj", enemy, "myNameObj", me, "wordObj", word,
                "roundCutInObj", round, "finalRoundObj", Obj("FinalRound", round.transform, false));
            return ui.gameObject;
        }

        /// <summary>UI/OnlineResultAnchor: the result picture at Back/ResultTex (sprite "result_" + winner).</summary>
        static GameObject OnlineResult()
        {
            GameObject root = Obj("OnlineResultAnchor", null, false);
            Sprite("ResultTex", Sprite("Back", root.transform, "result_back").transform);
            return root;
        }

        /// <summary>BattleResult (root active): frame, backgrounds, win/lose/draw pictures and effects, the record's
        /// digits (4 each), the streak, the review dialog, and the result buttons.</summary>
        static GameObject BattleResultScreen()
        {
            BattleResult result = Make<BattleResult>("BattleResult");
            Transform t = result.transform;
            GameObject frame = Obj("Frame", t);
            Transform f = frame.transform;
            Transform rate = Obj("Rate", f).transform, win = Obj("Win", f).transform, lose = Obj("Lose", f).transform;
            Fields(result, "mFrame", frame,
                "mBackGround", Sprite("BackGround", t, "result_bg").gameObject,
                "mBackGround_Mspo", Sprite("BackGroundMspo", t, "result_bg_mspo", false).gameObject,
                "mWinSprite", Sprite("WinPicture", f, "result_win"), "mWinEffect", Particle("WinEffect", f),
                "mLoseSprite", Sprite("LosePicture", f, "result_lose"), "mLoseEffect", Particle("LoseEffect", f),
                "mDrawSprite", Sprite("DrawPicture", f, "result_draw"), "mDrawEffect", Particle("DrawEffect", f),
                "mRateText", Many(4, i => Mesh("Digit" + i, rate, "0")),
                "mWinText", Many(4, i => Mesh("Digit" + i, win, "0")),
                "mLoseText", Many(4, i => Mesh("Digit" + i, lose, "0")),
                "mStreakText", Mesh("Streak", f));
            Btn("Retry", f, result.ClickRetryButton);
            Btn("Title", f, result.ClickReturnButton);
            Btn("Replay", f, result.ClickRepryButton);
            Btn("Share", f, result.ClickSNSButton);
            ReviewDialog review = Make<ReviewDialog>("ReviewDialog", t);
            review.frame = Obj("Frame", review.transform);
            review.fade = Obj("Fade", review.transform);
            Txt("Message", review.frame.transform, "レビューをお願いします");
            Btn("Yes", review.frame.transform, review.ClickYes);
            Btn("No", review.frame.transform, review.ClickNo);
            result.reviewDialog = review;
            return result.gameObject;
        }

        /// <summary>The point banner CutInManager copies (a prefab kept by reference, not by path).</summary>
        public static PointAddDialog PointAdd()
        {
            PointAddDialog dialog = Make<PointAddDialog>("PointAddDialog");
            Fields(dialog, "mText", Mesh("Text", dialog.transform));
            return Prefab(dialog);
        }

        // ---- the practice mini game ----

        /// <summary>The field objects' names (without the StageObject/ folder), as MiniGameStageManager lists them.</summary>
        public static string[] FieldObjectNames()
        {
            var names = new List<string>();
            for (int i = 0; i < SmallObjects.GetLength(0); i++) names.Add(SmallObjects[i, 0]);
            for (int i = 0; i < BigObjects.GetLength(0); i++) names.Add(BigObjects[i, 0]);
            return names.ToArray();
        }

        /// <summary>The mini game's eraser (kept by reference): the shared body with MiniGameObjectEraser.</summary>
        public static MiniGameObjectEraser MiniGameEraser() { return Prefab(EraserBody<MiniGameObjectEraser>("MiniGameEraser")); }

        /// <summary>The mini game's desk (kept by reference): the same desk as StageObj_N, with the two single-mode
        /// spawn anchors.</summary>
        public static GameObject MiniGameStage()
        {
            GameObject stage = Stage(0);
            stage.name = "MiniGameStage";
            EngineHost.MakePrefab(stage);
            return stage;
        }

        /// <summary>One language's help (kept by reference): HelpManager with its pages, blank picture placeholders
        /// that Scene_Help shows one at a time.</summary>
        public static HelpManager HelpPages(string name)
        {
            HelpManager help = Make<HelpManager>(name);
            help.mHelpList = Many(3, i => Sprite("Page" + (i + 1), help.transform, "help_" + (i + 1), false).gameObject);
            return Prefab(help);
        }

        /// <summary>MiniGameStartDirection: MiniGame_Start with two start texts and the two start erasers.</summary>
        static GameObject MiniGameStartDirection()
        {
            MiniGame_Start start = Make<MiniGame_Start>("MiniGameStartDirection");
            Transform t = start.transform;
            start.mStartText = Many(2, i => Ctl("StartText" + i, t, "start_text_" + i));
            start.mStartEraser = Many(2, i => Ctl("StartEraser" + i, t, "start_eraser_" + i));
            start.crashEffect = new[] { Ctl("CrashEffect", t, "crash_effect", false) };
            return start.gameObject;
        }

        /// <summary>The pause menu (PauseMenuManager) with its buttons; the sound button shows the sound state.</summary>
        static GameObject PauseMenu(string name)
        {
            PauseMenuManager menu = Make<PauseMenuManager>(name);
            Transform t = menu.transform;
            Tk2dCtlBtn("Resume", t, menu.ClickResumeButton);
            Tk2dCtlBtn("Retry", t, menu.ClickRetryButton);
            Tk2dCtlBtn("Help", t, menu.ClickHelpButton);
            menu.mSoundButton = Tk2dCtlBtn("Sound", t, menu.ClickSoundButton);
            Tk2dCtlBtn("Title", t, menu.ClickTitleButton);
            menu.mSaveAnchor = Obj("SaveAnchor", t, false);
            menu.mSaveButton = Tk2dCtlBtn("Save", menu.mSaveAnchor.transform, menu.ClickSaveButton);
            menu.mEndlessStageMax = Number("BestStage", t);
            menu.mEndlessStageNum = Number("NowStage", t);
            return menu.gameObject;
        }

        /// <summary>Direction/EndlessNextStage: the "NEXT STAGE n" banner and the boss WARNING.</summary>
        static GameObject NextStage()
        {
            EndlessNextStage next = Make<EndlessNextStage>("EndlessNextStage");
            Transform t = next.transform;
            next.mMoveAnhor = Obj("Move", t).transform;
            Transform m = next.mMoveAnhor;
            next.mNextText = Many(2, i => Mesh("NextText" + i, m, "NEXT STAGE"));
            next.mStageNum = Many(2, i => Number("StageNum" + i, m));
            next.mAreaBack = Ctl("AreaBack", m, "area_back");
            next.mAreaTextAnchor = Obj("AreaTextAnchor", t).transform;
            next.mStageNumAnchor = Obj("StageNumAnchor", t).transform;
            next.mWarningText = Ctl("WarningText", t, "warning_text");
            next.mWarningBack = Ctl("WarningBack", t, "warning_back");
            next.mWarningFrame = Many(2, i => Ctl("WarningFrame" + i, t, "warning_frame"));
            next.mWarningFrameAnchor = Many(2, i => Obj("WarningFrameAnchor" + i, t).transform);
            return next.gameObject;
        }

        /// <summary>UI/ResultEndlessFailedAnchor: the endless result (layout slot 0 of 2) with its buttons.</summary>
        static GameObject EndlessFailed()
        {
            ResultEndlessFailedManager result = Make<ResultEndlessFailedManager>("ResultEndlessFailedAnchor");
            Transform t = result.transform;
            GameObject[] layouts = Many(2, i => Obj("Layout" + i, t, i == 0));
            Transform l = layouts[0].transform;
            result.mTextNewRecord = new[] { Ctl("NewRecord", l, "new_record", false) };
            result.mHanamaru = new[] { Ctl("Hanamaru", l, "hanamaru", false) };
            result.mConfettiEffect = new[] { Particle("Confetti", l, false).gameObject };
            result.mNowStageNum = new[] { Number("NowStage", l) };
            result.mMaxStageNum = new[] { Number("BestStage", l) };
            result.mGetPointNum = new[] { Number("Points", l, 4) };
            Fields(result, "resultObjectAnchor", layouts);
            Tk2dCtlBtn("Title", l, result.ClickTitleButton);
            Tk2dCtlBtn("Retry", l, result.ClickRetryButton);
            Tk2dCtlBtn("MovieAd", l, result.ClickMovieAdButton);
            Tk2dCtlBtn("Twitter", l, result.ClickTwitterButton);
            Tk2dCtlBtn("Line", l, result.ClickLineButton);
            return result.gameObject;
        }
    }
}
