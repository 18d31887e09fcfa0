/*
 * Keeps the party list for the room. Each entry holds an id, a name, the leader's ViewID and five
 * member slots, with 0 marking an empty slot. Membership changes reach players through buffered
 * change_player_team_id RPCs, where team 0 means no party. Removal clears the slot, hands off
 * leadership, deletes the party when it is empty, then refreshes the remaining members' menus.
 */
using System.Collections.Generic;
using UnityEngine;

using Photon.Pun;

public class partyListMaster : MonoBehaviour
{
    /// <summary>
    /// Starts at 1; only change_party_id_index changes it here.
    /// </summary>
    public int current_party_id_index = 1;

    public List<partyInfoStruct> partyList = new List<partyInfoStruct>();

    public void change_party_id_index(int amout) {
        current_party_id_index += amout;
    }

    /// <summary>
    /// The leader is not placed in a slot here, so it counts as a member only after
    /// addind_party_member adds it.
    /// </summary>
    public void adding_party_list(int party_id, string party_name, int party_leader) {
        partyInfoStruct temp = new partyInfoStruct();

        temp.party_id = party_id;
        temp.party_name = party_name;
        temp.party_leader_viewId = party_leader;
        temp.party_member_viewId = new int[5];

        partyList.Add(temp);
    }
    
