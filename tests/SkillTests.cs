/*
 * Drives the player's skill features end to end through scripted input, then checks the resulting
 * UI and stats for gacha rolls, learning skill-tree nodes, and binding skills to keys. Each test
 * first enters the world with Play.Enter, which picks the character by name and class steps. It
 * then inspects the skill list, tree nodes and attack slots through static helpers that read the
 * single uiPlayer in the scene. Where a test uses classSteps 4, the list already holds all but one
 * of Data.Skills, as StartTests asserts.
 */
using System.Linq;
using Example;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SkillTests
{
    /// <summary>
    /// Looked up on every access rather than stored, so each test reads the uiPlayer of the world
    /// it just entered.
    /// </summary>
    static uiPlayer Ui => Object.FindObjectOfType<uiPlayer>();

    /// <summary>
    /// Takes only direct children, in sibling order; a child without T gives a null entry rather
    /// than being skipped.
    /// </summary>
    static T[] Children<T>(Transform t) where T : Component => t.Cast<Transform>().Select(c => c.GetComponent<T>()).ToArray();

    /// <summary>
    /// Skill names in list order, top to bottom; tests compare this to exact arrays, so both order
    /// and count matter.
    /// </summary>
    static string[] Listed() => Children<skillListButton>(Ui.content_skillListContent.transform).Select(b => b.skillName).ToArray();

    /// <summary>
    /// Tree nodes and the lines between them sit under the first child of the first child of the
    /// skill tree, and are found there by object name, e.g. "Line Toughness - Splash Strike".
    /// </summary>
    static Transform Node(string name) => Ui.skillTreeSystem.transform.GetChild(0).GetChild(0).Find(name);

    /// <summary>Walks up, then right onto the gachaer at (6, 6), and opens the gacha board.</summary>
    static void Gacha(string name, int classSteps, string seconds)
    {
        Play.Enter(name, classSteps);
        Play.Run("hold w " + seconds, "hold d " + seconds);
        // Fails before space is pressed if the walk did not end on the gachaer.
        Assert.Equal("< Press Space For Gacha >", Ui.hintTextPlayer.text);
        Play.Run("press space");
    }

    [Fact]
    public void J19_a_roll_at_the_gachaer_shows_the_skill_and_lists_it()
    {
        Gacha("Gina", 0, "3");
        Play.Run("click Roll");
        var shown = Play.Find<TextMeshProUGUI>("SkillGive/Name").text;
        // Single also fails on an empty name, or on a name that matches no skill or more than one.
        var skill = Data.Skills.Single(s => s.name == shown && shown != "");
        Assert.Equal(skill.rarity.ToString(), Play.Find<TextMeshProUGUI>("SkillGive/Rarity").text);
        // A first roll lists exactly the rolled skill and nothing else.
        Assert.Equal(new[] { shown }, Listed());
    }

    [Fact]
    public void Gacha_gives_no_skill_twice()
    {
        Gacha("Zeus", 4, "2");
        // Five rolls on a list that already holds Data.Skills.Length - 1 skills; the count must
        // stay the same, so no roll adds a skill already known.
        for (int i = 0; i < 5; i++) Play.Run("click Roll");
        // A roll still shows a skill name, so the count check is not passing only because nothing
        // was shown.
        Assert.NotEqual("", Play.Find<TextMeshProUGUI>("SkillGive/Name").text);
        Assert.Equal(Data.Skills.Length - 1, Listed().Length);
    }

    [Fact]
    public void J21_a_learned_node_spends_its_point_gives_its_stats_and_skill()
    {
        Play.Enter("Wara");
        // Hovering Slash before clicking checks that the detail board names the node.
        Play.Run("click CheatButton", "click CheatButton", "click CheatButton", "click OpenSkillTree", "hover Slash");
        Assert.StartsWith("Slash", Play.Find<TextMeshProUGUI>("DetailBoard/Text").text);
        // The bare hover moves the pointer off the node before the click; the final assert expects
        // no detail board left afterwards.
        Play.Run("hover", "click Slash");
        var stat = Ui.GetComponent<playerStat>();
        // Three cheat clicks and one learned node leave 0 points, and melee ends at 7.
        Assert.Equal(0, stat.point);
        Assert.Equal(7f, stat.melee);
        Assert.Equal(new[] { "Slash" }, Listed());
        Assert.Null(Commands.Find("SkillTreeBoard/Content/WarriorSkillTree(Clone)/DetailBoard"));
    }

    [Fact]
    public void A_node_needs_a_point_and_one_learned_prerequisite()
    {
        Play.Enter("Wara");
        // With no points yet, clicking Toughness must not learn it.
        Play.Run("click OpenSkillTree", "click Toughness");
        Assert.False(Node("Toughness").GetComponent<checkLineSkill>().isLearn);
        Play.Run("click CheatButton", "click CheatButton", "click CheatButton", "click CheatButton", "click CheatButton");
        // Dash still fails with points in hand, because none of its prerequisites is learned.
        Play.Run("click Dash");
        Assert.False(Node("Dash").GetComponent<checkLineSkill>().isLearn);
        // Learning Toughness makes Splash Strike learnable; only Splash Strike is then listed, so
        // Toughness adds stats but no listed skill.
        Play.Run("click Toughness", "click Splash Strike");
        Assert.True(Node("Splash Strike").GetComponent<checkLineSkill>().isLearn);
        var stat = Ui.GetComponent<playerStat>();
        Assert.Equal(0, stat.point);
        Assert.Equal(120f, stat.maxhp);
        Assert.Equal(new[] { "Splash Strike" }, Listed());
        Color Line(string name) => Node(name).GetComponent<Image>().color;
        // Only the line from the learned prerequisite turns orange (1, 0.6, 0); the Slash line
        // keeps another color because Slash was never learned.
        Assert.Equal(new Color(1f, 0.6f, 0f), Line("Line Toughness - Splash Strike"));
        Assert.NotEqual(new Color(1f, 0.6f, 0f), Line("Line Slash - Splash Strike"));
    }

    [Fact]
    public void J22_an_equipped_skill_casts_from_its_key_and_shows_its_cooldown()
    {
        Play.Enter("Zeus", classSteps: 4);
        Play.Run("click OpenSkillList", "click Dash", "click EquipZ");
        Assert.Equal("Run faster for a moment.", Ui.skillListDetailContent.text);
        // Slot 0 is the Z slot; the later move to X lands in slot 1.
        var slot = Ui.skillset_button_list[0];
        Assert.Equal("DashSkillIcon", slot.image.sprite.name);
        // Equipping creates the skill's object under AttackingContent, and that object holds the
        // key it fires on.
        var dash = Ui.AttackingContent.transform.Find("DashSkill(Clone)").GetComponent<skillSet>();
        Assert.Equal("z", dash.keycode);
        Play.Run("click Close", "press z");
        Assert.True(dash.isCooldown);
        Assert.True(slot.cooldownBoard.gameObject.activeSelf);
        // After 3.1 seconds, both the cooldown flag and its board must be cleared.
        Play.Run("wait 3.1");
        Assert.False(dash.isCooldown);
        Assert.False(slot.cooldownBoard.gameObject.activeSelf);
    }

    [Fact]
    public void One_button_is_selected_a_used_key_is_replaced_and_an_equipped_skill_moves()
    {
        Play.Enter("Zeus", classSteps: 4);
        // Clicking Bomb after Dash leaves only Bomb selected.
        Play.Run("click OpenSkillList", "click Dash", "click Bomb");
        var buttons = Children<skillListButton>(Ui.content_skillListContent.transform);
        Assert.Equal(new[] { "Bomb" }, buttons.Where(b => b.isSelected).Select(b => b.skillName));
        // Binding Dash to Z while Bomb holds that key replaces Bomb: its object is removed and its
        // button is no longer marked equipped.
        Play.Run("click EquipZ", "click Dash", "click EquipZ");
        var content = Ui.AttackingContent.transform;
        Assert.Null(content.Find("bombSkill(Clone)"));
        Assert.False(buttons.Single(b => b.skillName == "Bomb").isEquip);
        // Binding the already equipped Dash to X moves it: slot 0 is cleared, slot 1 shows its
        // icon, and its object now fires on x.
        Play.Run("click EquipX");
        Assert.False(Ui.skillset_button_list[0].image.enabled);
        Assert.Equal("DashSkillIcon", Ui.skillset_button_list[1].image.sprite.name);
        Assert.Equal("x", content.Find("DashSkill(Clone)").GetComponent<skillSet>().keycode);
    }
}
