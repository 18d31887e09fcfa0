/*
 * Runs the lobby as a fresh player does: picking a class with the arrows, hover boards, the
 * background timer and the name check on Start. Each test starts from Game.Start or Play.Enter and
 * reads state back from roomManager, UI components and the scenes of the Host's clients.
 */
using Example;
using Stubs;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LobbyTests
{
    /// <summary>
    /// There is no null check here, so a missing object fails the test with an exception instead of
    /// a failed assert.
    /// </summary>
    static string Text(string name) => Play.Find<TextMeshProUGUI>(name).text;

    [Fact]
    public void J2_the_arrows_step_through_the_classes_and_pick_one()
    {
        Game.Start();
        // Three steps right from Warrior at index 0 land on index 3, which is shown 1-based as 4
        // of 5.
        Play.Run("click RightArrow", "click RightArrow", "click RightArrow");
        Assert.Equal("< 4 / 5 >", Text("ClassIndex"));
        Assert.Equal("Ninja", Text("ClassName"));
        Assert.Equal(3, Object.FindObjectOfType<roomManager>()._classId);
        Assert.Equal("NinjaIcon", Play.Find<Image>("ClassImg3").sprite.name);
        Assert.True(Play.Find<Image>("ClassImg3/Lock").enabled);
        Assert.Equal("shake", Play.Find<Animation>("ClassImg3").playing);
        Assert.Equal("WarriorIcon", Play.Find<Image>("ClassImg0").sprite.name);
        Assert.Equal("MageIcon", Play.Find<Image>("ClassImg6").sprite.name);
    }

    [Fact]
    public void J2_the_picker_wraps_at_both_ends()
    {
        Game.Start();
        // Left from the first class wraps to the last, GOD, and right from there wraps back to
        // Warrior, id 0.
        Play.Run("click LeftArrow");
        Assert.Equal("GOD", Text("ClassName"));
        Assert.Equal("< 5 / 5 >", Text("ClassIndex"));
        Play.Run("click RightArrow");
        Assert.Equal("Warrior", Text("ClassName"));
        Assert.Equal(0, Object.FindObjectOfType<roomManager>()._classId);
    }

    [Fact]
    public void J3_hover_boards_and_the_cycling_background()
    {
        Game.Start();
        Play.Run("hover StatIcon1");
        Assert.Equal("Magic: power of spells", Text("ClassBoard/content"));
        Assert.Equal("MagicIcon", Play.Find<Image>("ClassBoard/icon").sprite.name);
        Play.Run("hover RaceIcon4");
        Assert.Null(Commands.Find("ClassBoard"));
        Assert.Equal("Elf: quick and keen", Text("RaceBoard/content"));
        // A hover with no target clears every board.
        Play.Run("hover");
        Assert.Null(Commands.Find("RaceBoard"));

        var background = Play.Find<SpriteRenderer>("Background");
        // After 3 s the background shows the second wall. After 6 s more it is back on the first.
        Play.Run("wait 3");
        Assert.Equal("LobbyWall1", background.sprite.name);
        Play.Run("wait 6");
        Assert.Equal("LobbyWall0", background.sprite.name);
    }

    [Fact]
    public void J4_an_empty_name_does_nothing()
    {
        Game.Start();
        // With no name typed, the client is still in scene 0 after 4 s, with the name panel up and
        // no connecting panel.
        Play.Run("click StartButton", "wait 4");
        Assert.Equal(0, Host.Current.scene);
        Assert.NotNull(Commands.Find("EnterNamePanel"));
        Assert.Null(Commands.Find("ConnectingPanel"));
    }

    [Fact]
    public void J4_a_name_used_in_the_room_is_refused_and_a_new_one_goes_on()
    {
        var a = Play.Enter("Alice");
        var b = Host.AddClient();
        // The commands after AddClient act on the new client b, as the b.scene checks show. The
        // name Alice is already held by a, so b stays in scene 0.
        Play.Run("wait 0.1", "type NameField Alice", "click StartButton", "wait 4");
        Assert.Equal(0, b.scene);
        Assert.NotNull(Commands.Find("EnterNamePanel"));
        // Client a still sees only its own player.
        Host.Use(a);
        Assert.Single(Object.FindObjectsOfType<playerStat>());

        Host.Use(b);
        // A free name goes through to scene 1, and both players then exist.
        Play.Run("type NameField Bob", "click StartButton", "wait 4");
        Assert.Equal(1, b.scene);
        Assert.Equal(2, Object.FindObjectsOfType<playerStat>().Length);
    }
}