    /// <summary>
    /// Fills the first empty slot of the matching party; if the party is full or the id is unknown,
    /// nothing happens and no RPC is sent.
    /// </summary>
    public void addind_party_member(int party_id, int member) {
        for (int i = 0; i < partyList.Count; i++) {
            if (partyList[i].party_id == party_id) {
                for (int j = 0; j < partyList[i].party_member_viewId.Length; j++) {
                    if (partyList[i].party_member_viewId[j] == 0) {
                        //enslot for client
                        partyList[i].party_member_viewId[j] = member;

                        //TEAMING
                        PhotonNetwork.GetPhotonView(member).GetComponent<PhotonView>().RPC("change_player_team_id", RpcTarget.AllBuffered, partyList[i].party_id);
                        
                        //exit method
                        return;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Counts non-zero slots, so {12, 0, 34, 0, 0} gives 2; an unknown party id gives 0.
    /// </summary>
    public int count_of_member(int party_id) {
        for (int i = 0; i < partyList.Count; i++) {
            if (partyList[i].party_id == party_id) {
                int count = 0;

                foreach (int e in partyList[i].party_member_viewId) {
                    if (e != 0) {
                        count++;
                    }
                }

                return count;
            }
        }

        return 0;
    }

    //----------

    public int getTeamLeader(int team_id) {
        for (int i = 0; i < partyList.Count; i++) {
            if (partyList[i].party_id == team_id) {
                return partyList[i].party_leader_viewId;
            }
        }

        // 0 means no party with that id was found.
        return 0;
    }

    public void reloadPartyMemberAll(int team_id) {
        for (int i = 0; i < partyList.Count; i++) {
            if (partyList[i].party_id == team_id) {
                for (int j = 0; j < partyList[i].party_member_viewId.Length; j++) {
                    if (partyList[i].party_member_viewId[j] != 0) {
                        // Each client only refreshes the menu of the member it owns, reopening it
                        // with false.
                        if (PhotonNetwork.GetPhotonView(partyList[i].party_member_viewId[j]).GetComponent<PhotonView>().IsMine) {
                            PhotonNetwork.GetPhotonView(partyList[i].party_member_viewId[j]).GetComponent<party_system>().openCreate_or_join_menu(false);   
                        }
                    }
                }
            }
        }
    }

    public string getPartyName(int team_id) {
        for (int i = 0; i < partyList.Count; i++) {
            if (partyList[i].party_id == team_id) {
                return partyList[i].party_name;
            }
        }

        // null when no party matches the id.
        return null;
    }

    public void removeMemberFromTeam(int member, int team_id) {
        for (int i = 0; i < partyList.Count; i++) {
            if (partyList[i].party_id == team_id) {
                for (int j = 0; j < partyList[i].party_member_viewId.Length; j++) {
                    if (partyList[i].party_member_viewId[j] == member) {
                        //Remove member
                        partyList[i].party_member_viewId[j] = 0;

                        //TEAMING
                        PhotonNetwork.GetPhotonView(member).GetComponent<PhotonView>().RPC("change_player_team_id", RpcTarget.AllBuffered, 0);

                        //Check if leader is he, transfer leader
                        int temp = getTeamLeader(team_id);
                        // Leadership moves after the slot is cleared, so the leaving member cannot
                        // be picked again.
                        if (member == temp) {
                            transfer_leader(team_id);
                        }

                        //Check if anyone is not in party, out the party out
                        if (count_of_member(team_id) <= 0) {
                            delete_party(team_id);
                        }

                        // Reopens the removed player's own menu with true, unlike the false used
                        // for members still in the party.
                        PhotonNetwork.GetPhotonView(member).GetComponent<party_system>().openCreate_or_join_menu(true);

                        //resetMemberInfo in this team
                        reloadPartyMemberAll(team_id);
                        
                        //exit method
                        return;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Same removal, hand-off and deletion as removeMemberFromTeam, but without resetting the
    /// member's team id or reopening their menu.
    /// </summary>
    public void quick_remove_member(int member, int team_id) {
        for (int i = 0; i < partyList.Count; i++) {
            if (partyList[i].party_id == team_id) {
                for (int j = 0; j < partyList[i].party_member_viewId.Length; j++) {
                    if (partyList[i].party_member_viewId[j] == member) {
                        //Remove member
                        partyList[i].party_member_viewId[j] = 0;

                        //Check if leader is he, transfer leader
                        int temp = getTeamLeader(team_id);
                        if (member == temp) {
                            transfer_leader(team_id);
                        }

                        //Check if anyone is not in party, out the party out
                        if (count_of_member(team_id) <= 0) {
                            delete_party(team_id);
                        }


                        //resetMemberInfo in this team
                        reloadPartyMemberAll(team_id);
                        
                        //exit method
                        return;
                    }
                }
            }
        }
    }

    /// <summary>
    /// The loop does not stop at the first filled slot, so the last filled slot becomes leader: {0,
    /// 21, 0, 35, 0} makes 35 the leader. With all slots empty the leader stays unchanged.
    /// </summary>
    public void transfer_leader(int team_id) {
        for (int i = 0; i < partyList.Count; i++) {
            if (partyList[i].party_id == team_id) {
                for (int j = 0; j < partyList[i].party_member_viewId.Length; j++) {
                    if (partyList[i].party_member_viewId[j] != 0) {
                        //Transferring
                        partyInfoStruct temp = partyList[i];
                        temp.party_leader_viewId = partyList[i].party_member_viewId[j];
                        partyList[i] = temp;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Resets every member's team id to 0 on all clients, closes their party boards, clears the
    /// slots and then removes the entry from the list.
    /// </summary>
    public void delete_party(int team_id) {
        for (int i = 0; i < partyList.Count; i++) {
            if (partyList[i].party_id == team_id) {
                for (int j = 0; j < partyList[i].party_member_viewId.Length; j++) {
                    if (partyList[i].party_member_viewId[j] != 0) {
                        //clean team id
                        PhotonNetwork.GetPhotonView(partyList[i].party_member_viewId[j]).GetComponent<PhotonView>().RPC("change_player_team_id", RpcTarget.AllBuffered, 0);
                        //close party
                        PhotonNetwork.GetPhotonView(partyList[i].party_member_viewId[j]).GetComponent<party_system>().closePartyBoard();
                        //remove
                        partyList[i].party_member_viewId[j] = 0;
                    }
                }

                //finaly, remove from list of party
                partyList.Remove(partyList[i]);
            }
        }
    }
}
