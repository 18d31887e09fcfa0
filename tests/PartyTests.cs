/*
 * Checks party creation, join requests, invites, kicks, leaving and deletion across several
 * clients driven by Play's commands. State gathers the party list and every player's team id from
 * each client and asserts that they all agree, so every comparison also checks that the clients
 * are in sync. Label reads a name tag under a given player's object as one client sees it, which
 * is how the colours and party titles are checked.
 */
using System.Linq;
using Example;
using Photon.Pun;
using Stubs;
using TMPro;
using UnityEngine;
using Xunit;

public class PartyTests
{
    /// <summary>
    /// Among the named client's objects, picks the T whose PhotonView owner has that nickname.
    /// First throws if there is none.
    /// </summary>
    static T Of<T>(string client, string owner) where T : Component =>
        Host.Clients.First(w => w.name == client).Objects.Select(g => g.GetComponent<T>())
            .First(c => c != null && c.GetComponent<PhotonView>().Owner.NickName == owner);

    /// <summary>The parties and the players' team ids, the same on every client.</summary>
    static string State()
    {
        var states = Host.Clients.Select(w =>
        {
            var m = w.Objects.Select(g => g.GetComponent<partyListMaster>()).First(c => c != null);
            // Each party prints as name#id, the leader's view id, then the non-zero member view
            // ids; 0 marks an unused member slot.
            var parties = m.partyList.Select(p => $"{p.party_name}#{p.party_id} lead {p.party_leader_viewId} [{string.Join(" ", p.party_member_viewId.Where(v => v != 0))}]");
            var teams = w.Objects.Select(g => g.GetComponent<playerStat>()).Where(s => s != null).Select(s => s.team_id);
            return string.Join("; ", parties) + " next " + m.current_party_id_index + " teams " + string.Join(" ", teams);
        }).Distinct().ToList();
        // Distinct collapses identical strings, so this passes only when all clients produce the
        // same state.
        Assert.Single(states);
        return states[0];
    }

    static TextMeshPro Label(string client, string owner, string label) =>
        Of<playerStat>(client, owner).transform.Find(label).GetComponent<TextMeshPro>();

    static string Text(string name) => Play.Find<TMP_Text>(name)?.text;

    /// <summary>A, then B and the others who accept A's invite; the leader's board stays open.</summary>
    static void Party(params string[] invited)
    {
        Play.Enter("Alice");
        foreach (var n in invited) Play.Join(n);
        Play.Run("client A", "click OpenParty", "type PartyNameField Alpha", "click Create");
        // Client letters follow join order, so invited[i] is on client 'B' + i; for example, Carol
        // at i = 1 is on C. A invites by name, the invitee accepts, then A is made current again.
        for (int i = 0; i < invited.Length; i++)
            Play.Run("click " + invited[i], "client " + (char)('B' + i), "click Accept", "client A");
    }

