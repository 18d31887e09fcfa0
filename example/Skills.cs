// The skills' prefabs, each under its script's name, and the prefabs they spawn: the local ones as
// fields of the scripts, the network ones ("bomb", "sword_slash", "void_sniper_shoot",
// "laser_gun_prefab") registered under their names, and the Player's "stun_effect".
using System;
using Photon.Pun;
using UnityEngine;
using static Example.Editor;

namespace Example
{
    static class Skills
    {
        public static void Build()
        {
            // Starts at 1, so Data.Skills[0] gets no prefab; each skill's prefab name doubles as
            // the name of its script type.
            for (int id = 1; id < Data.Skills.Length; id++)
            {
                var name = Data.Skills[id].prefab;
                var skill = Obj(name);
                skill.Add<PhotonView>();
                // The script type is resolved by name from the assembly named Game, and the cast
                // requires it to derive from skillSet.
                var set = (skillSet)skill.AddComponent(Type.GetType(name + ", Game"));
                set.skill_id = id;
                // Every skill prefab starts with cooldown 3 and mana 10; the Set calls below
                // change only their other fields.
                set.cooldownTime = 3;
                set.mana_use = 10;
                Register(skill);
            }
            // Registered here under "stun_effect", the name PlayerPrefab fetches it by.
            Register(Visual("stun_effect"));

            // A single boom object, lasting 0.5 s and not moving, is shared by dragon_fire_shoot
            // and land_mind_script below.
            var boom = Life(Visual("boom"), 0.5f);
            // Each Set fetches a skill prefab registered by the loop above, so these calls must
            // come after it.
            Set<DashSkill>(s => { s.speedMultiSet = 8; s.duration_of_dash = 1; });
            Bomb();
            // sword_slash is a network prefab, given a PhotonView and registered by name, with a
            // 1.6 by 1.2 box 1 ahead and damage 0; forceDelete is set to 0.3.
            var swordSlash = Hit("sword_slash", 1.6f, 1.2f, 1, 0);
            swordSlash.Add<PhotonView>();
            swordSlash.Add<forceDelete>(d => d.timeDelete = 0.3f);
            Register(swordSlash);
            Set<teleportSkill>(s => s.usable_distance = 6);
            // Each splash is a 0.6 by 0.4 box with damage 0 that moves at 8 for 0.4 s.
            Set<splashStrikeSkill>(s => { s.strike_times = 5; s.speed = 0.1f; s.splashPrefab = Life(Hit("splash", 0.6f, 0.4f, 0, 0), 0.4f, 8); });
            Set<reflexSpriteSkill>(s => s.startlight_prefab = Life(Hit("starlight", 0.6f, 0.6f, 0, 0), 3, 5));
            Set<sniperVoidSkill>(s => s.chargeWait = 1);
            var voidShot = Hit("void_sniper_shoot", 1, 0.4f, 0, 0);
            voidShot.Add<PhotonView>();
            voidShot.Add<forceMove>(m => m.timeDestroy = 3);
            voidShot.Add<followPos>();
            Register(voidShot);
            Set<terrorMeteoroidSkill>(s => s.warningAnimation = Meteor());

            Set<devilGlobeSkill>(s =>
            {
                s.devil_orb = Visual("devil_orb");
                s.devil_orb.Add<forceDamage>();
                s.devil_orb.Add<red_magic_script>(r => r.speed = 6);
                s.hit_fire_prefab = Life(Hit("hit_fire", 1.5f, 1.5f, 0, 0), 0.3f);
            });
            Set<devil_hell_lock>(s =>
            {
                var ring = Life(Obj("fire_around"), 2);
                // Six fire points spaced 60 degrees apart on a circle of radius 0.6, with damage 5
                // each; i = 1 lands at (0.3, 0.52). All start inactive and go to
                // fire_around_spawn_step in angle order.
                var points = new GameObject[6];
                for (int i = 0; i < 6; i++)
                {
                    points[i] = Hit("fire", 0.6f, 0.6f, 0, 5, ring.transform);
                    points[i].transform.localPosition = Quaternion.AngleAxis(60 * i, Vector3.forward) * Vector3.right * 0.6f;
                    points[i].SetActive(false);
                }
                ring.Add<fire_around_spawn_step>(f => { f.fire_points = points; f.spawn_speed = 0.1f; });
                s.fire_shoot_prefab = Visual("fire_shoot");
                s.fire_shoot_prefab.Add<fire_around_shoot>(f => { f.speed = 8; f.fire_around_prefab = ring; });
            });
            // grab leaves damage at its default of -1, so it gets no forceDamage; it moves at 8
            // for 1 s and stuns for 2.
            Set<devil_lock_skill>(s => s.grab_prefab = Stun(Life(Hit("grab", 0.8f, 0.5f), 1, 8), 2));
            Set<devil_sniper_skill>(s =>
            {
                s.devil_sniper_prefab = Life(Hit("devil_sniper", 1, 0.4f, 0, 0), 3);
                s.devil_sniper_prefab.Add<followPos>();
            });
            Set<devourSkill>(s => { s.duration = 3; s.particlePrefab = Visual("devour_particle"); });

            Set<dragonCrushSkill>(s => s.groundCrackPrefab = Stun(Life(Hit("ground_crack", 2, 1, 0, 0), 0.5f), 1));
            Set<dragon_chrage_skill>(s =>
            {
                s.charge_prefab = Obj("dragon_charge");
                var head = Hit("charge", 1, 0.6f, 0.5f, 0, s.charge_prefab.transform);
                // The charge head's box starts disabled.
                head.GetComponent<BoxCollider2D>().enabled = false;
                head.Add<dragon_charge_move>(m => m.timeDestroy = 1.5f);
            });
            Set<dragon_fire_skill>(s =>
            {
                // dragon_fire also has no forceDamage; it moves at 8 for 2 s, stuns for 1 and
                // shares the boom effect.
                s.fire_shoot_prefab = Stun(Life(Hit("dragon_fire", 0.6f, 0.6f), 2, 8), 1);
                s.fire_shoot_prefab.Add<dragon_fire_shoot>(f => f.boom_effect = boom);
            });
            Set<dragon_slash_skill>(s => { s.force_power = 600; s.slash_prefab = Life(Hit("dragon_slash", 1.6f, 1.2f, 1, 0), 0.3f); });
            Gun();

            Set<ninja_blow_trick_skill>(s =>
            {
                s.land_mind_prefab = Hit("land_mine", 0.6f, 0.6f);
                // The land mine's sprite is disabled, leaving only its trigger box and script.
                s.land_mind_prefab.GetComponent<SpriteRenderer>().enabled = false;
                s.land_mind_prefab.Add<land_mind_script>(l => l.boom_effect = boom);
            });
            Set<ninja_kunai_skill>(s => s.kunai_prefab = Stun(Life(Hit("kunai", 0.5f, 0.2f, 0, 0), 1, 12), 0.5f));
            Set<ninja_shuriken_skill>(s =>
            {
                s.shuriken_prefab = Hit("shuriken", 0.5f, 0.5f, 0, 0);
                s.shuriken_prefab.Add<shuriken_script>(m => { m.speed = 8; m.time_when_back = 0.5f; });
            });

            // slimeBlast, a 2.5 by 2.5 box lasting 0.3 s, is shared by slimeEatSkill's mouth and
            // slime_is_liquid_skill.
            var slimeBlast = Life(Hit("slime_blast", 2.5f, 2.5f, 0, 0), 0.3f);
            Set<slimeEatSkill>(s =>
            {
                s.slime_eat_prefab = Obj("slime_eat");
                var mouth = Obj("mouth", s.slime_eat_prefab.transform, 1);
                // Box returns the collider, so the mouth's box starts disabled; the animation
                // event at 0.3 s names activate_box_collider.
                Box(mouth, 2, 1, true).enabled = false;
                mouth.Add<slime_eat_script>(e => e.blast_slime_prefab = slimeBlast);
                AnimEvent(mouth.Add<Animator>(), "", 0.3f, "activate_box_collider");
            });
            Set<slimeSlashSkill>(s => s.slime_slash_prefab = Life(Hit("slime_slash", 1.6f, 1.2f, 1, 0), 0.3f));
            Set<slimeSpiltSkill>(s =>
            {
                s.slime_split_prefab = Hit("slime_drop", 0.4f, 0.4f, 0, 0);
                s.slime_split_prefab.Add<forceMoveWithPos>(m => { m.speed = 8; m.otherObject = Life(Hit("slime_sump", 1, 0.6f, 0, 5), 2); });
            });
            Set<slime_is_liquid_skill>(s => { s.slime_liquid = Hit("slime_liquid", 1, 0.6f, 0, 5); s.slime_blast = slimeBlast; });
            Set<slime_spin_skill>(s =>
            {
                s.spin_prefab = Life(Obj("slime_spin"), 3);
                var spinner = Obj("spinner", s.spin_prefab.transform);
                for (int i = 0; i < 4; i++)
                    Stun(Hit("blob", 0.5f, 0.5f, 0, -1, spinner.transform), 1).transform.localPosition = Quaternion.AngleAxis(90 * i, Vector3.forward) * Vector3.right * 1.5f;
            });
        }

