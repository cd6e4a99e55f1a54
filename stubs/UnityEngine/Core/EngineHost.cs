// Stand-in for the Unity player itself: the host program's door into the engine (frames, scenes, input, live objects, data folder).
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    public static class EngineHost
    {
        /// <summary>Scene name -> builder. Application.LoadLevel / SceneManager.LoadScene (at the end of the frame) destroy
        /// the objects not kept by DontDestroyOnLoad and run the builder (Awake/OnEnable of what it builds held until it returns).</summary>
        public static Dictionary<string, Action> SceneBuilders = new Dictionary<string, Action>();

        /// <summary>One frame of dt seconds (unscaled).</summary>
        public static void Step(float dt) { Engine.Step(dt); }

        /// <summary>Loads a scene now (when called between frames) through SceneBuilders.</summary>
        public static void LoadScene(string name) { Engine.LoadScene(name, true); }

        /// <summary>Runs build with Awake/OnEnable held back until it returns, as a scene's objects get their
        /// values before Awake. Use it for objects and prefabs the host makes outside a scene builder.</summary>
        public static void Build(Action build) { Engine.Build(build); }

        /// <summary>Takes a hierarchy out of the scene as a prefab asset: no lifecycle, not found by Find;
        /// Instantiate copies it. Resources.Register does this for GameObjects it is given.</summary>
        public static void MakePrefab(GameObject prefab) { Engine.MarkAsset(prefab); }

        /// <summary>Destroys every object and clears the engine's state (time, input, coroutines, invokes,
        /// PlayerPrefs cache). Settings (data path, Screen, platform ...), SceneBuilders and Resources stay.</summary>
        public static void Reset() { Engine.Reset(); QuitRequested = false; }

        /// <summary>Live scene objects (active or not), in creation order.</summary>
        public static List<GameObject> AllObjects() { return new List<GameObject>(Engine.s_Objects); }

        /// <summary>"root/child/grandchild" path of an object.</summary>
        public static string GetPath(GameObject go)
        {
            var sb = new StringBuilder(go.name);
            for (Transform t = go.transform.parent; (object)t != null; t = t.parent) sb.Insert(0, t.gameObject.name + "/");
            return sb.ToString();
        }

        /// <summary>The data folder: Application.persistentDataPath; PlayerPrefs live in DataPath/PlayerPrefs.txt.</summary>
        public static string DataPath { get { return Application.persistentDataPath; } set { Application.persistentDataPath = value; } }

        /// <summary>Set by Application.Quit.</summary>
        public static bool QuitRequested { get; internal set; }

        // ---- input (screen pixels, origin bottom-left as Unity's) ----
        /// <summary>A finger touches the screen; seen as TouchPhase.Began and mouse button 0 down on the next frame.</summary>
        public static void TouchDown(float x, float y, int fingerId = 0) { Input.Queue(fingerId, TouchPhase.Began, x, y); }
        /// <summary>The finger moves; each queued event is seen on one frame.</summary>
        public static void TouchMove(float x, float y, int fingerId = 0) { Input.Queue(fingerId, TouchPhase.Moved, x, y); }
        /// <summary>The finger leaves; TouchPhase.Ended and mouse button 0 up on the frame that takes it.</summary>
        public static void TouchUp(float x, float y, int fingerId = 0) { Input.Queue(fingerId, TouchPhase.Ended, x, y); }
        /// <summary>A key pressed for one frame (down on the next frame, up on the one after).</summary>
        public static void KeyPress(KeyCode key) { Input.QueueKey(key, true); Input.QueueKey(key, false); }
    }
}
