/*
 * Places a land mine under the local player when the skill key is pressed and the skill is ready.
 * Damage is apply_melee times 4, so 10 melee gives 40. The RPC makes every client instantiate its
 * own mine, and land_mind_script then decides on which client damage is dealt.
 */
using UnityEngine;

using Photon.Pun;

public class ninja_blow_trick_skill : skillSet
{
    //player info
    private PhotonView pv;

    //self
    private PhotonView pvSelf;

    //prefab
    public GameObject land_mind_prefab;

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
            float damage = pv.GetComponent<playerStat>().apply_melee * 4;
            pvSelf.RPC("spawn_land_mine", RpcTarget.All, pv.ViewID, damage);
            makeThisSkillCooldown();
        }
    }

    [PunRPC]
    void spawn_land_mine(int view_id, float damage) {
        Transform player_transform = PhotonNetwork.GetPhotonView(view_id).transform;
        GameObject newBlade = Instantiate(land_mind_prefab, player_transform.position, Quaternion.identity);
        newBlade.GetComponent<land_mind_script>().setUser_n_Damage(view_id, damage);//set damage
        // Shifts the mine half a unit below the player's position.
        newBlade.transform.position = newBlade.transform.position + (Vector3.down * 0.5f);///temporary
    }
}
