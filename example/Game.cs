// Sets up what the editor and the project settings hold: the prefabs, the two scenes and the
// physics layers.
using Stubs;
using UnityEngine;

namespace Example
{
    public static class Game
    {
        public const int HellLayer = 9;
        static bool built;

        public static void Setup()
        {
            Host.Reset();
            if (built) return;
            built = true;
            // the feet only meet the fall zone
            Physics2D.IgnoreLayerCollision(PlayerPrefab.FeetLayer, 0);
            Physics2D.IgnoreLayerCollision(PlayerPrefab.FeetLayer, PlayerPrefab.FeetLayer);
            Physics2D.IgnoreLayerCollision(HellLayer, 0);
            Host.Scenes[0] = Lobby.Build;
            Host.Scenes[1] = WorldScene.Build;
            Host.BuildAssets(() =>
            {
                Attacks.Build();
                Skills.Build();
                Enemies.Build();
                SkillUi.BuildTrees();
                PlayerPrefab.Build();
            });
        }

        /// <summary>The program's start: client A in the lobby, connected.</summary>
        public static World Start()
        {
            Setup();
            var a = Host.AddClient();
            Host.Wait(0.1);
            return a;
        }
    }
}
