// The MAIN screen root "Scene_Main" (the 1-vs-1 online battle), inactive until SceneManager switches to it:
// Scene_Main with the battle's managers (MainEraserManager, MainStageManager, Main3DObjectManger,
// MainScreenManager, IconMessageManager, StrikeCutIn, CutInManager, DirectionDeleteEffect ...), the stage camera,
// and the buttons a player presses in the battle, wired to their handlers as the scene wires them.
using UnityEngine;
using static Host.SceneKit;

namespace Host
{
    public static class BattleScene
    {
        /// <summary>PhotonView ids of the battle's scene objects (the same in every process; MainScene's are 1-3).</summary>
        public const int ViewSceneMain = 4, ViewMainEraserManager = 5;

        /// <summary>Height of the stage: MainObjectEraser.StateStopCheck shows the turn cut-in only while every
        /// eraser is above y 658.6, so the desk stands above that.</summary>
        public const float StageY = 700f;

        /// <summary>Builds the MAIN root "Scene_Main" (inactive) and returns it.</summary>
        public static GameObject Build()
        {

            Scene_Main scene = Make<Scene_Main>("Scene_Main", null, false);
            Transform root = scene.transform;
            Add<PhotonView>(scene.gameObject).viewID = ViewSceneMain;

            // The stage: MainStageManager (its transform is where the desk prefab StageObj_N is put), the
            // perspective stage camera looking down, the field sizes, and the floor under the desk.
            MainStageManager stage = Make<MainStageManager>("MainStageManager", root);
            stage.transform.position = new Vector3(0f, StageY, 0f);
            Camera stageCamera = StageCamera(stage);
            BuildFloor(root);

            Main3DObjectManger objects = Make<Main3DObjectManger>("Main3DObjectManger", root);
            objects.mStageManager = stage;
            objects.m3DCamera = stageCamera;
            objects.mFieldBackGround = new GameObject[0];

            // The rival AI's table (only GetMassCorrection is read in MAIN), at the desk centre.
            OnlineEnemyArtificialIntelligence ai = Make<OnlineEnemyArtificialIntelligence>("EnemyAI", root);
            ai.transform.position = stage.transform.position;

            Transform ui = Obj("UIAnchor", root).transform;
            GameObject screen = Obj("MainScreen", root);
            MainScreenManager screenManager = BuildScreen(screen.transform);
            // Beside the main screen, not under it: the main screen is hidden before BattleResult finds this by name.
            BuildIconMessages(root);

            MainEraserManager eraserManager = Make<MainEraserManager>("MainEraserManager", root);
            Add<PhotonView>(eraserManager.gameObject).viewID = ViewMainEraserManager;
            BuildEraserManager(eraserManager, scene, stage, ai, screen.transform, screenManager);

            BuildCutIns(root);

            // The battle's buttons (tk2d buttons on the main screen).
            tk2dButtonController pause = Tk2dCtlBtn("Pause", screen.transform, scene.ClickMenuButton);
            tk2dButtonController shot = Tk2dCtlBtn("ScreenShot", screen.transform, scene.ClickScreenShotButton);

            GameObject backFade = Obj("BackFade", root, false);
            GameObject accessFailed = Obj("AccessFailedDialog", ui, false);
            Fields(scene, "mMain3DObjectManger", objects, "mMainStageManager", stage, "mMainScreenObject", screen,
                "mUIAnchor", ui, "mBackFade", backFade, "mAccessFailedDialog", accessFailed,
                "mPauseBtn", pause, "mScreenShotBtn", shot);
            return scene.gameObject;
        }

