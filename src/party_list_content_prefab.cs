/*
 * Fills one row of the party browser from partyListMaster and sends a join request when its button
 * is clicked. A party with five members shows its count in red and gets no click listener. After a
 * request the button shows wait_icon on red for 10 seconds and ignores further clicks. It then
 * returns to send_icon on green.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Photon.Pun;

public class party_list_content_prefab : MonoBehaviour
{
    bool canClick = true;

    public int team_id_this;
    public TextMeshProUGUI team_name;
    public TextMeshProUGUI team_count;
    public Button request_join_button;
    public Sprite send_icon;
    public Sprite wait_icon;

    
    private PhotonView pv;

    private void Start() {
        // The root PhotonView is the player's, and its ViewID is sent as the requester.
        pv = transform.root.GetComponent<PhotonView>();

        request_join_button.transform.GetComponent<Image>().color = new Color(0.09545213f, 0.6132076f, 0.1453575f);
    }

    public void applyInfo(int team_id) {
        partyListMaster plm = FindObjectOfType<partyListMaster>();

        foreach (partyInfoStruct party in plm.partyList) {
            if (party.party_id == team_id) {
                team_id_this = team_id;

                team_name.text = party.party_name;

                int temp = plm.count_of_member(team_id);
                team_count.text = temp.ToString();

                if (temp >= 5) {
                    team_count.color = Color.red;
                } else {
                    request_join_button.onClick.AddListener(() => sending_request());
                }
            }
        }

    }

    void sending_request() {
        partyListMaster plm = FindObjectOfType<partyListMaster>();

        // The member count is checked again, since the party may have filled after the row was
        // built.
        if (!canClick || (plm.count_of_member(team_id_this) >= 5)) return;
        
        request_join_button.transform.GetChild(0).GetComponent<Image>().sprite = wait_icon;
        request_join_button.transform.GetComponent<Image>().color = new Color(0.8396226f, 0.2711544f, 0.2653524f);

        // Sent to every client with the party id and the requester's ViewID.
        pv.RPC("take_send_warn_request", RpcTarget.All, team_id_this, pv.ViewID);

        canClick = false;
        StartCoroutine(waitForClick());
    }

    IEnumerator waitForClick() {
        yield return new WaitForSeconds(10f);

        request_join_button.transform.GetChild(0).GetComponent<Image>().sprite = send_icon;
        request_join_button.transform.GetComponent<Image>().color = new Color(0.09545213f, 0.6132076f, 0.1453575f);

        canClick = true;
    }
}
