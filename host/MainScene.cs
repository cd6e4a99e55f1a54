// The scene "Scene_Main" as Unity would load it: the managers beside the screen roots, then the roots
// (TITLE: Scene_Title with its windows, TitleScene.cs; MAIN: the battle, BattleScene.cs).
using System;
using UnityEngine;
using UnityEngine.UI;
using static Host.SceneKit;

namespace Host
{
    public static class MainScene
    {
        /// <summary>PhotonView ids of the scene's networked objects (the same in every process).</summary>
        public const int ViewPhotonObjManager = 1, ViewIconMessageManager = 2, ViewTitleBattleConnect = 3;

        /// <summary>The builder registered under "Scene_Main". Managers come first: their Awake runs before the
        /// title's OnEnable reaches them.</summary>
        public static void Build()
        {
            SceneManager sceneManager = Make<SceneManager>("SceneManager");
            BuildLoadingManager();
            BuildAudioManager();
            BuildAdManager();
            NiftyNetwork nifty = Make<NiftyNetwork>("NiftyNetwork");
            Fields(nifty, "ncmbSettings", Add<NCMB.NCMBSettings>(nifty.gameObject));
            Make<MsportsManager>("MsportsManager");
            Make<TouchManager>("TouchManager");
            BuildCameras();
            GlobalEraserManager erasers = Make<GlobalEraserManager>("GlobalEraserManager");
            Make<PuckStatusManager>("PuckStatusManager");
            PhotonObjManager objects = Make<PhotonObjManager>("PhotonObjManager");
            Add<PhotonView>(objects.gameObject).viewID = ViewPhotonObjManager;
            BuildRepryManager();
            BuildScreenShotManager();
            BuildDialogManager();
            Make<DailyConfirmkManager>("DailyConfirmkManager");

            Prefabs.Register(erasers, objects);
            GameObject title = TitleScene.Build();
            GameObject main = BattleScene.Build();
            EngineHost.MakePrefab(title);
            EngineHost.MakePrefab(main);
            Fields(sceneManager, "mSceneRoot", new[] { title, main }, "mNowScene", SceneManager.SCENE_TYPE.TITLE);
        }

        static void BuildLoadingManager()
        {
            LoadingManager loading = Make<LoadingManager>("LoadingManager");
            tk2dSprite filter = Sprite("FadeFilter", loading.transform, null, false);
            filter.color = new Color(0f, 0f, 0f, 0f);
            LoadingObject picture = Make<LoadingObject>("Loading", loading.transform, false);
            Add<tk2dSprite>(picture.gameObject);
            Fields(picture, "mSprite", Add<tk2dSpriteController>(picture.gameObject));
            Fields(loading, "mFadeFilter", filter, "mLoadingObject", picture);
        }

        /// <summary>Resource names in enum order (the enum names; no sound is registered, so Resources.Load gives no clip).</summary>
        static string[] NamesBefore<E>(E max) where E : struct, Enum
        {
            return Many(Convert.ToInt32(max), i => Enum.GetName(typeof(E), i));
        }

        static void BuildAudioManager()
        {
            Fields(Make<AudioManager>("AudioManager"),
                "mBgmResourcesName", NamesBefore(AudioManager.BGM_INDEX.MAX_NUM),
                "mSeResourcesName", NamesBefore(AudioManager.SE_INDEX.MAX_NUM));
        }

        /// <summary>AdManager with its quit dialog (kept under it, as AdManager outlives scene loads) and the six
        /// house-ad pictures that pair with AdManager.IM_NATIVE_HOUSE_AD_URL.</summary>
        static void BuildAdManager()
        {
            AdManager ad = Make<AdManager>("AdManager");
            AppQuitDialog quit = Make<AppQuitDialog>("AppQuitDialog", ad.transform);
            GameObject anchor = Obj("QuitDialog", quit.transform, false);
            Txt("Message", anchor.transform, "アプリを終了しますか？");
            Btn("Quit", anchor.transform, quit.ClickAppQuitBtn);
            Btn("Cancel", anchor.transform, quit.ClickCancelBtn);
            RawImage adImage = Make<RawImage>("AdImage", anchor.transform);
            Btn("Ad", anchor.transform, quit.ClickAdBtn);
            Fields(quit, "dialogAnchor", anchor, "adImage", adImage);
            ad.imNativeHouseAd = Many(AdManager.IM_NATIVE_HOUSE_AD_URL.Length,
                i => new Texture2D(1, 1) { name = "house_ad_" + (AdManager.NATIVE_HOUSE_AD_TYPE)i });
            ad.appQuitDialog = quit;
            ad.DFP_UNIT_BANNER_ID_ANDROID = ad.DFP_UNIT_BANNER_ID_IOS = "banner";
            ad.DFP_UNIT_INST_ID_ANDROID = ad.DFP_UNIT_INST_ID_IOS = "interstitial";
            ad.DFP_UNIT_REC_ID_ANDROID = ad.DFP_UNIT_REC_ID_IOS = "rectangle";
            ad.IM_MEDIA_ID_ANDROID = "media";
            ad.IM_FULLSCREEN_ID_ANDROID = "fullscreen";
        }

        /// <summary>GlobalCameraManager with the main tk2dCamera (tagged MainCamera) and the corner anchors.</summary>
        static void BuildCameras()
        {
            GlobalCameraManager cameras = Make<GlobalCameraManager>("GlobalCameraManager");
            // tk2d's pixel camera: a world unit is a screen pixel, the origin at the screen's lower left.
            Camera main = Make<Camera>("MainCamera", cameras.transform);
            main.transform.position = ScreenCentre + new Vector3(0f, 0f, -10f);
            main.gameObject.tag = "MainCamera";
            cameras.mMainCamera = Add<tk2dCamera>(main.gameObject);
            cameras.mLeftBottomAnchor = Obj("LeftBottomAnchor", cameras.transform).transform;
            cameras.mRightTopAnchor = Obj("RightTopAnchor", cameras.transform).transform;
        }

        static void BuildRepryManager()
        {
            RepryManager repry = Make<RepryManager>("RepryManager");
            Fields(repry, "mDebug_PlayRecord", Sprite("DebugPlayRecord", repry.transform, null, false),
                "mDebug_StopRecord", Sprite("DebugStopRecord", repry.transform, null, false),
                "mDebug_Repry", Sprite("DebugRepry", repry.transform, null, false));
        }

        static void BuildScreenShotManager()
        {
            ScreenShotManager shot = Make<ScreenShotManager>("ScreenShotManager");
            GameObject preview = Obj("ScreenShotPreview", shot.transform, false);
            Btn("Close", preview.transform, shot.ClickCloseButton);
            Fields(shot, "mPreviewWindow", preview);
        }

        /// <summary>Tk2dDialogManager: the message and two buttons "DialogButton0/1" (their labels are set per dialog).</summary>
        static void BuildDialogManager()
        {
            Tk2dDialogManager manager = Make<Tk2dDialogManager>("Tk2dDialogManager");
            GameObject dialog = Obj("Dialog", manager.transform, false);
            tk2dTextMesh message = Make<tk2dTextMesh>("Message", dialog.transform);
            tk2dButton[] buttons = Many(2, i => Tk2dBtn("DialogButton" + i, dialog.transform, manager.gameObject, "ClickButton" + i));
            tk2dTextMesh[] labels = Many(2, i => Make<tk2dTextMesh>("Label", buttons[i].transform));
            Fields(manager, "mDialog", dialog, "mMessageText", message, "mButton", buttons, "mButtonText", labels);
        }
    }
}
