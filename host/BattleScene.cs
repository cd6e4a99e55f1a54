// The MAIN screen root "Scene_Main" (the 1-vs-1 online battle), inactive until SceneManager switches to it.
// For now only what SceneManager needs of it (a root object); the battle's objects are built here.
using UnityEngine;
using static Host.SceneKit;

namespace Host
{
    public static class BattleScene
    {
        /// <summary>Builds the MAIN root "Scene_Main" (inactive) and returns it.</summary>
        public static GameObject Build()
        {
            GameObject main = Obj("Scene_Main", null, false);
            return main;
        }
    }
}
