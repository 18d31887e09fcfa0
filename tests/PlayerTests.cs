/*
 * Plays one or two connected clients through Play's commands to check movement, chat, hits, death
 * and revive, the door, UI boards, level-ups, healing, cooldowns and team rules. Player looks a
 * character up by owner nickname in whichever client is current, so a test uses the client command
 * before reading another client's view. The expected numbers rest on a punch dealing 6.5, the
 * Mage's 90 max hp, the Warrior's 120 and the dummy's 1000.
 */
using System.Linq;
using Example;
using Photon.Pun;
using TMPro;
using UnityEngine;
using Xunit;

public class PlayerTests
{
    /// <summary>That player's copy in the current client's world.</summary>
    static playerStat Player(string name) => Object.FindObjectsOfType<playerStat>().First(p => p.pv.Owner.NickName == name);

    /// <summary>Alice (Warrior) on client A and Bob (Mage) on client B, both at the spawn point; A is current.</summary>
    static void AliceAndBob(bool healing = false)
    {
        Play.Enter("Alice");
        Play.Join("Bob", classSteps: 1);
        Play.Run("client A");
        if (!healing) Play.NoHealing();
    }

    /// <summary>
    /// Clicks are 0.45 s apart, well past the 0.2 s gap that the cooldown test shows is too short.
    /// </summary>
    static void Punches(int n) { for (int i = 0; i < n; i++) Play.Run("click", "wait 0.45"); }

    [Fact]
    public void J5_every_client_sees_each_players_class_animation()
    {
        AliceAndBob();
        Assert.Equal("MageAnimator", Player("Bob").player_anim.runtimeAnimatorController.name);
        Play.Run("client B");
        Assert.Equal("MageAnimator", Player("Bob").player_anim.runtimeAnimatorController.name);
        Assert.Equal("WarriorAnimator", Player("Alice").player_anim.runtimeAnimatorController.name);
    }

    [Fact]
    public void J6_keys_move_the_player_but_not_while_typing_in_chat()
    {
        Play.Enter("Alice");
        var me = Player("Alice");
        // While d is held the animator speed is 1. The short wait lets the move settle at about x
        // 2, checked to one decimal.
        Play.Run("hold d 1");
        Assert.Equal(1f, me.player_anim.GetFloat("speed"));
        Play.Run("wait 0.1");
        Assert.Equal(2f, me.transform.position.x, 1);
        // Typing into the chat field keeps the d key from moving the player.
        Play.Run("type ChatInput hi", "hold d 1");
        Assert.Equal(2f, me.transform.position.x, 1);
    }

    [Fact]
    public void J7_chat_shows_over_the_player_on_every_client_for_two_seconds()
    {
        AliceAndBob();
        Play.Run("type ChatInput hello", "click SendButton");
        // Sending clears the input field.
        Assert.Equal("", Play.Find<TMP_InputField>("ChatInput").text);
        Play.Run("client B");
        Assert.Equal("hello", Play.Find<TextMeshPro>("textOnline").text);
        Play.Run("wait 2.1");
        // The bubble is gone after 2.1 s.
        Assert.Null(Commands.Find("textOnline"));
    }

    [Fact]
    public void J8_a_click_hits_the_other_player_and_the_dummy()
    {
        AliceAndBob();
        // Half a second to the right brings Alice next to Bob. Aiming at (0, 0) and clicking deals
        // 6.5, which takes Bob from 90 to 83.5.
        Play.Run("hold d 0.5", "wait 0.1", "mouse 0 0", "click", "wait 0.1", "client B");
        Assert.Equal(83.5f, Player("Bob").currenthp);
        // Walking further right to the dummy and aiming at (4, 0) takes its 1000 hp down by the
        // same 6.5.
        Play.Run("client A", "wait 0.5", "hold d 0.75", "wait 0.1", "mouse 4 0", "click", "wait 0.1");
        Assert.Equal(993.5f, Object.FindObjectOfType<Dummy>().currentHp);
    }

    [Fact]
    public void J9_a_hit_shows_on_the_bars_of_every_client_with_a_damage_number()
    {
        AliceAndBob();
        Play.Run("hold d 0.5", "wait 0.1", "mouse 0 0", "click", "wait 0.1");
        // Alice's client shows Bob's world-space bar and the 6.5 damage number. Bob's own HUD
        // shows the same hp and the battle board.
        Assert.Equal("83.5/90.0", Player("Bob").hp_text_worldspace.text);
        Assert.Equal("6.5", Play.Find<TextMeshPro>("showingDamageTextPrefab(Clone)").text);
        Play.Run("client B");
        Assert.Equal("83.5/90.0", Play.Find<TextMeshProUGUI>("HUD/HealthText").text);
        Assert.NotNull(Commands.Find("HUD/BattleBoard"));
        // The Mage's 90 comes from a base of 100 plus no bonus, times 0.9.
        Assert.Equal("HP : 90 ((100 + 0) x 0.9)", Play.Find<TextMeshProUGUI>("StatBoard/HpStat").text);
    }

