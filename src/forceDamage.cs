/*
 * Damage hitbox whose hits are applied only by the client that owns the caster's view.
 * Enemy-tagged targets go to Dummy.takeDamage or Enemy_base.take_damage, and the caster itself is
 * skipped. Other players get a takeDamage RPC unless the caster is a player on the same nonzero
 * team. With canDOT set, Update turns the collider off and on again every 0.2 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Photon.Pun;

public class forceDamage : MonoBehaviour
{
    public float damage;
    public int view_id_caster;
    public bool canDOT = false;

    bool canWait = true;

    void Start()
    {
        
    }

    void Update()
    {
        // canWait keeps this to one cycle per 0.2 seconds; the coroutine turns the collider back
        // on in the same frame.
        if (canWait && canDOT) {
            GetComponent<BoxCollider2D>().enabled = false;
            StartCoroutine(waitForLoopCollider());
            canWait = false;
        }
    }

    IEnumerator waitForLoopCollider() {
        GetComponent<BoxCollider2D>().enabled = true;
        yield return new WaitForSeconds(0.2f);
        canWait = true;
    }

    [PunRPC]
    public void setUser_n_Damage(int view_id, float amount)
    {
        view_id_caster = view_id;
        damage = amount;
    }

    /// <summary>
    /// Same effect as the RPC version, for local calls that need no network message.
    /// </summary>
    public void setUser_n_Damage_noPV(int view_id, float amount)
    {
        view_id_caster = view_id;
        damage = amount;
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        PhotonView pv_caster = PhotonNetwork.GetPhotonView(view_id_caster).GetComponent<PhotonView>();
        // Only the caster's owner applies damage, so a hit seen on several clients counts once.
        if (!pv_caster.IsMine) return;
        if (col.tag == "enemy")
        { // Boss_Part
            if (col.GetComponent<Dummy>())
            { // for dummy target
                col.GetComponent<Dummy>().takeDamage(damage);
                return;
            }
            if (view_id_caster != col.GetComponent<PhotonView>().ViewID) { // damage player use boss ability to boss
                col.GetComponent<Enemy_base>().take_damage(damage , view_id_caster);
            }
        }

        if (col.GetComponent<playerStat>() && col.GetComponent<PhotonView>().ViewID != view_id_caster)
        {
            // An enemy caster hits every player, with no team check.
            if (PhotonNetwork.GetPhotonView(view_id_caster).tag == "enemy")
            { // always hit enemy
                col.GetComponent<PhotonView>().RPC("takeDamage", RpcTarget.All, damage);
            }
            else
            {
                // Same nonzero team: no damage, e.g. two players on team 2. Team 0 never counts as
                // a team, so two team-0 players still hurt each other.
                if (col.GetComponent<playerStat>().team_id == PhotonNetwork.GetPhotonView(view_id_caster).GetComponent<playerStat>().team_id && col.GetComponent<playerStat>().team_id != 0) { return; } // in same team  no team_id = 0 alwayys hit
                col.GetComponent<PhotonView>().RPC("takeDamage", RpcTarget.All, damage);
            }
        }
    }
}
