/*
 * Spawns a networked gun for the local player when the skill key is pressed with enough mana, no
 * cooldown and casting allowed. pv is the player's root PhotonView and pvSelf is the skill's own,
 * and input is read only where pvSelf is owned. After network instantiation, an RPC on every
 * client attaches the gun to the player and gives its nested atomic_gun_script the caster's
 * ViewID.
 */
using UnityEngine;

using Photon.Pun;

public class mech_atomic_gun_skill : skillSet
{
    //player info
    private PhotonView pv;

    //self
    private PhotonView pvSelf;

    //prefab
    public GameObject atomic_gun_prefab;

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
            spawn_atomic_gun(pv.ViewID);
            makeThisSkillCooldown();
        }
    }

    void spawn_atomic_gun(int view_id) {
        Transform player_transform = PhotonNetwork.GetPhotonView(view_id).transform;
        GameObject atomic_gun = PhotonNetwork.Instantiate("laser_gun_prefab", player_transform.position, Quaternion.identity);
        pvSelf.RPC("set_atomic_gun", RpcTarget.All, view_id, atomic_gun.GetComponent<PhotonView>().ViewID);
    }

    [PunRPC]
    private void set_atomic_gun(int view_id, int gun_id) {
        Transform player_transform = PhotonNetwork.GetPhotonView(view_id).transform;
        GameObject atomic_gun = PhotonNetwork.GetPhotonView(gun_id).gameObject;
        // The script must sit on the first child of the gun's first child.
        atomic_gun.transform.GetChild(0).GetChild(0).GetComponent<atomic_gun_script>().applyInfo(view_id);
        atomic_gun.transform.parent = player_transform;
    }

}