    [Fact]
    public void J10_the_fall_zone_kills_and_revive_brings_back_half_hp_at_the_spawn()
    {
        Play.Enter("Alice");
        Play.NoHealing();
        var me = Player("Alice");
        // Holding s for 4 s walks into the fall zone. Death shows 0 of the Warrior's 120.
        Play.Run("hold s 4");
        Assert.True(me.isDead);
        Assert.Equal("0.0/120.0", Play.Find<TextMeshProUGUI>("HUD/HealthText").text);
        Assert.Equal("dead", Play.Find<Animation>("DeadScene/Panel").playing);
        var fallen = me.transform.position;
        // A dead player can't move.
        Play.Run("hold a 0.5");
        Assert.Equal(fallen, me.transform.position);
        Play.Run("click ReviveButton");
        Assert.False(me.isDead);
        Assert.Null(Commands.Find("DeadScene"));
        // Revive puts the player back at the origin with half of 120 hp.
        Assert.Equal(Vector3.zero, me.transform.position);
        Assert.Equal(60f, me.currenthp, 3);
    }

    [Fact]
    public void A_fall_kills_even_while_devour_lessens_the_hits()
    {
        Play.Enter("Zeus", classSteps: 4);
        // GOD is four steps right. Devour goes on z and is cast before the fall, yet the fall
        // still kills, down to 0 of 200.
        Play.Run("click OpenSkillList", "click Devour", "click EquipZ", "click SkillListBoard/Close", "press z", "hold s 2.5");
        Assert.True(Player("Zeus").isDead);
        Assert.Equal("0.0/200.0", Play.Find<TextMeshProUGUI>("HUD/HealthText").text);
    }

    [Fact]
    public void J11_the_door_moves_a_player_who_walks_in_to_its_place()
    {
        Play.Enter("Alice");
        Play.Run("hold a 3");
        var at = Player("Alice").transform.position;
        // Walking left for 3 s through the door leaves the player at y 6 and past x -12.
        Assert.Equal(6f, at.y);
        Assert.True(at.x < -12);
    }

    [Fact]
    public void J12_boards_open_and_close_hiding_the_menu_chat_and_skill_bar()
    {
        Play.Enter("Alice");
        var ui = Object.FindObjectOfType<uiPlayer>();
        var bar = ui.skillSetSystem.transform.GetChild(0).GetComponent<RectTransform>();
        Play.Run("click OpenSkillTree");
        Assert.True(ui.skillTreeSystem.activeSelf);
        Assert.False(ui.MenuButton.activeSelf || ui.ChatSystem.activeSelf);
        // With the skill tree open, the menu and chat hide and the skill bar drops to y -100. The
        // skill list instead raises it to 63.
        Assert.Equal(-100f, bar.anchoredPosition.y);
        Play.Run("click SkillTreeBoard/Close");
        Assert.False(ui.skillTreeSystem.activeSelf);
        Assert.True(ui.MenuButton.activeSelf && ui.ChatSystem.activeSelf);
        Play.Run("click OpenSkillList");
        Assert.True(ui.skilListBoard.activeSelf);
        Assert.Equal(63f, bar.anchoredPosition.y);
        Play.Run("click SkillListBoard/Close", "click AdditionArrow", "wait 1");
        Assert.False(ui.skilListBoard.activeSelf);
        // The addition arrow triggers the board's down animation and turns the arrow by 180
        // degrees.
        Assert.Equal("down", ui.anim_additionBoard.lastTrigger);
        Assert.Equal(180f, ui.arrowDownAdditionBoard.transform.eulerAngles.z, 0);
    }

    [Fact]
    public void J13_key_B_says_hello_on_every_client_and_the_test_skill_casts_on_t()
    {
        AliceAndBob();
        Play.Run("press b");
        // The [A] and [B] prefixes on the logged lines tell the two clients apart.
        Assert.True(Play.Logged("[A] Hello") && Play.Logged("[B] Hello"));
        var skill = Player("Alice").transform.Find("AttackingContent/TestSkill").GetComponent<skillSet>();
        Assert.Equal("t", skill.keycode);
        Play.Run("press t");
        Assert.True(skill.isCooldown);
        // Casting on t starts the cooldown and leaves 90 mana.
        Assert.Equal(90f, Player("Alice").currentMana);
    }

