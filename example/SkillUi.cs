// The classes' skill-tree prefabs, the gachaer in scene 1 and the Player's gacha board.
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static Example.Editor;

namespace Example
{
    static class SkillUi
    {
        /// <summary>A tree node: its name, the skill it gives (a prefab name or null), its point cost,
        /// the nodes it needs (any one of them) and the stats it gives.</summary>
        record Node(string name, string skill, int cost, int[] needs, float hp = 0, float melee = 0, float magic = 0, float range = 0, float speed = 0, float mana = 0);

        /// <summary>
        /// Shared empty needs array for root nodes.
        /// </summary>
        static readonly int[] None = { };

        /// <summary>
        /// needs holds indices into the same array, and in every tree shown each one points to an
        /// earlier node. Any class name not listed falls through to the GOD tree. For example,
        /// Warrior's Splash Strike needs {0, 1}, so Slash or Toughness unlocks it.
        /// </summary>
        static Node[] TreeOf(string className) => className switch
        {
            "Warrior" => new[]
            {
                new Node("Slash", "slahSkill", 1, None, melee: 2),
                new Node("Toughness", null, 1, None, hp: 20),
                new Node("Dash", "DashSkill", 1, new[] { 0 }),
                new Node("Splash Strike", "splashStrikeSkill", 1, new[] { 0, 1 }),
                new Node("Dragon Slash", "dragon_slash_skill", 2, new[] { 3 }, melee: 5),
            },
            "Mage" => new[]
            {
                new Node("Bomb", "bombSkill", 1, None, magic: 2),
                new Node("Wisdom", null, 1, None, mana: 20),
                new Node("Teleport", "teleportSkill", 1, new[] { 0 }),
                new Node("Devil Globe", "devilGlobeSkill", 1, new[] { 0, 1 }),
                new Node("Terror Meteoroid", "terrorMeteoroidSkill", 2, new[] { 3 }, magic: 5),
            },
            "Slime" => new[]
            {
                new Node("Slime Slash", "slimeSlashSkill", 1, None, hp: 10),
                new Node("Slime Split", "slimeSpiltSkill", 1, new[] { 0 }),
                new Node("Slime Spin", "slime_spin_skill", 1, new[] { 0 }),
                new Node("Slime Eat", "slimeEatSkill", 1, new[] { 1, 2 }),
                new Node("Liquid Slime", "slime_is_liquid_skill", 2, new[] { 3 }, speed: 1),
            },
            "Ninja" => new[]
            {
                new Node("Kunai", "ninja_kunai_skill", 1, None, range: 2),
                new Node("Agility", null, 1, None, speed: 1),
                new Node("Shuriken", "ninja_shuriken_skill", 1, new[] { 0 }),
                new Node("Blow Trick", "ninja_blow_trick_skill", 1, new[] { 0, 1 }),
                new Node("Swap", "ninja_swap_skill", 2, new[] { 3 }),
            },
            _ => new[] // GOD knows every skill: its tree gives stats
            {
                new Node("Divine Body", null, 1, None, hp: 50, mana: 50),
                new Node("Divine Might", null, 1, new[] { 0 }, melee: 5, magic: 5, range: 5),
            },
        };