        /// <summary>
        /// Fetches the prefab registered under T's type name and passes its T component to the
        /// action.
        /// </summary>
        static void Set<T>(Action<T> set) where T : skillSet => set(Prefab(typeof(T).Name).GetComponent<T>());

        /// <summary>An object that shows a placeholder picture of its name.</summary>
        static GameObject Visual(string name, Transform parent = null, float x = 0)
        {
            // Art is given the object's own name, so the sprite and the object share a name.
            var g = Obj(name, parent, x);
            g.Add<SpriteRenderer>(s => s.sprite = Art(name));
            return g;
        }

        /// <summary>A sprite with a trigger box (w x h, its centre ox ahead) and forceDamage when damage >= 0.</summary>
        static GameObject Hit(string name, float w, float h, float ox = 0, float damage = -1, Transform parent = null)
        {
            var g = Visual(name, parent);
            // Only the default damage of -1 skips forceDamage; 0 still adds one, as sword_slash
            // does, while "fire" passes 5.
            Box(g, w, h, true, ox);
            if (damage >= 0) g.Add<forceDamage>(d => d.damage = damage);
            return g;
        }

        /// <summary>Moves ahead at speed and goes after life seconds.</summary>
        static GameObject Life(GameObject g, float life, float speed = 0)
        {
            // The default speed of 0 leaves the object in place until its life runs out.
            g.Add<ForceMoveNoPV>(m => { m.speed = speed; m.timeDestroy = life; });
            return g;
        }

