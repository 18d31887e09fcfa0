/*
 * Casts a slime slash. The owning client works out the aim angle from this object toward the
 * mouse, plus the damage. Every client then spawns a local, non-networked slash at the caster's
 * position with that angle and damage.
 */
using UnityEngine;
using Photon.Pun;
using Photon.Realtime;

public class slimeSlashSkill : skillSet
{
    PhotonView pv;
    PhotonView pvSelf;
    public GameObject slime_slash_prefab;

    void Start()
    {
        pvSelf = GetComponent<PhotonView>();
        pv = transform.root.GetComponent<PhotonView>();
    }
    void Update()
    {
        if(!pvSelf.IsMine) return;

        if(Input.GetKeyDown(keycode) && checkPlayerManaIsEnough() && !isCooldown && canCast)
        {
            Vector3 faceDir = Input.mousePosition - Camera.main.WorldToScreenPoint(transform.position);
            float angleDir = Mathf.Atan2(faceDir.y, faceDir.x) * Mathf.Rad2Deg;
            // Damage is 1.5 times apply_melee, so 20 gives 30. It is computed once on the owner,
            // so all clients use the same value.
            float damage_to_use = pv.GetComponent<playerStat>().apply_melee * 1.5f;
            pvSelf.RPC("spawn_slime_slash", RpcTarget.All, angleDir, pv.ViewID, damage_to_use);
            makeThisSkillCooldown();
        }
    }

    [PunRPC]
    void spawn_slime_slash(float angle, int view_id, float damage)
    {
        Vector3 caster_pos = PhotonNetwork.GetPhotonView(view_id).transform.position;
        GameObject slash = Instantiate(slime_slash_prefab, caster_pos, Quaternion.AngleAxis(angle, Vector3.forward));
        slash.GetComponent<forceDamage>().setUser_n_Damage(view_id, damage);
    }
}
