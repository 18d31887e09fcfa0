/*
 * Spawns a spin prefab parented to the caster on every client when the owner presses the skill
 * key. The RPC carries the caster's ViewID so that each client's copy can tag its stun hitboxes
 * with it.
 */
using Photon.Pun;
using UnityEngine;
using Photon.Realtime;
public class slime_spin_skill : skillSet
{
    private PhotonView pv;
    private PhotonView pvSelf;
    public GameObject spin_prefab;
    void Start()
    {
        pvSelf = GetComponent<PhotonView>();
        pv = transform.root.GetComponent<PhotonView>();
    }

    // Update is called once per frame
    void Update()
    {
        if (!pvSelf.IsMine)
            return;
        if (Input.GetKeyDown(keycode) && checkPlayerManaIsEnough() && !isCooldown && canCast)
        {
            pvSelf.RPC("spawn_spin", RpcTarget.All, pv.ViewID);
            makeThisSkillCooldown();
        }

    }

    [PunRPC]
    void spawn_spin(int view_id)
    {
        Transform target = PhotonNetwork.GetPhotonView(view_id).transform;
        GameObject clone = Instantiate(spin_prefab, target.position, Quaternion.identity);
        clone.transform.parent = target;
        // Every child under the prefab's first child must carry stun_when_hit; each gets the
        // caster's ViewID so it skips the caster and teammates.
        for (int i = 0; i < clone.transform.GetChild(0).childCount; i++)
        {
            clone.transform.GetChild(0).GetChild(i).GetComponent<stun_when_hit>().view_id_caster = view_id;
        }
    }
}
