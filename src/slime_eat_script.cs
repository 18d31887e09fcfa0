/*
 * Handles the catching part of slime eat. activate_box_collider opens a hitbox for 0.6 seconds
 * that freezes other players it touches and ties them to the caster. If nobody was caught, the
 * caster is restored and the effect removed at that point. Otherwise, after 3 seconds each caught
 * player is released with a stun and knockback, a blast is spawned and the caster is restored.
 * player_hit_list, shared by both coroutines, records the caught view ids.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Photon.Pun;

public class slime_eat_script : MonoBehaviour
{
    public int view_caster;
    public List<int> player_hit_list = new List<int>();
    public GameObject blast_slime_prefab;

    public void activate_box_collider()
    {
        GetComponent<BoxCollider2D>().enabled = true;
        StartCoroutine(waitForCloseBoxCollider());
        StartCoroutine(waitForBlastSlime());
        // spawn blast slime after 3 seconds
    }

    IEnumerator waitForCloseBoxCollider()
    {
        yield return new WaitForSeconds(0.6f);
        GetComponent<BoxCollider2D>().enabled = false;
        if(player_hit_list.Count <= 0)
        {
            make_viewcaster_normal();
            // Destroying the parent also destroys this object, which stops the pending 3 second
            // coroutine, so no blast is made when nothing was caught.
            Destroy(transform.parent.gameObject);
        }
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if(col.GetComponent<playerStat>())
        {
            int target_view_id = col.GetComponent<PhotonView>().ViewID;
            // Each player is caught once, and the caster is never caught.
            if(check_dup_player(target_view_id)) return;
            if(col.GetComponent<PhotonView>().ViewID == view_caster) return;
            make_target_eat_cantmove(target_view_id);
            player_hit_list.Add(target_view_id);
        }
    }

    bool check_dup_player(int view_id)
    {
        foreach (int each in player_hit_list)
        {
            if(each == view_id)
            {
                return true;
            }
        }
        return false;
    }

    public void make_target_eat_cantmove(int view_id)
    {
        PhotonView thePlayer_pv = PhotonNetwork.GetPhotonView(view_id).GetComponent<PhotonView>();
        // Stops the target's movement on all clients and passes the caster's view id to
        // set_target_position_set.
        thePlayer_pv.RPC("make_can_move", RpcTarget.All, false);
        thePlayer_pv.RPC("set_target_position_set", RpcTarget.All, view_caster);
    }

    public void set_view_caster(int view_id)
    {
        view_caster = view_id;
    }

    IEnumerator waitForBlastSlime()
    {
        yield return new WaitForSeconds(3f);
        foreach (int each in player_hit_list)
        {
            // Views without playerStat are skipped.
            PhotonView target_pv = PhotonNetwork.GetPhotonView(each).GetComponent<PhotonView>();
            if(!target_pv.GetComponent<playerStat>())
            {
                continue;
            }
            make_target_move(each);
        }
        spawn_slime_blast();
        make_viewcaster_normal();
        Destroy(transform.parent.gameObject);
    }

    public void make_target_move(int view_id)
    {
        PhotonView thePlayer_pv = PhotonNetwork.GetPhotonView(view_id).GetComponent<PhotonView>();
        // Only the client that owns the player sends the release. Dead players, with currenthp 0
        // or less, are left as they are.
        if(!thePlayer_pv.IsMine || thePlayer_pv.GetComponent<playerStat>().currenthp <= 0) return;
        // The vector points from the player toward this object, scaled to length 100. It goes to
        // take_knockBack with 200 after a take_stun of 1, and set_target_position_set gets 0 where
        // the caster id was.
        Vector2 knockBack_dir = (transform.position - thePlayer_pv.transform.position).normalized * 100f;
        thePlayer_pv.RPC("make_can_move", RpcTarget.All, true);
        thePlayer_pv.RPC("set_target_position_set", RpcTarget.All, 0);
        thePlayer_pv.RPC("take_stun", RpcTarget.All, 1f);
        thePlayer_pv.RPC("take_knockBack", RpcTarget.All, knockBack_dir, 200f);
    }

    public void make_viewcaster_normal()
    {
        PhotonView view_caster_pv = PhotonNetwork.GetPhotonView(view_caster).GetComponent<PhotonView>();
        // hidePlayer and no_hitbox get true here, reversing the false values slimeEatSkill gave
        // the caster, and make_can_move gets true.
        view_caster_pv.RPC("hidePlayer", RpcTarget.All, true);
        view_caster_pv.RPC("no_hitbox", RpcTarget.All, true);
        view_caster_pv.RPC("make_can_move", RpcTarget.All, true);
    }

    public void spawn_slime_blast()
    {
        PhotonView caster_view = PhotonNetwork.GetPhotonView(view_caster).GetComponent<PhotonView>();
        playerStat caster_stat = caster_view.GetComponent<playerStat>();
        // Blast damage is 3 times the caster's apply_magic, so 10 gives 30. The blast is a local,
        // non-networked instance at this object's position.
        float damage_to_use = caster_stat.apply_magic * 3f;
        GameObject instan_slime = Instantiate(blast_slime_prefab, transform.position, Quaternion.identity);
        instan_slime.GetComponent<forceDamage>().setUser_n_Damage(view_caster, damage_to_use);
        
    }

}
