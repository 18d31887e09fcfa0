// The enemies: the "Enemy" prefab, its shot, the "item" it drops, and enemy_master with its points
// and the placed enemies in scene 1 (their scene PhotonViews carry the ids 10..19).
using System.Linq;
using Photon.Pun;
using UnityEngine;
using static Example.Editor;

namespace Example
{
    /// <summary>
    /// Build fills the prefabs and the arrow; Place builds the scene objects from them.
    /// </summary>
    static class Enemies
    {
        /// <summary>
        /// Place puts this into the Goblin's entry, so Build has to run before Place.
        /// </summary>
        static GameObject arrow;

        public static void Build()
        {
            // The enemy prefab is tagged "enemy".
            var enemy = Obj("Enemy", null, 0, 0, "enemy");
            enemy.Add<PhotonView>();
            Box(enemy, 1, 1, true);
            var sprite = Obj("sprite", enemy.transform).Add<SpriteRenderer>();
            // The canvas sits 0.7 below the enemy and holds the hp bar and hp text; the name and
            // level labels sit above it, at 0.8 and 1.1.
            var canvas = Obj("worldspace_canvas", enemy.transform, 0, -0.7f);
            enemy.Add<Enemy>(e =>
            {
                e.sr = sprite;
                e.enemy_name_text = WorldLabel(enemy.transform, "nameText", "", 0.8f);
                e.enemy_level_text = WorldLabel(enemy.transform, "levelText", "", 1.1f);
                e.hpSlider = Bar(canvas.transform, "HpSlider");
                e.enemy_hp_text = Label(canvas.transform, "HpText");
            });
            Register(enemy);

            // the ranged enemy's shot, spawned on each client by Instantiate (no PhotonView)
            arrow = Obj("enemy_arrow");
            // The shot's sprite uses the name "enemy_arrow", the same as its object name.
            arrow.Add<SpriteRenderer>(s => s.sprite = Art("enemy_arrow"));
            Box(arrow, 0.5f, 0.2f, true);
            arrow.Add<forceDamage>();
            arrow.Add<ForceMoveNoPV>(m => { m.speed = 6; m.timeDestroy = 1; });

            // The dropped item has no sprite of its own; its SpriteRenderer is handed to itemDrop
            // as sr.
            var item = Obj("item");
            item.Add<PhotonView>();
            Box(item, 0.6f, 0.6f, true);
            var icon = item.Add<SpriteRenderer>();
            item.Add<itemDrop>(i => i.sr = icon);
            Register(item);
        }

        public static void Place()
        {
            var master = Obj("EnemyMaster").Add<enemy_master>();
            master.enemy_prefab = Prefab("Enemy");
            // enemy_id matches the array position. item_drop_id 9 and 10 are Slime Jelly and
            // Arrowhead in Data.Items.
            master.enemy_list = new[]
            {
                new enemy_struct
                {
                    enemy_id = 0, enemy_name = "Slime", current_hp = 30, max_hp = 30, level = 1, item_drop_id = 9, enemy_damage = 2,
                    speed = 1.2f, range_player_detection = 3, enemy_sprite = Art("Slime"), moneyGive = 10, expGive = 40,
                },
                new enemy_struct
                {
                    enemy_id = 1, enemy_name = "Goblin", current_hp = 25, max_hp = 25, level = 2, isEnemyRangeType = true,
                    weapon_of_enemy_range_type = arrow, time_for_shoot = 1.5f, distance_for_kite = 3, item_drop_id = 10, enemy_damage = 8,
                    speed = 1.5f, range_player_detection = 4, enemy_sprite = Art("Goblin"), moneyGive = 15, expGive = 60,
                },
            };
            // point set i: the four corners of a 2 x 2 patrol area from its lower left corner
            var corners = new[] { (8f, -7f), (8f, 4f) };
            // The master sits at the origin with no parent, so set 0's points land at (8,-7),
            // (10,-7), (10,-5) and (8,-5) in world space.
            master.enemy_point_list = corners.Select((c, i) =>
            {
                var area = Obj("Points" + i, master.transform, c.Item1, c.Item2);
                return new points_enemy_struct
                {
                    point_id = i,
                    points = new[] { (0, 0), (2, 0), (2, 2), (0, 2) }.Select((p, j) => Obj("Point" + j, area.transform, p.Item1, p.Item2).transform).ToArray(),
                };
            }).ToArray();

            // the Slime patrols point set 1, the Goblin point set 0
            foreach (var (id, point) in new[] { (0, 1), (1, 0) })
            {
                // Each enemy starts on the first point of its set, e.g. the Slime at (8, 4).
                var e = Object.Instantiate(master.enemy_prefab.GetComponent<Enemy>(), master.enemy_point_list[point].points[0].position, Quaternion.identity);
                e.name = master.enemy_list[id].enemy_name;
                // The view ids come out as 10 for the Slime and 11 for the Goblin.
                e.GetComponent<PhotonView>().viewIdValue = 10 + id;
                e.enemy_id = id;
                e.point_id = point;
            }
        }
    }
}
