// The Player's party board and its request / invite pop-up.
using UnityEngine;
using static Example.Editor;

namespace Example
{
    static class PartyUi
    {
        public static void Build(GameObject player, uiPlayer ui, party_system party, party_request_warn warn)
        {
            Btn(ui.partyMainBoard.transform, "Close", party, "closePartyBoard");
        }
    }
}
