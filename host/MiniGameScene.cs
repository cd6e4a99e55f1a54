// The title's mini-game window (the practice game shown while the connect window waits for a rival).
using UnityEngine;
using static Host.SceneKit;

namespace Host
{
    public static class MiniGameScene
    {
        /// <summary>Builds the mini-game window under the title root with the mini game in it (BattleScene.BuildMiniGame),
        /// and returns it. It stays inactive: TitleBattleConnect shows a fresh copy of it each time.</summary>
        public static GameObject BuildWindow(Transform titleRoot)
        {
            GameObject window = Obj("MiniGameWindow", titleRoot, false);
            BattleScene.BuildMiniGame(window.transform);
            return window;
        }
    }
}
