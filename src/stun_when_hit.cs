/*
 * Stuns the enemies and players this object touches, through triggers or collisions, by sending
 * take_stun with time_stun to all clients. An enemy is stunned only by the client that owns its
 * PhotonView, so a single client sends the RPC. A player is skipped if it is the caster or shares
 * the caster's nonzero team id. With destroy_after_hit, the object is removed after a stun.
 */
using Photon.Pun;
using UnityEngine;

public class stun_when_hit : MonoBehaviour
{
    public float time_stun;
    public bool destroy_after_hit = false;
    /// <summary>
    /// Set by the spawner; once a player is hit, it must name a live PhotonView with playerStat,
    /// because the team check looks it up.
    /// </summary>
    public int view_id_caster;

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "enemy")
        {
            if (col.GetComponent<Enemy>() && col.GetComponent<PhotonView>().IsMine)
            {
                col.GetComponent<PhotonView>().RPC("take_stun", RpcTarget.All, time_stun);
                if (destroy_after_hit)
                {
                    Destroy(this.gameObject);
                }
            }
        }
        else
        {
            if (col.GetComponent<playerStat>() && col.GetComponent<PhotonView>().ViewID != view_id_caster)
            {
                // Team 0 counts as no team: caster and target both on team 2 returns early, but
                // both on team 0 still stuns.
                if (col.GetComponent<playerStat>().team_id == PhotonNetwork.GetPhotonView(view_id_caster).GetComponent<playerStat>().team_id && col.GetComponent<playerStat>().team_id != 0)
                    return;
                col.GetComponent<PhotonView>().RPC("take_stun", RpcTarget.All, time_stun);
                if (destroy_after_hit)
                {
                    Destroy(this.gameObject);
                }
            }
        }
    }

    private void OnCollisionEnter2D(Collision2D col)
    {
        if (col.transform.tag == "enemy")
        {
            if (col.transform.GetComponent<Enemy>() && col.transform.GetComponent<PhotonView>().IsMine)
            {
                col.transform.GetComponent<PhotonView>().RPC("take_stun", RpcTarget.All, time_stun);
                if (destroy_after_hit)
                {
                    Destroy(this.gameObject);
                }
            }
        }
        // This check is not inside an else, so it runs after the enemy branch as well as for
        // untagged colliders.
        if(col.transform.GetComponent<playerStat>() && col.transform.GetComponent<PhotonView>().ViewID != view_id_caster)
        {
            if (col.transform.GetComponent<playerStat>().team_id == PhotonNetwork.GetPhotonView(view_id_caster).GetComponent<playerStat>().team_id && col.transform.GetComponent<playerStat>().team_id != 0)
                return;
            col.transform.GetComponent<PhotonView>().RPC("take_stun", RpcTarget.All, time_stun);
            if (destroy_after_hit)
            {
                Destroy(this.gameObject);
            }
        }
    }
}
