/*
 * Fires three slime projectiles 0.2 seconds apart. The owning client computes each shot and sends
 * it to all clients. Each client spawns a local projectile at the caster, sets its damage and
 * points forceMoveWithPos at the mouse's world position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Photon.Pun;
using Photon.Realtime;

public class slimeSpiltSkill : skillSet
{
    PhotonView pv;
    PhotonView pvSelf;
    public GameObject slime_split_prefab;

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
            StartCoroutine(spawn_slime_wait());
            // isCooldown is set as soon as the volley starts, so the key is ignored while the
            // cooldown lasts. Mana is taken once for all three shots.
            makeThisSkillCooldown();
        }
    }

    IEnumerator spawn_slime_wait()
    {
        for (int i =0; i < 3; i++)
        {
            // Aim and target are reread for each shot, so the volley follows a moving cursor.
            // Damage is 1.3 times apply_magic, so 10 gives 13.
            Vector3 dir = Input.mousePosition - Camera.main.WorldToScreenPoint(transform.position);
            float angle =  Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
            float damage_use = pv.GetComponent<playerStat>().apply_magic * 1.3f;
            Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            pvSelf.RPC("spawn_slime_split", RpcTarget.All, pv.ViewID, angle, damage_use, mousePos);
            
            yield return new WaitForSeconds(0.2f);
        }
    }

    [PunRPC]
    void spawn_slime_split(int view_id, float angle, float damage, Vector3 mousePos)
    {
        Transform caster_loc = PhotonNetwork.GetPhotonView(view_id).transform;
        GameObject spawn_slime = Instantiate(slime_split_prefab, caster_loc.position,
        Quaternion.AngleAxis(angle, Vector3.forward));
        spawn_slime.GetComponent<forceDamage>().setUser_n_Damage(view_id, damage);
        spawn_slime.GetComponent<forceMoveWithPos>().target = mousePos;
    }
}
