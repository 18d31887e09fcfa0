// Game data as the inspector holds it in the scenes and prefabs, in its plainest working form.
using System.Linq;
using UnityEngine;
using static Example.Editor;

namespace Example
{
    /// <summary>
    /// Every lookup into these tables goes by array position, so reordering an entry changes the id
    /// it gets.
    /// </summary>
    public static class Data
    {
        // ---- classes: the lobby's picker (class_index = position) and the Player's classController ----
        public static readonly (string name, string detail, string stats, bool locked, float hp, float melee, float magic, float range, float speed)[] Classes =
        {
            ("Warrior", "A sturdy fighter up close.", "HP x1.2  Melee x1.3", false, 1.2f, 1.3f, 0.8f, 0.9f, 1f),
            ("Mage", "Bends magic to strike from afar.", "Magic x1.4", false, 0.9f, 0.8f, 1.4f, 1f, 1f),
            ("Slime", "A slime with the slime skill family.", "HP x1.1  Speed x1.1", false, 1.1f, 1f, 1.1f, 0.9f, 1.1f),
            ("Ninja", "Quick and sly. Not open yet.", "Range x1.2  Speed x1.2", true, 1f, 1.1f, 0.9f, 1.2f, 1.2f),
            ("GOD", "Knows every skill.", "All x2", false, 2f, 2f, 2f, 2f, 1.5f),
        };

        /// <summary>
        /// The class index is the position in Classes, and the icon is the name plus "Icon", e.g.
        /// Mage gets index 1 and "MageIcon". Ninja is the only entry marked locked.
        /// </summary>
        public static classChooseInfoStruct[] ClassChooseInfo() => Classes.Select((c, i) => new classChooseInfoStruct
        {
            class_index = i, class_name = c.name, class_detail = c.detail, class_stats = c.stats, class_img = Art(c.name + "Icon"), isLock = c.locked,
        }).ToArray();

        /// <summary>
        /// skilltree is found by name plus "SkillTree", e.g. "GODSkillTree". Prefab returns null
        /// when nothing is registered under that name, so this has to run after SkillUi.BuildTrees
        /// has registered the trees. The multipliers are copied as they are, e.g. GOD gets 2 for hp
        /// and 1.5 for speed.
        /// </summary>
        public static classStruct[] ClassStructs() => Classes.Select((c, i) => new classStruct
        {
            class_id = i, ClassName = c.name, skilltree = Prefab(c.name + "SkillTree"),
            multi_hp = c.hp, multi_melee = c.melee, multi_magic = c.magic, multi_range = c.range, multi_speed = c.speed,
        }).ToArray();

        // ---- items: item 0 is the bare hand, the basic attack without a weapon ----
        public static itemStruct[] Items() => new[]
        {
            Item(0, "Bare Hand", itemStruct.Item_type.Weapon, itemStruct.Weapon_type.Melee, "punch_attack", "Fists."),
            Item(1, "Wooden Sword", itemStruct.Item_type.Weapon, itemStruct.Weapon_type.Melee, "sword_attack", "A training sword.", melee: 5, price: 100),
            Item(2, "Magic Staff", itemStruct.Item_type.Weapon, itemStruct.Weapon_type.Magic, "magic_attack", "Shoots magic balls.", magic: 5, price: 150),
            Item(3, "Short Bow", itemStruct.Item_type.Weapon, itemStruct.Weapon_type.Range, "arrow_attack", "Shoots arrows.", range: 5, price: 120),
            Item(4, "Iron Helmet", itemStruct.Item_type.Head, itemStruct.Weapon_type.None, null, "Guards the head.", hp: 20, price: 80),
            Item(5, "Leather Armor", itemStruct.Item_type.Body, itemStruct.Weapon_type.None, null, "Light armour.", hp: 30, speed: 1, price: 120),
            Item(6, "Lucky Charm", itemStruct.Item_type.Artifact, itemStruct.Weapon_type.None, null, "Feels lucky.", melee: 2, magic: 2, price: 200),
            Item(7, "Bread", itemStruct.Item_type.Food, itemStruct.Weapon_type.None, null, "Restores 20 hp.", hp: 20, price: 10),
            Item(8, "Red Potion", itemStruct.Item_type.Potion, itemStruct.Weapon_type.None, null, "Restores 40 hp and 30 mana.", hp: 40, mana: 30, price: 30),
            Item(9, "Slime Jelly", itemStruct.Item_type.Object, itemStruct.Weapon_type.None, null, "Dropped by slimes.", price: 5),
            Item(10, "Arrowhead", itemStruct.Item_type.Object, itemStruct.Weapon_type.None, null, "Dropped by goblins.", price: 8),
        };

        /// <summary>
        /// A null attack name gives a null attack prefab, which is how armour, food and objects get
        /// none. The icon name is the item name without spaces, e.g. "Wooden Sword" becomes
        /// "WoodenSword". Every stat and the price default to 0 unless named.
        /// </summary>
        static itemStruct Item(int id, string name, itemStruct.Item_type type, itemStruct.Weapon_type weapon, string attack, string detail,
            float hp = 0, float melee = 0, float magic = 0, float range = 0, float speed = 0, float mana = 0, int price = 0) => new itemStruct
        {
            item_id = id, item_name = name, item_type = type, weapon_type = weapon, attack_for_spawing = attack == null ? null : Prefab(attack),
            item_icon = Art(name.Replace(" ", "")), item_detail = detail, hp_increase = hp, melee_increase = melee, magic_increase = magic,
            range_increase = range, speed_increase = speed, mana_increase = mana, price = price,
        };