        /// <summary>The stage camera under the stage manager (perspective, looking down) and the manager's field sizes
        /// (FieldSizeManager) and desk materials, for the battle's and the mini game's stage managers alike.</summary>
        internal static Camera StageCamera(MonoBehaviour stage)
        {
            Camera camera = Make<Camera>("StageCamera", stage.transform);
            camera.fieldOfView = Define.CAMERA_DEF_SIZE;
            camera.transform.localEulerAngles = new Vector3(89.98f, 0f, 0f);
            FieldSizeManager fieldSize = Make<FieldSizeManager>("FieldSize", stage.transform);
            Fields(fieldSize, "mFieldSizeData", Many(5, i => new Vector3(Prefabs.DeskWidth, 0f, Prefabs.DeskLength)));
            Fields(stage, "mFieldSizeManager", fieldSize, "mDeskMaterial", Many(2, i => new Material { name = "desk_" + i }), "mStageCamera", camera);
            return camera;
        }

        /// <summary>The room's floor below the desk (tag "Floor": MainNormalObject counts an object pushed onto it).</summary>
        static void BuildFloor(Transform root)
        {
            GameObject floor = Obj("Floor", root);
            floor.tag = "Floor";
            floor.transform.position = new Vector3(0f, StageY - 3f, 0f);
            BoxCollider box = floor.AddComponent<BoxCollider>();
            box.size = new Vector3(40f, 1f, 40f);
            box.center = new Vector3(0f, -0.5f, 0f);
            floor.AddComponent<MeshRenderer>();
            Fields(floor.AddComponent<FloorManager>(), "floorMaterial",
                Many(2, i => new Material { name = "floor_" + i }));
        }

        /// <summary>MainScreenManager on the main screen: turn icons, the two word slots (a sprite with a sprite
        /// child each), the turn cut-in, the name plates with VS, the turn timer and the area number.</summary>
        static MainScreenManager BuildScreen(Transform screen)
        {
            MainScreenManager m = Make<MainScreenManager>("MainScreenManager", screen);
            Transform s = m.transform;
            m.mTurnObj = new[] { Sprite("MyTurnIcon", s, "turn_icon_0", false).gameObject, Sprite("RivalTurnIcon", s, "turn_icon_1", false).gameObject };
            m.mWordAnchor = Obj("WordAnchor", s);
            m.mWordObj = new GameObject[2];
            m.mWordText = new tk2dSprite[2];
            for (int i = 0; i < 2; i++)
            {
                m.mWordObj[i] = Sprite(i == 0 ? "MyWord" : "RivalWord", m.mWordAnchor.transform, "word_frame", false).gameObject;
                m.mWordText[i] = Sprite("Word", m.mWordObj[i].transform);
            }
            m.mAreaTextAnchor = Obj("AreaText", s, false);
            m.mAreaNum = Number("AreaNum", m.mAreaTextAnchor.transform);
            m.mTurnCutInObj = Obj("TurnCutIn", s, false);
            m.mTurnBackSprite = Make<tk2dSlicedSprite>("Underlay", m.mTurnCutInObj.transform);
            m.mTurnPlayerSprite = Sprite("Turn", m.mTurnCutInObj.transform);
            m.mNoStockObj = new GameObject[0];
            m.mPlayerIconObj = new GameObject[0];
            m.mMaxStockIconObj = Sprite("MaxStock", s, "max_stock", false).gameObject;
            GameObject me = Obj("MyPlate", s), rival = Obj("RivalPlate", s);
            m.myNameText = Mesh("Name", me.transform);
            m.myAchieveText = Mesh("Achieve", me.transform);
            m.rivalNameText = Mesh("Name", rival.transform);
            m.rivalAchieveText = Mesh("Achieve", rival.transform);
            m.mUserDataObj = new[] { me, rival };
            m.vsObj = Sprite("VS", s, "vs").gameObject;
            m.timeObj = Sprite("Timer", s, "time_frame").gameObject;
            return m;
        }

