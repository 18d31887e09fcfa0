/*
 * Turns the caster into a fast liquid for four seconds, then restores them and drops a damaging
 * blast where they stand. The owning client's Update checks the key, mana, cooldown and cast flag,
 * takes damage from the caster's magic stat and sends one RPC to every client. Each client then
 * runs the spawn, the four-second coroutine and the blast locally. The toggles go through
 * player_effect, with false at the start and true at the end, and the move-speed multiplier is 6
 * while liquid and 4 afterwards.
 */
using Photon.Pun;
using Photon.Realtime;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class slime_is_liquid_skill : skillSet
{
    /// <summary>
    /// View on the player root; its ViewID names the caster in every RPC, while pvSelf is this
    /// skill's own view, used for the ownership check and as the RPC sender.
    /// </summary>
    private PhotonView pv;
    private PhotonView pvSelf;
    public GameObject slime_liquid;
    public GameObject slime_blast;
    public GameObject thatClone;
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
            // Damage is fixed at cast time: with apply_magic 10 the later blast carries 22,
            // whatever the stat does during the four seconds.
            float damage = this.transform.root.GetComponent<playerStat>().apply_magic * 2.2f;
            pvSelf.RPC("spawn_slime_liquid", RpcTarget.All, pv.ViewID, damage);
            makeThisSkillCooldown();
        }

    }

    [PunRPC]
    void spawn_slime_liquid(int view_id, float damage)
    {
        Transform target_player = PhotonNetwork.GetPhotonView(view_id).transform;
        target_player.GetComponent<movement>().setMoveSpeedMulti(6f);
        hidePlayer(view_id, false);
        GameObject clone = Instantiate(slime_liquid, target_player.position, Quaternion.identity);
        clone.transform.parent = target_player;
        clone.GetComponent<forceDamage>().view_id_caster = view_id;
        // Kept in a field so waitforLiquid can destroy the liquid clone when the four seconds end;
        // it holds the most recently spawned clone.
        thatClone = clone;
        StartCoroutine(waitforLiquid(view_id, damage));
    }

    IEnumerator waitforLiquid(int view_id, float damage)
    {
        yield return new WaitForSeconds(4f);
        hidePlayer(view_id, true);
        Destroy(thatClone);
        Transform that_player = PhotonNetwork.GetPhotonView(view_id).transform;
        that_player.GetComponent<movement>().setMoveSpeedMulti(4f);
        GameObject clone = Instantiate(slime_blast, that_player.position, Quaternion.identity);
        // The blast gets both the caster's ViewID and the damage computed at cast time, which
        // reached every client through the RPC arguments.
        clone.GetComponent<forceDamage>().setUser_n_Damage(view_id, damage);

    }

    private void hidePlayer(int view_id, bool b)
    {
        Transform target_player = PhotonNetwork.GetPhotonView(view_id).transform;
        target_player.GetComponent<player_effect>().hidePlayer(b);
        target_player.GetComponent<player_effect>().no_hitbox(b);
    }
}
