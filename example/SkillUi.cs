// The classes' skill-tree prefabs and the Player's gacha board.
using UnityEngine;
using static Example.Editor;

namespace Example
{
    static class SkillUi
    {
        public static void BuildTrees()
        {
            foreach (var c in Data.Classes)
            {
                var tree = Ui(c.name + "SkillTree", null);
                var controller = tree.Add<SkillTreeController>();
                controller.detailBoard = Ui("DetailBoard", tree.transform, false);
                controller.detailText = Label(controller.detailBoard.transform, "Text");
                Register(tree);
            }
        }

        /// <summary>The gachaer in scene 1.</summary>
        public static void Place() { }

        public static void Build(GameObject player, uiPlayer ui, gachaSystem gacha)
        {
            Btn(ui.gachaBoard.transform, "Close", ui, "CloseGachaBoard");
        }
    }
}
