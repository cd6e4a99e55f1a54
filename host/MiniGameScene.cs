// The title's mini-game window (the practice game shown while the connect window waits for a rival).
using UnityEngine;
using static Host.SceneKit;

namespace Host
{
    public static class MiniGameScene
    {
        /// <summary>Position of the mini game's desk (away from the battle's).</summary>
        static readonly Vector3 MiniGameStagePos = new Vector3(50f, 0f, 0f);

        /// <summary>Builds the mini-game window under the title root and returns it. It stays inactive: TitleBattleConnect
        /// shows a fresh copy of it each time. In it: Scene_MiniGame with its stage manager (the practice desk, its camera,
        /// the eraser and stage prefabs, the field objects), its 3D object manager, the player manager (at the desk
        /// centre), the screen manager with turn icons and words, the pause and screenshot buttons, the "practice"
        /// balloon, the pause menu's help, and the "waiting for a rival" text with its dots (MiniGameConnectText).</summary>
        public static GameObject BuildWindow(Transform titleRoot)
        {
            GameObject window = Obj("MiniGameWindow", titleRoot, false);
            Scene_MiniGame scene = Make<Scene_MiniGame>("Scene_MiniGame", window.transform);
            Transform root = scene.transform;

            MiniGameStageManager stage = Make<MiniGameStageManager>("MiniGameStageManager", root);
            stage.transform.position = MiniGameStagePos;
            Camera stageCamera = BattleScene.StageCamera(stage);
            stage.mCreateObjPrefName = Prefabs.FieldObjectNames();
            Fields(stage, "minigameEraserPref", new[] { Prefabs.MiniGameEraser() }, "minigameStagePref", Prefabs.MiniGameStage());

            MiniGame3DObjectManager objects = Make<MiniGame3DObjectManager>("MiniGame3DObjectManager", root);
            objects.mStageManager = stage;
            objects.m3DCamera = stageCamera;

            GameObject screen = Obj("MiniGameScreen", root);
            MiniGamePlayerManager player = Make<MiniGamePlayerManager>("MiniGamePlayerManager", root);
            player.transform.position = MiniGameStagePos;
            player.mPuckArrow = Ctl("PuckArrow", screen.transform, "arrow", false);
            player.mEnemyArrow = Ctl("EnemyArrow", screen.transform, "arrow", false);
            Fields(player, "mStageManager", stage);

            MiniGameScreenManager screenManager = Make<MiniGameScreenManager>("MiniGameScreenManager", screen.transform);
            Transform s = screenManager.transform;
            screenManager.mTurnObj = new[] { Sprite("MyTurnIcon", s, "turn_icon_0", false).gameObject, Sprite("CpuTurnIcon", s, "turn_icon_1", false).gameObject };
            screenManager.mWordObj = Many(2, i =>
            {
                GameObject word = Sprite(i == 0 ? "MyWord" : "CpuWord", s, "word_frame", false).gameObject;
                Sprite("Word", word.transform);
                return word;
            });

            tk2dButtonController pause = Tk2dCtlBtn("Pause", screen.transform, scene.ClickMenuButton);
            Tk2dCtlBtn("ScreenShot", screen.transform, scene.ClickScreenShotButton);
            Fields(scene, "mMiniGameStageManager", stage, "mMiniGame3DObjectManger", objects, "mMainScreenObject", screen,
                "mUIAnchor", Obj("UIAnchor", root).transform, "mBackFade", Obj("BackFade", root, false),
                "mAccessFailedDialog", Obj("AccessFailedDialog", root, false), "mPauseBtn", pause,
                "practiceSprite", Sprite("Practice", screen.transform, "practice"));

            // The pause menu's help (Scene_Help): its Japanese and English pages, the background (a tap turns the page)
            // and the return button, both hidden until the help is shown.
            Scene_Help help = Make<Scene_Help>("Scene_Help", root);
            Fields(help, "mHelpObjJapanesePref", Prefabs.HelpPages("HelpJapanese"), "mHelpObjEnglishPref", Prefabs.HelpPages("HelpEnglish"),
                "mBackGround", Tk2dCtlBtn("BackGround", help.transform, help.ClickHelp, false).gameObject,
                "mReturnButton", Tk2dCtlBtn("Return", help.transform, help.ClickCloseHelp, false).gameObject);

            // "対戦相手を待っています" with dots that grow to three and start again.
            GameObject connect = Obj("ConnectText", window.transform);
            Mesh("Text", connect.transform, "対戦相手を待っています");
            Fields(Make<MiniGameConnectText>("Dots", connect.transform), "m_Dot", Mesh("Dot", connect.transform, ""));
            return window;
        }
    }
}
