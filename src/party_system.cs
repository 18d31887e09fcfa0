/*
 * Drives one player's party board UI and sends the RPCs that create, leave, delete and fill
 * parties. The board shows one of two menus. The create-or-join menu lists every party from the
 * shared partyListMaster. The in-party menu shows the members, the players who can be invited and,
 * for the leader only, a delete button. A team_id of 0 marks a player with no party throughout.
 * Button actions broadcast buffered RPCs, and their handlers at the end of the class change each
 * client's partyListMaster, so every client keeps the same party data.
 */
using System.Collections.Generic;
using Photon.Pun;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class party_system:MonoBehaviour
{
    private uiPlayer uiPlayerScript;
    private PhotonView pv;
    private playerStat player;
    public GameObject create_or_join_menu;
    public GameObject in_party_menu;
    public GameObject party_list_content_prefab;
    /// <summary>
    /// Other players who are already in a party; getPartyPlayerList refills it each time the board
    /// opens.
    /// </summary>
    private List<playerStat> playerThatHasPartyList = new List<playerStat>();
    public GameObject invite_player_content_prefab;
    public Transform party_request_join_content;
    public TMP_InputField inputer_party_name;

    [Header("In party Menu")]
    public TextMeshProUGUI team_name_text;
    public TextMeshProUGUI title_team_member_count;
    public Transform party_member_list_content;
    public GameObject member_list_content_prefab;
    public GameObject leave_party_button;
    public GameObject delete_party_button;

    [Header("Invite Player Menu")]
    public Transform invite_content;

    private void Start()
    {
        uiPlayerScript = GetComponent<uiPlayer>();
        pv = GetComponent<PhotonView>();
        player = GetComponent<playerStat>();
    }

    /// <summary>
    /// Only the owning player opens the board, and which menu appears depends on whether this
    /// player already has a team id.
    /// </summary>
    public void openPartyBoard()
    {
        pv = GetComponent<PhotonView>();
        if (!pv.IsMine) return;
        uiPlayerScript.OpenPartyBoard();
        if (player.team_id != 0)
        {
            openCreate_or_join_menu(false);
        }
        else
        {
            openCreate_or_join_menu(true);
        }

        getPartyPlayerList();
        spawn_party_list_content();
    }

    /// <summary>
    /// True shows the create-or-join menu and refreshes the party list; false shows the in-party
    /// menu and rebuilds its content.
    /// </summary>
    public void openCreate_or_join_menu(bool b)
    {
        create_or_join_menu.SetActive(b);
        in_party_menu.SetActive(!b);
        if(!b)
        {
            in_party_menu.SetActive(!b);
            applyInfoToInPartyMenu();
        }
        else
        {   
            
            
            getPartyPlayerList();
            spawn_party_list_content();
        }
    }

    public void closePartyBoard()
    {
        pv = GetComponent<PhotonView>();
        if (!pv.IsMine) return;
        uiPlayerScript = GetComponent<uiPlayer>();
        uiPlayerScript.ClosePartyBoard();
    }

    private void getPartyPlayerList()
    {
        pv = GetComponent<PhotonView>();
        var list = FindObjectsOfType<playerStat>();
        playerThatHasPartyList.Clear();
        foreach (var item in list)
        {
            // Keeps players with a non-zero team id and skips this player's own object by
            // comparing view ids.
            if(item.team_id !=0 && !(item.GetComponent<PhotonView>().ViewID == pv.ViewID))
            {
                playerThatHasPartyList.Add(item);
            }
        }
    }

    private void spawn_party_list_content()
    {
        var list_ = FindObjectOfType<partyListMaster>();

        // Destroy only takes effect later in the frame, so the children stay in place and indexing
        // up to childCount reaches each one.
        for (int i = 0; i < party_request_join_content.childCount; i++)
        {
            Destroy(party_request_join_content.GetChild(i).gameObject);
        }

        // Builds one row per party from the party id alone.
        foreach (var item2 in list_.partyList)
        {   

           var g = Instantiate(party_list_content_prefab , party_request_join_content);
           g.GetComponent<party_list_content_prefab>().applyInfo(item2.party_id);
        }
    }

    public void createPartyButton()
    {
        // An empty name does nothing.
        if(inputer_party_name.text != "")
        {
        openCreate_or_join_menu(false);
        createPartyFunction(inputer_party_name.text);

        }

    }
    #region Create_as_Leader
    /// <summary>
    /// The order matters. The party entry is created under the current index with this player as
    /// leader, this player is added as a member, its team id is set, and only then is the shared
    /// index raised by one. For example, with an index of 3, party 3 is created and the next party
    /// gets 4. AllBuffered makes late joiners replay the same sequence.
    /// </summary>
    public void createPartyFunction(string party_name)
    {
        var pMaster = FindObjectOfType<partyListMaster>();
        pv.RPC("addingPartyInfoStructToServer",RpcTarget.AllBuffered ,pMaster.current_party_id_index ,party_name ,pv.ViewID);
        pv.RPC("adding_team_member" ,RpcTarget.AllBuffered ,pMaster.current_party_id_index , pv.ViewID);
        pv.RPC("change_player_team_id" , RpcTarget.AllBuffered ,pMaster.current_party_id_index);
        pv.RPC("updateCurrentParty_index" , RpcTarget.AllBuffered ,1);
        // Rebuilds the in-party view once all the RPCs have been sent.
        openCreate_or_join_menu(false);
    }


    #endregion


    #region updateInParty menu

    private void applyInfoToInPartyMenu()
    {
        pv = GetComponent<PhotonView>();
        if (!pv.IsMine) return;
        // Clears the previous member rows before rebuilding them.
        for (int i=0;  i < party_member_list_content.childCount; i++)
        {
            Destroy(party_member_list_content.GetChild(i).gameObject);
        }
        var partyM = FindObjectOfType<partyListMaster>();

        var teamid = GetComponent<playerStat>().team_id;
        updateInvitePlayerContent();
        show_delete_party_for_leader();
        leave_party_button.GetComponent<Button>().onClick.RemoveAllListeners();
        // The lambda reads player.team_id when the button is clicked, not when the listener is
        // added.
        leave_party_button.GetComponent<Button>().onClick.AddListener(() => leave_button(pv.ViewID , player.team_id));
        foreach (var item in partyM.partyList)
        {
            if(item.party_id == teamid)
            {
                team_name_text.text = item.party_name;
                var count = partyM.count_of_member(teamid);
                // With 3 members the heading reads Party Member (3/5).
                title_team_member_count.text = "Party Member ("+count.ToString()+"/5)";
                for (int i = 0; i < item.party_member_viewId.Length; i++)
                {   
                    // A view id of 0 is an empty slot and gets no row.
                    if(item.party_member_viewId[i] == 0)
                    {
                        continue;
                    }
                    var g = Instantiate(member_list_content_prefab, party_member_list_content);
                    g.GetComponent<member_content_prefab>().setView_id(item.party_member_viewId[i] , item.party_leader_viewId , pv.ViewID);
                    
                }
                // Only the matching party is shown, so the search stops there.
                break;
            }            
        }
        
    }

    public void updateInvitePlayerContent()
    {
        for (int i = 0; i < invite_content.childCount; i++)
        {
            Destroy(invite_content.GetChild(i).gameObject);
        }
        var list = FindObjectsOfType<playerStat>();
        foreach (var item in list)
        {
            // Only players without a party are offered for invite, and each row gets this player's
            // team id.
            if(item.team_id == 0)
            {
                var g = Instantiate(invite_player_content_prefab , invite_content);
                g.GetComponent<invite_player_prefab>().applyInfo(item.GetComponent<PhotonView>().ViewID , player.team_id);
            }
        }
    }

    public void show_delete_party_for_leader()
    {
        var masterSTR = FindObjectOfType<partyListMaster>();
        var leader_id = masterSTR.getTeamLeader(player.team_id);
        // Only the party leader gets the delete button, wired to the team id current at click
        // time.
        if(leader_id == pv.ViewID)
        {
            delete_party_button.SetActive(true);
            delete_party_button.GetComponent<Button>().onClick.RemoveAllListeners();
            delete_party_button.GetComponent<Button>().onClick.AddListener(() => delete_party_button_func(player.team_id));    
        }
        else
        {
            delete_party_button.SetActive(false);
        }
    }


    public void leave_button(int member , int team_id)
    {
        // Only the owner sends the leave RPC.
        if (!pv.IsMine) return;
        pv.RPC("leave_party_function" ,RpcTarget.AllBuffered ,member , team_id );
    }

    public void delete_party_button_func(int team_id)
    {
        pv.RPC("delete_party" , RpcTarget.AllBuffered , team_id);
    }


    #endregion


    #region  RPC calling func [from server]

    /// <summary>
    /// The handlers below run on every client, including late joiners through the buffer, and each
    /// one changes that client's partyListMaster.
    /// </summary>
    [PunRPC]public void leave_party_function(int member , int team_id)
    {
        var pList = FindObjectOfType<partyListMaster>();
        pList.removeMemberFromTeam(member , team_id);
    }

    [PunRPC]public void delete_party(int team_id)
    {
        var pMaster = FindObjectOfType<partyListMaster>();
        pMaster.delete_party(team_id);
    }

    [PunRPC] public void quick_remove(int member , int team_id)
    {
        var pmaster = FindObjectOfType<partyListMaster>();
        pmaster.quick_remove_member(member , team_id);
    }
    
    /// <summary>
    /// Adds amount to the shared next-party id; createPartyFunction sends 1 after each new party.
    /// </summary>
    [PunRPC] private void updateCurrentParty_index(int amount)
    {        
        var g = FindObjectOfType<partyListMaster>();
        g.change_party_id_index(amount);
    }
    [PunRPC] private void addingPartyInfoStructToServer(int party_id , string party_name , int party_leader)
    {
        var partylistmaster = FindObjectOfType<partyListMaster>();
        partylistmaster.adding_party_list(party_id , party_name, party_leader);
        
    }
    [PunRPC]private void adding_team_member(int party_id , int member)
    {
        var pList = FindObjectOfType<partyListMaster>();
        pList.addind_party_member(party_id, member);
    } 

    [PunRPC] private void kick_function(int member , int team_id)
    {
        var pList = FindObjectOfType<partyListMaster>();
     pList.removeMemberFromTeam(member  ,team_id);
    }
    
    #endregion

}
