/*
 * Shows a party pop-up for join requests and invites, and turns an accepted one into party
 * membership on every client. A join request arrives through take_send_warn_request, which fills
 * the leader's pop-up through applyInfoRequestWarn. Accepting it goes through accept_function and
 * the buffered accept_RPC. An invite arrives through take_send_invite and is accepted through
 * acceptInviteFunction and accept_invite_rpc. Both paths share canClick, the accept button's
 * listener and the limit of 5 members.
 */
using Photon.Pun;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class party_request_warn:MonoBehaviour
{

    public TextMeshProUGUI title;
    public TextMeshProUGUI title_second;
    public Animation anim;
    public Button accept_button;
    public Button decline_button;
    /// <summary>
    /// Cleared after one accept, so further clicks send no second RPC until an apply method sets it
    /// back to true when the pop-up is filled again.
    /// </summary>
    private bool canClick = true;
    private PhotonView pv;
    [SerializeField]private int player_id;
    private void Start()
    {
        pv = GetComponent<PhotonView>();
    }

    /// <summary>
    /// Looks up the party's leader view and fills the pop-up on that view's component, not on the
    /// object that received the RPC.
    /// </summary>
    [PunRPC]public void take_send_warn_request(int team_id , int player_view_id)
    {
        var pList = FindObjectOfType<partyListMaster>();
        var leader_view_id = pList.getTeamLeader(team_id);
        PhotonNetwork.GetPhotonView(leader_view_id).GetComponent<party_request_warn>().applyInfoRequestWarn(team_id , player_view_id);
    }


    public void applyInfoRequestWarn(int team_id , int player_view_id)
    {
        canClick = true;
        
        var name = PhotonNetwork.GetPhotonView(player_view_id).Owner.NickName;
        
        title.text = name;
        title_second.text = "Request to join your party";
        anim.Play("pop_up");
        
        // Removing the old listeners first leaves a single accept handler, so an earlier request's
        // ids are not accepted along with this one.
        accept_button.onClick.RemoveAllListeners();
        accept_button.onClick.AddListener(() => accept_function(team_id , player_view_id));
    }

    public void closeRequestJoin()
    {
        anim.Play("pop_down");
    }

    public void accept_function(int team_id , int player_view_id)
    {
        var pLIstm = FindObjectOfType<partyListMaster>();
        // A full party, for example count_of_member returning 5, leaves the pop-up open and
        // canClick unchanged.
        if (!canClick || (pLIstm.count_of_member(team_id) >= 5)) return;
        anim.Play("pop_down");
        canClick = false;
        if (pv.IsMine)
        {
            // Buffered, so players who join later replay the member addition.
            pv.RPC("accept_RPC" , RpcTarget.AllBuffered , team_id , player_view_id);
        }
    }

    [PunRPC] public void accept_RPC(int team_id , int player_view_id)
    {
        var pList = FindObjectOfType<partyListMaster>();
        pList.addind_party_member(team_id , player_view_id);
        pList.reloadPartyMemberAll(team_id);
    }

    [PunRPC] public void take_send_invite(int view_id , int team_id)
    {
        pv = GetComponent<PhotonView>();
        // Every copy of this object gets the RPC, and only the one whose view id matches shows the
        // invite.
        if (!(pv.ViewID==view_id)) return;
        applInviteInfo(view_id , team_id);
    }

    public void applInviteInfo(int view_id , int team_id)
    {
        canClick = true;
        var pmaster = FindObjectOfType<partyListMaster>();
        foreach (var item in pmaster.partyList)
        {
            if(item.party_id == team_id)
            {
                title.text = item.party_name;
            }

        }
        
        title_second.text = "Invite you to join party";
        anim.Play("pop_up");
        
        accept_button.onClick.RemoveAllListeners();
        accept_button.onClick.AddListener(() => acceptInviteFunction(view_id , team_id));
    }
    public void acceptInviteFunction(int view_id , int team_id)
    {
        var pLIstm = FindObjectOfType<partyListMaster>();
        if (!canClick || (pLIstm.count_of_member(team_id) >= 5)) return;
        anim.Play("pop_down");
        canClick = false;
        if (pv.IsMine)
        {
            pv.RPC("accept_invite_rpc" , RpcTarget.AllBuffered , team_id , view_id);
        } 
    }

    [PunRPC] private void accept_invite_rpc(int team_id , int view_id)
    {
        pv = GetComponent<PhotonView>();
        // Runs on every client, but only the component on the invited player's view adds that
        // player, so each client adds the member once.
        if (!(pv.ViewID==view_id)) return;
        var pList = FindObjectOfType<partyListMaster>();
        pList.addind_party_member(team_id , view_id);
        pList.reloadPartyMemberAll(team_id);
    }

}
