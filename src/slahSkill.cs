/*
 * A melee skill. On its key, when the root player's view is local, off cooldown, with enough mana
 * and canCast set, it sends spawnSlash to all clients and starts the cooldown.
 */
using UnityEngine;
using Photon.Pun;
using Photon.Realtime;

public class slahSkill : skillSet
{
    PhotonView pv;
    PhotonView pvSelf;

    void Start()
    {
        pvSelf = GetComponent<PhotonView>();
        pv = transform.root.GetComponent<PhotonView>();
    }
    void Update()
    {
        if(!pv.IsMine) return;

        if(Input.GetKeyDown(keycode) && !isCooldown 
        && checkPlayerManaIsEnough() && canCast)
        {
            pvSelf.RPC("spawnSlash", RpcTarget.All);
            isCooldown = true;
            makeThisSkillCooldown();
        }
    }

    [PunRPC]
    void spawnSlash()
    {
        // Every client receives the RPC, but only the owner passes this check, so one networked
        // sword_slash is made. It is aimed from this object's screen position toward the mouse. It
        // then gets the caster's view id and apply_melee damage on all clients.
        if(!pv.IsMine) return;
        float damage_to_use = pv.GetComponent<playerStat>().apply_melee;
        Vector3 faceDir = Input.mousePosition - Camera.main.WorldToScreenPoint(transform.position);
        float angleDir = Mathf.Atan2(faceDir.y, faceDir.x) * Mathf.Rad2Deg;
        GameObject damageArea = PhotonNetwork.Instantiate("sword_slash", 
        transform.position, 
        Quaternion.AngleAxis(angleDir, Vector3.forward));
        damageArea.GetComponent<PhotonView>().RPC("setUser_n_Damage", RpcTarget.All, pv.ViewID, damage_to_use);
    }
}
