// Enemies and loot (J14, J15) and the rules they rest on, played in scene 1.
using System.Linq;
using Photon.Pun;
using Stubs;
using UnityEngine;
using Xunit;

/// <summary>
/// Plays scene 1 with one to three clients. Play.Enter opens the first client and Play.Join adds
/// more; Host.Use picks whose world the static helpers read, and Play.Run feeds timed input. Most
/// tests walk the local player into the Slime's patrol area and click it to death, then compare
/// money, exp, the first bag slot and any item(Clone) drop on each client.
/// </summary>
public class EnemyTests
{
    static Enemy Slime => Play.Find<Enemy>("Slime");
    /// <summary>
    /// Picks the playerStat whose PhotonView is owned locally, so with several clients it is the
    /// current client's own player; First throws if there is none.
    /// </summary>
    static playerStat Me => Object.FindObjectsOfType<playerStat>().First(s => s.pv.IsMine);
    static slotInventory Bag => Me.GetComponent<inventory>().slots[0];

    // from the spawn point (0, 0) into the Slime's patrol area (8..10, 4..6)
    static void WalkToSlime() => Play.Run("hold d 4", "hold w 2", "wait 0.5");

    static void KillSlime()
    {
        // Clicks at most 20 times with 0.4 s pauses and stops as soon as Slime no longer finds a
        // live enemy.
        for (int i = 0; i < 20 && Slime; i++) Play.Run("click", "wait 0.4");
    }

    [Fact]
    public void J14_a_slime_chases_touches_and_dies_for_money_exp_and_its_drop()
    {
        Play.Enter("Alice");
        WalkToSlime();
        Assert.True(Vector2.Distance(Me.transform.position, Slime.transform.position) < 0.1f);
        Assert.True(Me.currenthp < Me.apply_maxhp);
        Assert.Equal("30/30", Slime.enemy_hp_text.text);
        KillSlime();
        Assert.Null(Slime);
        // A player who never hits keeps 1000 money and 0 exp (see the three-client test), so the
        // kill is worth 10 money and 40 exp.
        Assert.Equal((1010, 40f), (Me.currentMoney, Me.currentExp));
        Assert.Equal(9, Bag.item_id);
    }

    /// <summary>Alice, one of that item in her bag's first slot (or in every slot), kills the Slime while Bob stays at the spawn point (or enters after it).</summary>
    static (World, World) AliceKillsTheSlime(int itemInBag, bool fillTheBag = false, bool bobEntersAfter = false)
    {
        var a = Play.Enter("Alice");
        var b = bobEntersAfter ? null : Play.Join("Bob");
        Host.Use(a);
        // Take(99) covers every slot of a bag with up to 99 slots, leaving no room for the drop;
        // Take(1) fills only the first slot.
        foreach (var slot in Me.GetComponent<inventory>().slots.Take(fillTheBag ? 99 : 1))
        {
            slot.applyInfo(itemInBag);
            slot.changeAmountOfItem(1);
        }
        WalkToSlime();
        KillSlime();
        Play.Run("wait 0.5");
        // When bobEntersAfter is set, Bob is still null here and joins only now, after the kill
        // and the half-second wait.
        return (a, b ?? Play.Join("Bob"));
    }

    [Fact]
    public void J15_the_drop_stacks_in_the_killers_bag_and_leaves_every_client()
    {
        var (_, b) = AliceKillsTheSlime(9);
        // The first slot already held one item 9, so picking up the dropped 9 stacks it to "x2".
        Assert.Equal((9, "x2"), (Bag.item_id, Bag.amount_text.text));
        Host.Use(b);
        Assert.Null(Play.Find<itemDrop>("item(Clone)"));
    }

    [Fact]
    public void A_full_bag_leaves_the_drop_for_a_player_with_room()
    {
        // Every slot holds item 10, so the Slime's drop (item 9) cannot be picked up and stays on
        // the ground as a SlimeJelly item(Clone).
        var (a, b) = AliceKillsTheSlime(10, fillTheBag: true);
        Assert.Equal(10, Bag.item_id);
        Assert.Equal("SlimeJelly", Play.Find<itemDrop>("item(Clone)").sr.sprite.name);
        Host.Use(b);
        // Bob's client shows the same drop as item 9. Walking over it puts it in Bob's first slot
        // and removes it from both worlds.
        Assert.Equal(9, Play.Find<itemDrop>("item(Clone)").item_id);
        WalkToSlime();
        Assert.Equal(9, Bag.item_id);
        Assert.Null(Play.Find<itemDrop>("item(Clone)"));
        Host.Use(a);
        Assert.Null(Play.Find<itemDrop>("item(Clone)"));
    }

    [Fact]
    public void A_client_who_enters_after_the_kill_sees_the_drop_and_takes_it()
    {
        var (a, _) = AliceKillsTheSlime(10, fillTheBag: true, bobEntersAfter: true);
        Assert.Equal("SlimeJelly", Play.Find<itemDrop>("item(Clone)").sr.sprite.name);
        WalkToSlime();
        Assert.Equal(9, Bag.item_id);
        Host.Use(a);
        Assert.Null(Play.Find<itemDrop>("item(Clone)"));
    }

