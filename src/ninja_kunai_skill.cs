/*
 * Throws three kunai 0.1 seconds apart toward the mouse when the skill key is pressed and the
 * skill is ready. The cooldown starts as soon as the burst begins, not when it ends. Each throw is
 * an RPC, so every client spawns a local kunai carrying the caster's ViewID for damage and stun.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using Photon.Pun;

public class ninja_kunai_skill : skillSet
{
    //player info
    private PhotonView pv;

    //self
    private PhotonView pvSelf;

    //prefab
    public GameObject kunai_prefab;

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
            StartCoroutine(spawn_kunai_wait());
            makeThisSkillCooldown();
        }
    }

    IEnumerator spawn_kunai_wait() {
        for (int j = 0; j < 3; j++){
            // Aim and damage are read again on each pass, so moving the mouse during the burst
            // changes later throws.
            Vector3 dir = Input.mousePosition - Camera.main.WorldToScreenPoint(transform.position);
            // Screen-space angle in degrees: a mouse directly above the player gives 90.
            float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
            float damage_use = pv.GetComponent<playerStat>().apply_melee;
            pvSelf.RPC("spawn_kunai_prefab", RpcTarget.All, pv.ViewID, damage_use, angle);

            yield return new WaitForSeconds(0.1f);
        }
    }
    
    [PunRPC]
    private void spawn_kunai_prefab(int view_id, float damage, float angle) {
        Transform player_transform = PhotonNetwork.GetPhotonView(view_id).transform;
        GameObject kunai = Instantiate(kunai_prefab, player_transform.position, Quaternion.AngleAxis(angle, Vector3.forward));
        kunai.GetComponent<forceDamage>().setUser_n_Damage(view_id, damage);
        kunai.GetComponent<stun_when_hit>().view_id_caster = view_id;
    }

}