        /// <summary>
        /// Builds one skill-tree prefab per class in Data.Classes: a button per node, then a line
        /// for each dependency, and registers each tree.
        /// </summary>
        public static void BuildTrees()
        {
            foreach (var c in Data.Classes)
            {
                var tree = Ui(c.name + "SkillTree", null);
                var controller = tree.Add<SkillTreeController>();
                controller.detailBoard = Ui("DetailBoard", tree.transform, false);
                controller.detailText = Label(controller.detailBoard.transform, "Text");

                // the nodes are the controller's direct children
                var nodes = TreeOf(c.name);
                // Node i is placed at x = 150 * i, so a five-node tree spans 0 to 600 and GOD's
                // two nodes sit at 0 and 150.
                var built = nodes.Select((n, i) =>
                {
                    var button = Btn(tree.transform, n.name, null, null);
                    button.transform.localPosition = new Vector3(150 * i, 0);
                    button.GetComponent<Image>().color = new Color(0.4f, 0.4f, 0.4f);
                    button.GetComponent<Image>().sprite = Art("TreeNode");
                    button.gameObject.Add<EventTrigger>();
                    Label(button.transform, "hintKey");
                    // A node that gives no skill gets id 0, which is why detailText below reads
                    // Data.Skills only when the id is not 0.
                    int id = n.skill == null ? 0 : Data.SkillId(n.skill);
                    // Lists only the non-zero stats, joined by two spaces; Divine Body gives "HP
                    // +50  Mana +50" and Dragon Slash gives "Melee +5".
                    string gifts = string.Join("  ", new[] { ("HP", n.hp), ("Melee", n.melee), ("Magic", n.magic), ("Range", n.range), ("Speed", n.speed), ("Mana", n.mana) }
                        .Where(s => s.Item2 != 0).Select(s => s.Item1 + " +" + s.Item2));
                    return button.gameObject.Add<checkLineSkill>(s =>
                    {
                        s.pointNeed = n.cost;
                        s.skill_id = id;
                        // The detail is the name, then the skill's detail when the id is not 0,
                        // then the stat line when it is non-empty, each on its own line.
                        s.detailText = n.name + (id != 0 ? "\n" + Data.Skills[id].detail : "") + (gifts != "" ? "\n" + gifts : "");
                        (s.hp_give, s.melee_give, s.magic_give, s.range_give, s.speed_give, s.mana_give) = (n.hp, n.melee, n.magic, n.range, n.speed, n.mana);
                    });
                }).ToArray();

                // a line from each node to each node it needs
                for (int i = 0; i < nodes.Length; i++)
                {
                    // neededSkills is filled in a second loop because it indexes into built, which
                    // exists only once every node has been made.
                    built[i].neededSkills = nodes[i].needs.Select(j => built[j]).ToArray();
                    foreach (int j in nodes[i].needs)
                    {
                        // One line per pair of needed and needing node, named like "Line Slash -
                        // Dash"; Splash Strike, which needs two nodes, gets two lines.
                        // skill_relation_1 is the needed node and skill_relation_2 the node that
                        // needs it.
                        var line = Ui("Line " + nodes[j].name + " - " + nodes[i].name, tree.transform).Add<skillTreeLine>();
                        line.gameObject.Add<Image>(img => { img.color = new Color(0.4f, 0.4f, 0.4f); img.sprite = Art("TreeLine"); });
                        (line.skill_relation_1, line.skill_relation_2) = (built[j], built[i]);
                    }
                }
                Register(tree);
            }
        }

        /// <summary>The gachaer in scene 1.</summary>
        public static void Place()
        {
            // Placed at (6, 6) with a 1.5 by 1.5 box.
            var g = Obj("Gachaer", null, 6, 6);
            g.Add<SpriteRenderer>(s => s.sprite = Art("Gachaer"));
            Box(g, 1.5f, 1.5f, true);
            g.Add<gachaer>();
        }

        public static void Build(GameObject player, uiPlayer ui, gachaSystem gacha)
        {
            // Reads ui.gachaBoard, so PlayerPrefab must have created that board before calling
            // here.
            var board = ui.gachaBoard.transform;
            var give = Ui("SkillGive", board).Add<skill_give>();
            give.skill_icon = Picture(give.transform, "Icon");
            give.skill_name = Label(give.transform, "Name");
            give.skill_rare = Label(give.transform, "Rarity");
            gacha.skillGive = give;
            // one list of skill ids for each rarity
            gacha.rarityList = Data.Skills.Select((s, id) => (s.rarity, id)).Where(s => s.id != 0).GroupBy(s => s.rarity)
                .Select(r => new rarityStruct { rarity_type = r.Key.ToString(), skills_id = r.Select(s => s.id).ToArray() }).ToArray();
            Btn(board, "Roll", gacha, "rollGacha");
            Btn(board, "Close", ui, "CloseGachaBoard");
        }
    }
}