        // ---- skills: id = index, index 0 empty; each prefab carries its script's name ----
        public static readonly (string prefab, string name, skillinfoStruct.skill_rarities rarity, string detail)[] Skills =
        {
            (null, "", skillinfoStruct.skill_rarities.None, ""),
            ("DashSkill", "Dash", skillinfoStruct.skill_rarities.Common, "Run faster for a moment."),
            ("bombSkill", "Bomb", skillinfoStruct.skill_rarities.Common, "Throw a bomb that explodes after 5 s."),
            ("slahSkill", "Slash", skillinfoStruct.skill_rarities.Common, "A sword slash toward the mouse."),
            ("teleportSkill", "Teleport", skillinfoStruct.skill_rarities.Rare, "Blink to the mouse, if close enough."),
            ("splashStrikeSkill", "Splash Strike", skillinfoStruct.skill_rarities.Rare, "A flurry of strikes."),
            ("reflexSpriteSkill", "Reflex Sprite", skillinfoStruct.skill_rarities.Rare, "A starlight you can turn once."),
            ("sniperVoidSkill", "Void Sniper", skillinfoStruct.skill_rarities.Epic, "Charge, then fire a void shot."),
            ("terrorMeteoroidSkill", "Terror Meteoroid", skillinfoStruct.skill_rarities.Legendary, "A meteor that hits everyone."),
            ("devilGlobeSkill", "Devil Globe", skillinfoStruct.skill_rarities.Epic, "An orb that strikes three times."),
            ("devil_hell_lock", "Hell Lock", skillinfoStruct.skill_rarities.Epic, "A fire shot that rings its target with fire."),
            ("devil_lock_skill", "Devil Lock", skillinfoStruct.skill_rarities.Rare, "A grab that stuns."),
            ("devil_sniper_skill", "Devil Sniper", skillinfoStruct.skill_rarities.Legendary, "Aim for a second, then shoot."),
            ("devourSkill", "Devour", skillinfoStruct.skill_rarities.Epic, "Take 15% less damage for a while."),
            ("dragonCrushSkill", "Dragon Crush", skillinfoStruct.skill_rarities.Epic, "Leap and crack the ground."),
            ("dragon_chrage_skill", "Dragon Charge", skillinfoStruct.skill_rarities.Rare, "Hold to charge, release to fire."),
            ("dragon_fire_skill", "Dragon Fire", skillinfoStruct.skill_rarities.Rare, "A fire ball that stuns."),
            ("dragon_slash_skill", "Dragon Slash", skillinfoStruct.skill_rarities.Legendary, "Three lunging slashes."),
            ("mech_atomic_gun_skill", "Atomic Gun", skillinfoStruct.skill_rarities.Mythical, "Hold a gun that fires explosions."),
            ("ninja_blow_trick_skill", "Blow Trick", skillinfoStruct.skill_rarities.Rare, "A hidden land mine."),
            ("ninja_kunai_skill", "Kunai", skillinfoStruct.skill_rarities.Common, "Three kunai in a row."),
            ("ninja_shuriken_skill", "Shuriken", skillinfoStruct.skill_rarities.Rare, "A shuriken that comes back."),
            ("ninja_swap_skill", "Swap", skillinfoStruct.skill_rarities.Epic, "Swap places with a player."),
            ("slimeEatSkill", "Slime Eat", skillinfoStruct.skill_rarities.Epic, "Swallow a player, then spit it out."),
            ("slimeSlashSkill", "Slime Slash", skillinfoStruct.skill_rarities.Common, "A slimy slash."),
            ("slimeSpiltSkill", "Slime Split", skillinfoStruct.skill_rarities.Rare, "Throw three slime drops."),
            ("slime_is_liquid_skill", "Liquid Slime", skillinfoStruct.skill_rarities.Luxurious, "Melt and move fast, then burst."),
            ("slime_spin_skill", "Slime Spin", skillinfoStruct.skill_rarities.Rare, "Spin with stunning blobs."),
        };

        /// <summary>
        /// skill_id is the array index. Entry 0 has a null prefab, so it gets a null icon and null
        /// skillPrefabs. The other icons are the prefab name plus "Icon", e.g. "DashSkillIcon".
        /// </summary>
        public static skillinfoStruct[] SkillList() => Skills.Select((s, i) => new skillinfoStruct
        {
            skill_id = i, skillName = s.name, skillDetail = s.detail, skill_rarity = s.rarity,
            icon = s.prefab == null ? null : Art(s.prefab + "Icon"), skillPrefabs = s.prefab == null ? null : Prefab(s.prefab),
        }).ToArray();

        /// <summary>
        /// Gives the index of the first entry with that prefab name, e.g. "bombSkill" gives 2. An
        /// unknown name gives -1, and null gives 0 because entry 0's prefab is null.
        /// </summary>
        public static int SkillId(string prefab) => System.Array.FindIndex(Skills, s => s.prefab == prefab);

        // ---- levels: the exp needed at level 0; playerStat fills the other levels ----
        public static float[] Exp()
        {
            // There are 101 entries, one for each level from 0 to 100.
            var exp = new float[101];
            // Only level 0 gets a value here; the other 100 entries stay 0.
            exp[0] = 100;
            return exp;
        }
    }
}
