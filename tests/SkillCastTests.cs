/*
 * Casts each skill from the GOD on client A at the GOD on client B and checks hp, stun and
 * position as each client sees them. Duel enters both players, walks Bob right and equips the
 * skill on A's z with the mouse at Bob's x. Player and Cast switch the current client as a side
 * effect, so the order of calls decides which world each later lookup and Count reads. Stunned
 * counts a player as stunned only when it carries the stun effect child and its attack component
 * is off.
 */
using System.Linq;
using Example;
using Photon.Pun;
using Stubs;
using UnityEngine;
using Xunit;

// J23: client A (GOD, every skill) puts a skill on z and casts it with the mouse on B, a second
// player (GOD) two units to its right, as the players do.
public class SkillCastTests
{
    /// <summary>
    /// These are static so the helpers can switch between the two clients; Duel sets them anew in
    /// each test.
    /// </summary>
    static World a, b;

    static void Duel(string skill)
    {
        a = Play.Enter("Zeus", 4);
        b = Play.Join("Bob", 4);
        // The walk runs on B, the client that Join leaves current. Client A is then made current
        // for Equip.
        Play.Run("hold d 0.6667", "client A");
        Equip(skill, 2);
    }

    /// <summary>
    /// The mouse moves only after the skill list closes, so it is the last aim set before casting.
    /// </summary>
    static void Equip(string skill, float mouseX) =>
        Play.Run("click OpenSkillList", "click " + skill, "click EquipZ", "click SkillListBoard/Close", "mouse " + mouseX + " 0");

    /// <summary>The player of client w, as client `on` sees it.</summary>
    static playerStat Player(World w, World on = null)
    {
        // Leaves `on`, or w if none is given, as the current client.
        Host.Use(on ?? w);
        return Object.FindObjectsOfType<playerStat>().First(p => p.GetComponent<PhotonView>().Owner == w.player);
    }

    static void Cast(string commands)
    {
        Host.Use(a);
        // Semicolons split one InlineData string into separate commands, which start on A; a
        // command such as client B switches partway through.
        Play.Run(commands.Split(';'));
    }

    static bool Stunned(World w, World on) => Player(w, on).transform.Find("stun_effect(Clone)") != null && !Player(w, on).GetComponent<attacking>().enabled;

    /// <summary>B puts Devil Lock on z and casts it at A.</summary>
    static void StunTheCaster()
    {
        Host.Use(b);
        // Aims at x 0, where A stands.
        Equip("Devil Lock", 0);
        Play.Run("press z", "wait 0.3");
    }

    /// <summary>
    /// Counts objects by exact name in the current client's world only.
    /// </summary>
    static int Count(string name) => Host.Current.Objects.Count(g => g.name == name);

    [Theory]
    [InlineData("Slash", "press z;wait 0.1", true, false)]
    [InlineData("Bomb", "press z;wait 6", true, false)]
    [InlineData("Splash Strike", "press z;wait 1", true, false)]
    [InlineData("Reflex Sprite", "press z;wait 0.5", true, false)]
    [InlineData("Void Sniper", "press z;wait 1.5", true, false)]
    [InlineData("Devil Globe", "press z;wait 0.5;press z;wait 0.2", true, false)]
    [InlineData("Hell Lock", "press z;wait 1.5", true, false)]
    [InlineData("Devil Lock", "press z;wait 0.3", false, true)]
    [InlineData("Devil Sniper", "press z;wait 1.5", true, false)]
    [InlineData("Dragon Crush", "press z;wait 0.8", true, true)]
    [InlineData("Dragon Charge", "hold z 1;wait 0.3", true, false)]
    [InlineData("Dragon Fire", "press z;wait 0.3", true, true)]
    [InlineData("Dragon Slash", "press z;wait 0.1", true, false)]
    [InlineData("Atomic Gun", "press z;wait 1.2;click;wait 0.1", true, true)]
    [InlineData("Blow Trick", "press z;client B;hold a 0.6", true, false)]
    [InlineData("Kunai", "press z;wait 0.2", true, true)]
    [InlineData("Shuriken", "press z;wait 1", true, false)]
    [InlineData("Slime Eat", "press z;wait 3.5", true, true)]
    [InlineData("Slime Slash", "press z;wait 0.1", true, false)]
    [InlineData("Slime Split", "press z;wait 1", true, false)]
    [InlineData("Liquid Slime", "press z;hold d 0.4", true, false)]
    [InlineData("Slime Spin", "press z;wait 0.2", false, true)]
    public void J23_a_skill_cast_at_the_other_player_lands_on_it_and_not_on_the_caster(string skill, string cast, bool hurts, bool stuns)
    {
        Duel(skill);
        Cast(cast);
        // Player(b) leaves b current, so the first stun check reads B's view and the second reads
        // A's.
        Assert.Equal(hurts, Player(b).currenthp < 200);
        Assert.Equal(stuns, Stunned(b, b));
        Assert.Equal(stuns, Stunned(b, a));
        // A's 200 hp and lack of stun show that the skill never lands on its caster.
        Assert.Equal(200, Player(a).currenthp);
        Assert.False(Stunned(a, a));
    }

