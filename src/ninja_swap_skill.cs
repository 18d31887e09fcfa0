/*
 * Swaps positions between the local player and the player clicked with the skill key. Only the
 * owning client resolves the click and sends the target's position with the RPC. Every client then
 * moves both transforms.
 */
using UnityEngine;

using Photon.Pun;

public class ninja_swap_skill : skillSet
{
    //player info
    private PhotonView pv;

    //self
    private PhotonView pvSelf;

    //target_hold
    Vector3 target_temp_pos;
    int target_view_id;

    // Start is called before the first frame update
    void Start()
    {
        pvSelf = GetComponent<PhotonView>();
        pv = transform.root.GetComponent<PhotonView>();
    }

    // Update is called once per frame
    void Update()
    {
        //receiver
        if (!pvSelf.IsMine) return;

        if (Input.GetKeyDown(keycode) && checkPlayerManaIsEnough() && !isCooldown && canCast) {
            //calculate area
            RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);

            if (hit.collider != null) {
                if (hit.transform.GetComponent<playerStat>()) {
                    //setup
                    target_temp_pos = hit.transform.position;
                    target_view_id = hit.transform.GetComponent<PhotonView>().ViewID;

                    pvSelf.RPC("swap_method", RpcTarget.All, pv.ViewID, target_view_id, target_temp_pos);
                    // The cooldown starts only when the click lands on a player.
                    makeThisSkillCooldown();
                }
            }

        }
    }

    [PunRPC]
    void swap_method(int player_view_id, int target_view_id, Vector3 target_temp_pos) {
        Transform player_transform = PhotonNetwork.GetPhotonView(player_view_id).transform;
        Transform target_transform = PhotonNetwork.GetPhotonView(target_view_id).transform;
        
        // The target is moved first, while the player still holds its old position; reversing the
        // order would place both at the target's spot.
        target_transform.position = new Vector3(player_transform.position.x, player_transform.position.y, 0);
        player_transform.position = new Vector3(target_temp_pos.x, target_temp_pos.y, 0);

    }

}