        /// <summary>The emote icons: an active object named exactly "IconMessageManager" (BattleResult finds it by
        /// name) with the four icon buttons and the two places the icons show (own side, rival's side).</summary>
        static void BuildIconMessages(Transform root)
        {
            IconMessageManager icons = Make<IconMessageManager>("IconMessageManager", root);
            Add<PhotonView>(icons.gameObject).viewID = MainScene.ViewIconMessageManager;
            Transform t = icons.transform;
            for (int i = 0; i < 4; i++) Tk2dBtn("Icon" + (i + 1), t, icons.gameObject, "ClickIcon" + (i + 1));
            Fields(icons, "mIconSprite", new[] { Sprite("MyIcon", t, null, false), Sprite("RivalIcon", t, null, false) });
        }

        static void BuildEraserManager(MainEraserManager m, Scene_Main scene, MainStageManager stage,
            OnlineEnemyArtificialIntelligence ai, Transform screen, MainScreenManager screenManager)
        {
            Transform t = m.transform;
            m.sceneMain = scene;
            // Stock icons: 4 players x 5 (Start reads all five; it and InitStockEraser switch only index [0]).
            Transform stock = Obj("Stock", screen).transform;
            GameObject[][] stocks = new GameObject[4][];
            for (int p = 0; p < 4; p++)
            {
                Transform row = Obj("Player" + (p + 1), stock).transform;
                // Only the first of each row is on at the start (MainEraserManager shows the others as stock grows).
                stocks[p] = Many(5, i => Sprite("Stock" + i, row, "stock_icon", i == 0).gameObject);
            }
            m.mStockEraserObj0 = stocks[0];
            m.mStockEraserObj1 = stocks[1];
            m.mStockEraserObj2 = stocks[2];
            m.mStockEraserObj3 = stocks[3];
            m.mPuckArrow = Ctl("PuckArrow", screen, "arrow", false);
            m.mEnemyArrow = Ctl("EnemyArrow", screen, "arrow", false);
            // The turn timer "N秒" inside the timer plate (the plate pulses when time runs short).
            m.turnScaleObj = screenManager.timeObj;
            m.timeText = Mesh("Time", screenManager.timeObj.transform);
            m.mStockMoveEffect = Particle("StockMoveEffect", t, false);
            m.mStockEffect = Particle("StockEffect", t, false);
            m.mStockEffectMoveAnchor = Obj("StockEffectAnchor", stock).transform;
            m.mTargetDirAnchor = Obj("TargetDirAnchor", t).transform;
            m.mTouchAreaObj = Many(2, i => Obj("TouchArea" + i, screen));
            m.mPuckTexture = new Texture[0];
            m.mMainStageManager = stage;
            m.mArtificialIntelligence = ai;
            Fields(m, "mStageManager", stage);

            RivalDisconnectDialog dialog = Make<RivalDisconnectDialog>("RivalDisconnectDialog", screen);
            dialog.frame = Obj("Frame", dialog.transform);
            dialog.rivalDis = Txt("RivalDisconnected", dialog.frame.transform, "相手の通信が切断されました", false).gameObject;
            dialog.myDis = Txt("MyDisconnected", dialog.frame.transform, "通信が切断されました", false).gameObject;
            m.rivalDisconnectDialog = dialog;
        }

        /// <summary>The strike cut-in (one appear effect per area), its delete effect, and the point banner.</summary>
        static void BuildCutIns(Transform root)
        {
            StrikeCutIn strike = Make<StrikeCutIn>("StrikeCutIn", root);
            strike.mCutInText = Ctl("StrikeText", strike.transform, "strike");
            strike.mCutInText.transform.localScale = new Vector3(0f, 0f, 1f);
            strike.mApperEffect = Many((int)Define.AREA_NUM, i => Particle("ApperEffect" + i, strike.transform));
            DirectionDeleteEffect delete = Make<DirectionDeleteEffect>("DirectionDeleteEffect", root);
            delete.mDeleteEffect = Many((int)Define.AREA_NUM, i => Particle("DeleteEffect" + i, delete.transform));
            CutInManager cutIn = Make<CutInManager>("CutInManager", root);
            cutIn.mPointAddObject = Prefabs.PointAdd();
        }
    }
}