    [Fact]
    public void Exp_levels_up_only_past_the_threshold_giving_a_point_each_level()
    {
        Play.Enter("Alice");
        var me = Player("Alice");
        Play.Run("click CheatButton", "click CheatButton");
        // Two cheat clicks reach exactly 100 exp without a level-up, so the threshold must be
        // passed, not just met. The third click's 50 levels up with 50 left over and gives one
        // point.
        Assert.Equal((0, 0, 100f), (me.level, me.point, me.currentExp));
        Play.Run("click CheatButton");
        Assert.Equal((1, 1, 50f), (me.level, me.point, me.currentExp));
        me.addExp(200);
        // Adding 200 makes 250 on level 1. Two more levels leave 19, so those two thresholds add
        // up to 231, and each level gives one point.
        Assert.Equal((3, 3, 19f), (me.level, me.point, me.currentExp));
    }

    [Fact]
    public void Hp_heals_only_once_the_battle_is_over()
    {
        AliceAndBob(healing: true);
        // Healing stays on here. Bob is hit, and his hp is read 1.1 s later.
        Play.Run("hold d 0.5", "wait 0.1", "mouse 0 0", "click", "client B", "wait 1.1");
        var bob = Player("Bob");
        float hit = bob.currenthp;
        Play.Run("wait 3.5");
        // 3.5 s later his hp is unchanged, but 2.5 s after that healing has started.
        Assert.Equal(hit, bob.currenthp);
        Play.Run("wait 2.5");
        Assert.True(bob.currenthp > hit);
    }

    [Fact]
    public void Basic_attack_waits_a_cooldown_that_speed_shortens()
    {
        Play.Enter("Alice");
        var dummy = Object.FindObjectOfType<Dummy>();
        Play.Run("hold d 1.25", "wait 0.1", "mouse 4 0", "click", "wait 0.2", "click", "wait 0.3");
        // With clicks 0.2 s apart only the first one lands: 1000 − 6.5 = 993.5.
        Assert.Equal(993.5f, dummy.currentHp);
        // At speed 30 both clicks 0.15 s apart land: 993.5 − 2 × 6.5 = 980.5.
        Player("Alice").speed = 30;
        Play.Run("click", "wait 0.15", "click", "wait 0.1");
        Assert.Equal(980.5f, dummy.currentHp);
    }

    [Fact]
    public void Damage_follows_the_weapon_type_and_never_hurts_the_caster()
    {
        AliceAndBob();
        Play.Run("client B");
        var attack = Player("Bob").GetComponent<attacking>();
        // The Mage's basic attack does 4. Switching to type 2 raises it to 5.6 and shows a magic
        // staff.
        Assert.Equal(4f, attack.damage_use);
        attack.changeBasicAttack(2);
        Assert.Equal(5.6f, attack.damage_use, 3);
        Play.Run("click", "wait 0.1");
        // Bob's own attack leaves his hp at 90.
        Assert.Equal(90f, Player("Bob").currenthp);
        Play.Run("client A");
        Assert.Equal("MagicStaff", Player("Bob").GetComponent<playerSetup>().itemHolder.GetComponent<SpriteRenderer>().sprite.name);
        // On A, the 5.6 number and Alice's lower hp show that the staff attack reaches her.
        Assert.Equal("5.6", Play.Find<TextMeshPro>("showingDamageTextPrefab(Clone)").text);
        Assert.True(Player("Alice").currenthp < 120);
    }

    [Fact]
    public void Team_mates_do_not_hurt_each_other_but_other_teams_do()
    {
        AliceAndBob();
        // AllBuffered sets the team id on every client.
        Player("Alice").pv.RPC("change_player_team_id", RpcTarget.AllBuffered, 1);
        Player("Bob").pv.RPC("change_player_team_id", RpcTarget.AllBuffered, 1);
        // With both on team 1, Alice's punch leaves Bob at 90. Once Bob moves to team 2, the next
        // punch takes 6.5.
        Play.Run("hold d 0.5", "wait 0.1", "mouse 0 0", "click", "wait 0.5", "client B");
        var bob = Player("Bob");
        Assert.Equal(90f, bob.currenthp);
        bob.pv.RPC("change_player_team_id", RpcTarget.AllBuffered, 2);
        Play.Run("client A", "click", "wait 0.1");
        Assert.Equal(83.5f, bob.currenthp);
    }

    [Fact]
    public void At_0_hp_the_player_dies_and_its_collider_and_attack_stop()
    {
        AliceAndBob();
        Play.Run("hold d 0.5", "wait 0.1", "mouse 0 0");
        // 15 punches of 6.5 make 97.5, which is past Bob's 90.
        Punches(15);
        Play.Run("client B");
        var bob = Player("Bob");
        Assert.True(bob.isDead);
        Assert.True(bob.currenthp <= 0);
        // Death turns off both the collider and the attack component and shows the revive button.
        Assert.False(bob.GetComponent<BoxCollider2D>().enabled || bob.GetComponent<attacking>().enabled);
        Assert.NotNull(Commands.Find("DeadScene/ReviveButton"));
    }
}