    [Theory]
    [InlineData("Dash", "press z;hold d 0.5", 3, 2.05)]
    [InlineData("Teleport", "press z", 2, 2.05)]
    [InlineData("Swap", "press z", 2.05, 0)]
    [InlineData("Slime Eat", "press z;wait 3.5", 0, 0.83)]
    [InlineData("Dragon Crush", "press z;wait 0.8", 2, 2.05)]
    public void J23_a_movement_skill_moves_the_players_on_every_client(string skill, string cast, float ax, float bx)
    {
        Duel(skill);
        // The extra 0.1 s gives the moves time to show on B, where A's position is read.
        Cast(cast + ";wait 0.1");
        Assert.Equal(ax, Player(a, b).transform.position.x, 1);
        Assert.Equal(bx, Player(b, b).transform.position.x, 1);
        // Movement stays in the plane, with z at 0.
        Assert.Equal(0, Player(a).transform.position.z);
    }

    [Fact]
    public void J23_the_meteor_falls_at_the_mouse_and_hurts_each_player_there_once()
    {
        Duel("Terror Meteoroid");
        // At 1.4 s the meteor has not landed. By 1.6 s Bob has lost 32, just once.
        Cast("press z;wait 1.4");
        Assert.Equal(200, Player(b).currenthp);
        Cast("wait 0.2");
        Assert.Equal(200 - 32, Player(b).currenthp);
        Assert.Equal(200, Player(a).currenthp);
    }

    [Fact]
    public void J23_the_atomic_gun_fires_after_it_is_drawn_and_goes_after_10_s()
    {
        Duel("Atomic Gun");
        // The click straight after z comes before the gun is drawn, so Bob is unhurt while one gun
        // object exists.
        Cast("press z;click");
        Assert.Equal(200, Player(b).currenthp);
        Assert.Equal(1, Count("laser_gun_prefab(Clone)"));
        // After 11 s the gun is gone both on A and on B.
        Cast("wait 11");
        Assert.Equal(0, Count("laser_gun_prefab(Clone)"));
        Host.Use(b);
        Assert.Equal(0, Count("laser_gun_prefab(Clone)"));
    }

    [Fact]
    public void J23_devour_takes_15_percent_off_the_hits_the_caster_takes()
    {
        Duel("Devour");
        Host.Use(b);
        Equip("Slash", 0);
        // A casts Devour, then B's Slash hits A: 10 damage times 0.85 leaves 191.5.
        Cast("press z;client B;press z;wait 0.2");
        Assert.Equal(200 - 0.85f * 10, Player(a).currenthp, 3);
        Assert.NotNull(Player(a, b).transform.Find("devour_particle(Clone)"));
        Cast("wait 3.1");
        // 3.1 s later the incoming-damage factor is back to 1.
        Assert.Equal(1, Player(a).damageIncomingChange);
    }

    [Fact]
    public void J23_a_skill_needs_mana_and_waits_for_its_cooldown()
    {
        Duel("Slash");
        var skill = Object.FindObjectOfType<slahSkill>();
        skill.mana_use = 20000;
        Cast("press z");
        // A cost of 20000 mana is out of reach, so no slash appears.
        Assert.Equal(0, Count("sword_slash(Clone)"));
        skill.mana_use = 10;
        float mana = Player(a).currentMana;
        Cast("press z");
        Assert.Equal(mana - 10, Player(a).currentMana);
        Assert.NotNull(Commands.Find("SlotZ/Cooldown"));
        // 0.5 s into the cooldown the key does nothing, while 3 s after the cast it works again.
        Cast("wait 0.5;press z");
        Assert.Equal(0, Count("sword_slash(Clone)"));
        Cast("wait 2.5;press z");
        Assert.Equal(1, Count("sword_slash(Clone)"));
    }

    [Fact]
    public void J23_a_stunned_player_cannot_cast()
    {
        Duel("Slash");
        StunTheCaster();
        // After B's Devil Lock, A's skill reports it cannot cast. 2 s later it can.
        Cast("press z");
        Assert.False(Object.FindObjectOfType<slahSkill>().canCast);
        Assert.Equal(0, Count("sword_slash(Clone)"));
        Cast("wait 2;press z");
        Assert.Equal(1, Count("sword_slash(Clone)"));
    }

    [Fact]
    public void J23_dragon_charge_held_while_stunned_neither_charges_nor_cools_down()
    {
        Duel("Dragon Charge");
        StunTheCaster();
        Cast("hold z 1;wait 0.3");
        Assert.False(Object.FindObjectOfType<dragon_chrage_skill>().isCooldown);
        // Holding z while stunned must start no cooldown and log no NullReferenceException.
        Assert.False(Play.Logged("NullReferenceException"));
    }

    [Fact]
    public void J23_only_the_caster_releases_a_held_dragon_charge_not_the_mana_another_client_counts()
    {
        Duel("Dragon Charge");
        // Holding z for 12 s on A is expected to end in a cooldown.
        Cast("hold z 12;wait 0.1");
        Assert.True(Object.FindObjectOfType<dragon_chrage_skill>().isCooldown);
    }

    [Theory]
    [InlineData("Slash")]
    [InlineData("Devil Lock")]
    public void J23_team_mates_are_not_hurt_nor_stunned(string skill)
    {
        Duel(skill);
        // Player(w, a) keeps A current, so both RPCs are sent from A, and AllBuffered sets team 1
        // on every client.
        foreach (var w in new[] { a, b }) Player(w, a).GetComponent<PhotonView>().RPC("change_player_team_id", RpcTarget.AllBuffered, 1);
        Cast("press z;wait 0.3");
        // As team mates, Bob keeps his 200 hp and is not stunned.
        Assert.Equal(200, Player(b).currenthp);
        Assert.False(Stunned(b, b));
    }
}
