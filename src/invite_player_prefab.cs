/*
 * Fills one invite row. The name comes from the owner of the PhotonView with view_id. The button
 * sends take_send_invite, with view_id and team_id, to every client through that same view.
 */
using Photon.Pun;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class invite_player_prefab : MonoBehaviour
{
    public TextMeshProUGUI player_name;
    public Button invite_button;

    public void applyInfo(int view_id, int team_id)
    {
        player_name.text = PhotonNetwork.GetPhotonView(view_id).Owner.NickName;
        invite_button.onClick.AddListener(() => sending_invite(view_id, team_id));
    }

    void sending_invite(int view_id, int team_id)
    {
        PhotonNetwork.GetPhotonView(view_id).RPC("take_send_invite", RpcTarget.All, view_id, team_id);
    }
}
