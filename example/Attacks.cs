// The basic attacks' prefabs (one per weapon, spawned through the network by their names) and the
// floating damage number.
using Photon.Pun;
using TMPro;
using UnityEngine;
using static Example.Editor;

namespace Example
{
    /// <summary>
    /// Builds the basic-attack prefabs and the floating damage number, and registers each under its
    /// object name in Host.Prefabs. Data.Items looks up the same names through Editor.Prefab, so
    /// renaming one here leaves that item's attack_for_spawing null.
    /// </summary>
    static class Attacks
    {
        public static void Build()
        {
            var punch = Attack("punch_attack");
            // The punch's hit box is a 0.8 by 0.8 trigger, shifted 0.8 along x from the object's
            // origin.
            Box(punch, 0.8f, 0.8f, true, 0.8f, 0);
            punch.Add<forceDamage>();
            punch.Add<forceDelete>(d => d.timeDelete = 0.2f);

            var sword = Attack("sword_attack");
            // The sword object itself gets no collider: its two child boxes sit at y offsets +0.3
            // and -0.3, and each goes into multi.child.
            var multi = sword.Add<multiPrefab_BasicAttack>();
            for (int i = 0; i < 2; i++)
            {
                var hit = Obj("hit" + i, sword.transform);
                Box(hit, 0.8f, 0.6f, true, 0.9f, i == 0 ? 0.3f : -0.3f);
                hit.Add<forceDamage>();
                multi.child.Add(hit);
            }
            sword.Add<forceDelete>(d => d.timeDelete = 0.25f);

            // Each tuple gives a shot's prefab name, its forceMove speed and its timeDestroy, e.g.
            // the arrow gets speed 12 and 0.8.
            foreach (var (name, speed, life) in new[] { ("magic_attack", 8f, 1f), ("arrow_attack", 12f, 0.8f) })
            {
                var shot = Attack(name);
                Box(shot, 0.5f, 0.3f, true);
                shot.Add<forceDamage>();
                shot.Add<forceMove>(m => { m.speed = speed; m.timeDestroy = life; });
            }

            // The damage number is built without Attack, so it has no sprite; its own TextMeshPro
            // is handed to changeDamageTextShowing as damage_text.
            var number = Obj("showingDamageTextPrefab");
            number.Add<PhotonView>();
            var text = number.Add<TextMeshPro>();
            number.Add<changeDamageTextShowing>(c => { c.damage_text = text; c.speed = 1; c.timeDestroy = 1; });
            Register(number);
        }

        /// <summary>
        /// The sprite's Art name equals the prefab name, so each attack gets its own cached sprite.
        /// Register returns the same object it stores.
        /// </summary>
        static GameObject Attack(string name)
        {
            var g = Obj(name);
            g.Add<PhotonView>();
            g.Add<SpriteRenderer>(s => s.sprite = Art(name));
            return Register(g);
        }
    }
}
