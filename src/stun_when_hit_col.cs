/*
 * Collision-only stun: any player hit, except the caster and the caster's teammates on a nonzero
 * team, gets take_stun on all clients. Enemies are ignored, and the object is never destroyed.
 */
using Photon.Pun;
using UnityEngine;

public class stun_when_hit_col : MonoBehaviour
{
    public float time_stun;
    public int view_id_caster;

    private void OnCollisionEnter2D(Collision2D col)
    {
        if (col.transform.GetComponent<playerStat>() && col.transform.GetComponent<PhotonView>().ViewID != view_id_caster)
        {
            print("are you doing this?");
            // For example, caster and target both on team 3 returns here, while both on team 0
            // still get the stun.
            if (col.transform.GetComponent<playerStat>().team_id == PhotonNetwork.GetPhotonView(view_id_caster).GetComponent<playerStat>().team_id && col.transform.GetComponent<playerStat>().team_id != 0)
                return;
            print("stun!!!!!!!!!!!!!!!");
            col.transform.GetComponent<PhotonView>().RPC("take_stun", RpcTarget.All, time_stun);
        }
    }
}
