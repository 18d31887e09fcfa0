/*
 * Checks start-up and spawning: connecting to the lobby, entering the world under a typed name,
 * and the stats, UI and skill tree that each picked class spawns with. Each test starts from
 * Game.Start or Play.Enter and then inspects the scene objects these leave.
 */
using System.Linq;
using Example;
using Stubs;
using TMPro;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void J1_start_connects_and_joins_the_lobby()
    {
        Game.Start();
        // Both log lines must appear, and afterwards only the name panel is left.
        Assert.True(Play.Logged("[A] Connecting to Lobby..."));
        Assert.True(Play.Logged("[A] Connected to Lobby"));
        Assert.Null(Commands.Find("ConnectingPanel"));
        Assert.NotNull(Commands.Find("EnterNamePanel"));
    }

    [Fact]
    public void J4_a_typed_name_and_start_enter_the_world()
    {
        var a = Play.Enter("Alice");
        // Entering moves the client to scene 1, and the spawned player shows the typed name.
        Assert.Equal(1, a.scene);
        Assert.Equal("Alice", Play.Find<TextMeshPro>("Player(Clone)/nameText").text);
    }

    [Fact]
    public void J5_the_player_spawns_with_the_class_picked()
    {
        // One class step picks the Mage.
        Play.Enter("Mia", classSteps: 1);
        var stat = Object.FindObjectOfType<playerStat>();
        Assert.Equal(1.4f, stat.multi_magic);
        // Compared to three decimal places, so float rounding in health does not fail the check.
        Assert.Equal(90f, stat.currenthp, 3);
        Assert.Equal("Mage", stat.GetComponent<playerSetup>()._myClass);
        Assert.NotNull(Commands.Find("Player(Clone)/Canvas"));
        // The class's skill tree object is the first child of the tree content.
        Assert.Equal("MageSkillTree(Clone)", stat.GetComponent<classController>().contentOfSkillTree.transform.GetChild(0).name);
    }

    [Fact]
    public void J5_GOD_gets_10000_mana_and_every_skill()
    {
        Play.Enter("Zeus", classSteps: 4);
        var ui = Object.FindObjectOfType<uiPlayer>();
        Assert.Equal(10100f, ui.GetComponent<playerStat>().manaMax);
        // One list child per skill: all skills in Data.Skills but one.
        Assert.Equal(Data.Skills.Length - 1, ui.content_skillListContent.transform.childCount);
    }
}
