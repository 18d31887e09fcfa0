// The Player's party board (create-or-join menu, in-party menu), its row prefabs and the request /
// invite pop-up.
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static Example.Editor;

namespace Example
{
    static class PartyUi
    {
        /// <summary>
        /// Fills fields of party_system and party_request_warn with objects made under the player's
        /// party board. It reads ui.partyMainBoard, so that board must exist before this runs;
        /// PlayerPrefab creates it just before calling here.
        /// </summary>
        public static void Build(GameObject player, uiPlayer ui, party_system party, party_request_warn warn)
        {
            var board = ui.partyMainBoard.transform;
            // The create-or-join menu is made with Ui's default, while the in-party menu below is
            // made with false.
            var create = Ui("CreateOrJoinMenu", board);
            party.create_or_join_menu = create;
            party.inputer_party_name = Ui("PartyNameField", create.transform).Add<TMP_InputField>();
            Btn(create.transform, "Create", party, "createPartyButton");
            party.party_request_join_content = Ui("PartyList", create.transform).transform;
            // The three row templates are made with a null parent, so they are not inside the
            // board; party_system reaches them only through these prefab fields.
            party.party_list_content_prefab = PartyListRow();

            var inParty = Ui("InPartyMenu", board, false);
            party.in_party_menu = inParty;
            party.team_name_text = Label(inParty.transform, "TeamName");
            party.title_team_member_count = Label(inParty.transform, "MemberCount");
            party.party_member_list_content = Ui("Members", inParty.transform).transform;
            party.member_list_content_prefab = MemberRow();
            party.invite_content = Ui("InviteList", inParty.transform).transform;
            party.invite_player_content_prefab = InviteRow();
            // Leave and Delete get a null target and method, so Btn is given no handler for them
            // here.
            party.leave_party_button = Btn(inParty.transform, "Leave", null, null).gameObject;
            party.delete_party_button = Btn(inParty.transform, "Delete", null, null).gameObject;
            Btn(board, "Close", party, "closePartyBoard");

            // the pop-up sits off-screen until its "pop_up" clip slides it in
            var popup = Ui("PartyRequestWarn", board.parent);
            // The pop-up is parented to board.parent, so it is a sibling of the party board rather
            // than a child of it.
            warn.anim = popup.Add<Animation>();
            warn.title = Label(popup.transform, "Title");
            warn.title_second = Label(popup.transform, "TitleSecond");
            warn.accept_button = Btn(popup.transform, "Accept", null, null);
            // Decline is the only pop-up button given a method, closeRequestJoin on warn; Accept
            // is given none here.
            warn.decline_button = Btn(popup.transform, "Decline", warn, "closeRequestJoin");
        }

        /// <summary>A party in the list: the whole row is its join button, the send/wait icon first.</summary>
        static GameObject PartyListRow()
        {
            // Made with no parent, as a standalone row for party_system to use as its template.
            var row = Ui("PartyListContent", null);
            var button = row.Add<Button>();
            row.Add<Image>();
            Picture(row.transform, "Icon", "SendIcon");
            // The Icon child starts out showing SendIcon, while send_icon and wait_icon are kept
            // as sprites so the script can switch between them.
            row.Add<party_list_content_prefab>(p =>
            {
                p.request_join_button = button;
                p.team_name = Label(row.transform, "TeamName");
                p.team_count = Label(row.transform, "TeamCount");
                p.send_icon = Art("SendIcon");
                p.wait_icon = Art("WaitIcon");
            });
            return row;
        }

        /// <summary>
        /// A member row: the PlayerName label, a crown picture that is created and then disabled,
        /// and a kick button created with active false, so a fresh row shows only the name.
        /// </summary>
        static GameObject MemberRow()
        {
            var row = Ui("MemberContent", null);
            row.Add<member_content_prefab>(m =>
            {
                m.player_name = Label(row.transform, "PlayerName");
                m.crown_img = Picture(row.transform, "Crown", "Crown");
                m.crown_img.enabled = false;
                m.kick_button = Btn(row.transform, "Kick", null, null, active: false).gameObject;
            });
            return row;
        }

        /// <summary>A player without a party: the row is its invite button, showing the name.</summary>
        static GameObject InviteRow()
        {
            var row = Ui("InvitePlayerContent", null);
            // The Image and Button sit on the row's own object, so clicking anywhere on the row
            // fires invite_button.
            row.Add<Image>();
            var button = row.Add<Button>();
            row.Add<invite_player_prefab>(i => { i.invite_button = button; i.player_name = Label(row.transform, "PlayerName"); });
            return row;
        }
    }
}