    [Fact]
    public void J24_create_ask_to_join_invite_with_team_colours_and_no_friendly_damage()
    {
        Play.Enter("Alice");
        Play.Join("Bob");
        // An empty party name is refused, and the create-or-join menu stays up.
        Play.Run("hold d 0.2", "client A", "click OpenParty", "type PartyNameField", "click Create");
        Assert.NotNull(Commands.Find("CreateOrJoinMenu"));
        Play.Run("type PartyNameField Alpha", "click Create", "client B", "click OpenParty", "click Alpha", "client A");
        Assert.Equal("Bob", Text("PartyRequestWarn/Title"));
        Play.Run("click Accept", "click Accept");

        Play.Join("Carol");
        Play.Run("hold d 0.2", "click OpenParty");
        Assert.Equal("2", Text("PartyListContent(Clone)/TeamCount"));
        // Back on A, a click at (1, 0) is expected to hurt Carol, who is outside the party, but
        // not Bob, who is a member.
        Play.Run("client A", "mouse 1 0", "click", "wait 0.1");
        Assert.Equal(Of<playerStat>("B", "Bob").apply_maxhp, Of<playerStat>("B", "Bob").currenthp);
        Assert.True(Of<playerStat>("C", "Carol").currenthp < Of<playerStat>("C", "Carol").apply_maxhp);

        Play.Run("click Close", "click OpenParty", "click Carol", "client C");
        Assert.Equal("Invite you to join party", Text("PartyRequestWarn/TitleSecond"));
        Play.Run("click Accept", "click Accept");
        Assert.Equal("Party Member (3/5)", Text("InPartyMenu/MemberCount"));
        // The view ids 1001, 2001 and 3001 belong to Alice, Bob and Carol, and all three carry
        // team 1. After the one party is created, the index reads 2.
        Assert.Equal("Alpha#1 lead 1001 [1001 2001 3001] next 2 teams 1 1 1", State());
        Assert.Equal("Alpha(Leader)", Label("C", "Alice", "partyNameText").text);
        Assert.Equal(new Color(1, 0.6267161f, 0), Label("C", "Alice", "nameText").color);
        Assert.Equal(new Color(1, 1, 1), Label("C", "Bob", "nameText").color);
    }

    [Fact]
    public void At_most_five_members_and_a_full_party_is_marked_and_refused()
    {
        Party("Bob", "Carol", "Dan", "Eve");
        Play.Join("Fay");
        Play.Run("click OpenParty");
        var count = Play.Find<TMP_Text>("PartyListContent(Clone)/TeamCount");
        // For the outsider, a five-member party shows its count in red.
        Assert.Equal(("5", Color.red), (count.text, count.color));
        Play.Run("click Alpha", "client A");
        // Fay's request never reaches A, so no title shows.
        Assert.Equal("", Text("PartyRequestWarn/Title"));
        Assert.Equal("Party Member (5/5)", Text("InPartyMenu/MemberCount"));
        Play.Run("click Close", "click OpenParty", "click Fay", "client F", "click Accept");
        // Even accepting A's invite leaves the party at five, and Fay's team id stays 0.
        Assert.Equal("Alpha#1 lead 1001 [1001 2001 3001 4001 5001] next 2 teams 1 1 1 1 1 0", State());
    }

    [Fact]
    public void A_kicked_member_is_out_a_leaving_leader_passes_the_lead_and_an_empty_party_goes()
    {
        Party("Bob", "Carol");
        // Bob's 2001 leaves the list and his team drops to 0.
        Play.Run("click Kick");
        Assert.Equal("Party Member (2/5)", Text("InPartyMenu/MemberCount"));
        Assert.Equal("Alpha#1 lead 1001 [1001 3001] next 2 teams 1 0 1", State());
        Play.Run("client A", "click Leave");
        // When the leader leaves, the lead passes to the remaining member, 3001, and Alice's team
        // becomes 0.
        Assert.Equal("Alpha#1 lead 3001 [3001] next 2 teams 0 0 1", State());
        Play.Run("client C", "click OpenParty");
        Assert.NotNull(Commands.Find("InPartyMenu/Delete"));
        Assert.NotNull(Commands.Find("Members/MemberContent(Clone)/Crown"));
        Play.Run("click Leave");
        // When the last member leaves, the party is removed, but the index stays at 2.
        Assert.Equal(" next 2 teams 0 0 0", State());
        Assert.NotNull(Commands.Find("CreateOrJoinMenu"));
        Assert.Null(Commands.Find("PartyListContent(Clone)"));
    }

    [Fact]
    public void The_leader_deletes_the_party_for_every_member()
    {
        Party("Bob");
        // Deleting clears the party and every team id and closes A's board, and B no longer sees
        // the party listed.
        Play.Run("click Delete");
        Assert.Equal(" next 2 teams 0 0", State());
        Assert.Null(Commands.Find("PartyBoard"));
        Play.Run("client B", "click OpenParty");
        Assert.Null(Commands.Find("PartyListContent(Clone)"));
    }
}
