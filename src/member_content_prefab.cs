/*
 * Fills one row of a party member list: the member's nickname, a crown on the leader's row, and a
 * kick button shown only when the viewer is the leader.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Photon.Pun;

public class member_content_prefab : MonoBehaviour
{
    public int view_id;
    public TextMeshProUGUI player_name;
    public Image crown_img;
    public GameObject kick_button;

    //------------------------------------------------------------

    public void setView_id(int view_id_here, int leader_view, int player_view_id) {
        view_id = view_id_here;
        player_name.text = PhotonNetwork.GetPhotonView(view_id).Owner.NickName;

        /////LEADER/////
        //if player watch this
        if (player_view_id == leader_view) {
            kick_button.SetActive(true);
            int team_id = PhotonNetwork.GetPhotonView(view_id).GetComponent<playerStat>().team_id;
            // The member's ViewID and team_id are captured now, so a later team change does not
            // reach this listener.
            kick_button.GetComponent<Button>().onClick.AddListener(() => kick_button_apply(view_id_here, team_id));
        }
        /////////////////

        if (view_id == leader_view) {
            crown_img.enabled = true;
            kick_button.SetActive(false);
        }

    }

    void kick_button_apply(int target_id, int team_id) {
        // AllBuffered keeps the kick for players who join the room later.
        PhotonNetwork.GetPhotonView(target_id).GetComponent<PhotonView>().RPC("kick_function", RpcTarget.AllBuffered, target_id, team_id);
    }


}
