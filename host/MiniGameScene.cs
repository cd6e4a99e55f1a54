// The title's mini-game window (the practice game shown while the connect window waits for a rival).
using UnityEngine;
using static Host.SceneKit;

namespace Host
{
    public static class MiniGameScene
    {
        /// <summary>Builds the mini-game window under the title root (inactive; Scene_Title and TitleBattleConnect
        /// switch it) and returns it. For now a plain object: Scene_MiniGame and its stage are not built yet.</summary>
        public static GameObject BuildWindow(Transform titleRoot)
        {
            return Obj("MiniGameWindow", titleRoot, false);
        }
    }
}