        static GameObject Stun(GameObject g, float time)
        {
            g.Add<stun_when_hit>(s => s.time_stun = time);
            return g;
        }

        static void Bomb()
        {
            var g = Visual("bomb");
            // Half scale, with a 3 by 3 box that starts disabled.
            g.transform.localScale = Vector3.one * 0.5f;
            g.Add<PhotonView>();
            Box(g, 3, 3, true).enabled = false;
            g.Add<bomb>(b =>
            {
                // These three bomb fields are set through Field by their names rather than
                // assigned directly.
                Field(b, "damage", 30f);
                Field(b, "explodeSprite", Art("explode"));
                Field(b, "text", WorldLabel(g.transform, "timer", "", 1));
                b.explosionPrefab = Visual("explosion");
                b.explosionPrefab.Add<keepfade>(k => k.fade_power = 1);
            });
            g.Add<bombMove>(m => { m.speed = 6; m.lerpTime = 2; });
            Register(g);
        }

        /// <summary>The warning that shows where the meteor falls; its clip explodes it.</summary>
        static GameObject Meteor()
        {
            var g = Obj("meteor");
            // The meteor's box starts disabled; the event at 1.5 s of its default clip names
            // activateExplode.
            Box(g, 2, 2, true).enabled = false;
            g.Add<meteorScript>(m =>
            {
                m.warningSprite = Visual("warning", g.transform).GetComponent<SpriteRenderer>();
                m.redAimSprite = Visual("red_aim", g.transform).GetComponent<SpriteRenderer>();
                m.meteorSprite = Visual("meteor_fall", g.transform).GetComponent<SpriteRenderer>();
                m.explodePrefab = Visual("meteor_explode");
            });
            g.Add<forceDamageEveryone>();
            AnimEvent(g.Add<Animator>(), "", 1.5f, "activateExplode");
            return g;
        }

        /// <summary>"laser_gun_prefab": the host (spawns the explosions, its "down" clip removes it) and the gun two levels below.</summary>
        static void Gun()
        {
            var g = Obj("laser_gun_prefab");
            // The root's PhotonView is also handed to the gun as gun_host_pv.
            var host = g.Add<PhotonView>();
            g.Add<mech_gun_script>(m => m.explode_prefab = Stun(Life(Hit("atomic_explode", 1.5f, 1.5f, 0, 0), 0.4f), 0.5f));
            // At 0.5 s the "down" clip's event names destroy_object.
            AnimEvent(g.Add<Animator>(), "down", 0.5f, "destroy_object");
            var rotate = Obj("rotate", g.transform);
            // The gun sits 0.5 ahead inside rotate, and that transform is handed to
            // atomic_gun_script as gun_rotate.
            var gun = Visual("atomic_gun", rotate.transform, 0.5f);
            gun.Add<atomic_gun_script>(a => { a.gun_rotate = rotate.transform; a.fire_rate = 0.3f; a.gun_host_pv = host; });
            // At 1 s the gun's default clip has an event naming setCanShoot.
            AnimEvent(gun.Add<Animator>(), "", 1, "setCanShoot");
            Register(g);
        }
    }
}
