/*
 * Targets a strike at the mouse's world position. The owner computes damage once and sends one
 * RPC. Each client spawns the warning animation at that spot and hands it the damage and caster
 * ViewID through forceDamageEveryone. The prints log the caster's view id, nickname and object
 * name.
 */
using Photon.Pun;
using UnityEngine;
using Photon.Realtime;
public class terrorMeteoroidSkill : skillSet
{
    private PhotonView pv;
    private PhotonView pvSelf;
    public GameObject warningAnimation;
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
            Vector3 spawn_pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // Four times apply_magic, so magic 10 gives 40, fixed at cast time and sent to all
            // clients.
            float damage_use = this.transform.root.GetComponent<playerStat>().apply_magic * 4f;
            pvSelf.RPC("spawnWarningAnimation", RpcTarget.All, spawn_pos, damage_use, pv.ViewID);
            makeThisSkillCooldown();
        }
    }

    [PunRPC]
    void spawnWarningAnimation(Vector3 pos, float damage_use, int view_id)
    {
        GameObject clone = Instantiate(warningAnimation, pv.transform.root.parent);
        // z is forced to 0 so the warning sits on the 2D plane, whatever depth ScreenToWorldPoint
        // returned.
        clone.transform.position = new Vector3(pos.x, pos.y, 0);
        print(pv.ViewID);
        print("caster name : " + PhotonNetwork.GetPhotonView(pv.ViewID).Owner.NickName);
        print("caster transform name : " + PhotonNetwork.GetPhotonView(pv.ViewID).transform.name);
        clone.GetComponent<forceDamageEveryone>().apply_damage(damage_use, view_id);
    }

}