    /// <summary>Alice and Bob walk to the Slime, and Bob hits it once.</summary>
    static void BobHitsTheSlimeBesideAlice(World a, World b)
    {
        Host.Use(a);
        WalkToSlime();
        Host.Use(b);
        WalkToSlime();
        Play.Run("click", "wait 0.4");
    }

    [Fact]
    public void Money_and_exp_go_to_every_hitter_and_no_one_else()
    {
        var a = Play.Enter("Alice");
        var b = Play.Join("Bob");
        var c = Play.Join("Cleo");
        BobHitsTheSlimeBesideAlice(a, b);
        Host.Use(a);
        KillSlime();
        // Alice and Bob both hit the Slime, so each ends at 1010 money and 40 exp; Cleo never hits
        // and keeps 1000 and 0.
        foreach (var (w, money) in new[] { (a, 1010), (b, 1010), (c, 1000) })
        {
            Host.Use(w);
            Assert.Equal((money, money == 1010 ? 40f : 0f), (Me.currentMoney, Me.currentExp));
        }
    }

    [Fact]
    public void An_enemy_picks_its_next_patrol_point_at_most_every_2_s_with_two_clients()
    {
        Play.Enter("Alice");
        Play.Join("Bob");
        // targetPos is private, so it is read by reflection to see when the Slime picks a new
        // patrol point.
        var target = typeof(Enemy).GetField("targetPos", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        var last = target.GetValue(Slime);
        // Both counters start at 1000, so the first change after the test starts never counts as a
        // short interval.
        int since = 1000, shortest = 1000;
        for (int frame = 0; frame < 60 * 20; frame++, since++)
        {
            Host.Step(1);
            if (target.GetValue(Slime).Equals(last)) continue;
            shortest = System.Math.Min(shortest, since);
            (last, since) = (target.GetValue(Slime), 0);
        }
        // 119 frames is about 2 s at 60 frames a second, with one frame of slack.
        Assert.True(shortest >= 119, "picked again after " + shortest + " frames");
    }

    [Fact]
    public void A_hitter_who_left_the_room_does_not_stop_the_kill()
    {
        var a = Play.Enter("Alice");
        var b = Play.Join("Bob");
        BobHitsTheSlimeBesideAlice(a, b);
        PhotonNetwork.LeaveRoom();
        Host.Use(a);
        KillSlime();
        Assert.Null(Slime);
        // Alice alone finishes the kill after Bob has left, and still gets the 10 money and the
        // item 9 drop.
        Assert.Equal((1010, 9), (Me.currentMoney, Bag.item_id));
    }

    [Fact]
    public void A_slime_sees_a_player_within_3_units_and_loses_it_beyond_5()
    {
        Play.Enter("Alice");
        Play.Run("hold w 2.5", "hold d 2.4", "wait 4");
        Assert.True(Slime.transform.position.x > 7.4f);
        Play.Run("hold d 1.2", "wait 1");
        Assert.True(Vector2.Distance(Me.transform.position, Slime.transform.position) < 1f);
        Play.Run("hold w 7", "wait 2");
        Assert.True(Vector2.Distance(Me.transform.position, Slime.transform.position) > 5f);
    }

    [Fact]
    public void A_slain_enemy_comes_back_7_s_later_at_its_own_points()
    {
        Play.Enter("Alice");
        WalkToSlime();
        KillSlime();
        Play.Run("hold a 3", "wait 3.5");
        // 3.5 s after the kill nothing has respawned; after 7.5 s the Slime is back at point 1,
        // above y 3.5.
        Assert.Null(Play.Find<Enemy>("Enemy(Clone)"));
        Play.Run("wait 4");
        var back = Play.Find<Enemy>("Enemy(Clone)");
        Assert.Equal((1, "Slime"), (back.point_id, back.enemy_name_text.text));
        Assert.True(back.transform.position.y > 3.5f);
    }

    [Fact]
    public void Stun_stops_and_slow_slows_an_enemy_on_every_client_for_its_time()
    {
        var a = Play.Enter("Alice");
        var b = Play.Join("Bob");
        // Both RPCs go to every client. The stun is checked in Alice's world (speed 0, then 1.2
        // after 1.1 s), and the slow in Bob's (speed 1, then back to 1.2).
        Slime.GetComponent<PhotonView>().RPC("take_stun", RpcTarget.All, 1f);
        Host.Use(a);
        Assert.Equal(0f, Slime.speed);
        Play.Run("wait 1.1");
        Assert.Equal(1.2f, Slime.speed);
        Slime.GetComponent<PhotonView>().RPC("take_slow", RpcTarget.All, 1f);
        Host.Use(b);
        Assert.Equal(1f, Slime.speed);
        Play.Run("wait 1.1");
        Assert.Equal(1.2f, Slime.speed);
    }

    [Fact]
    public void A_goblin_keeps_its_distance_and_shoots()
    {
        Play.Enter("Alice");
        Play.Run("hold d 4", "hold s 1.5", "wait 2");
        Assert.True(Vector2.Distance(Me.transform.position, Play.Find<Enemy>("Goblin").transform.position) > 2.5f);
        Assert.True(Me.currenthp < Me.apply_maxhp);
    }
}
