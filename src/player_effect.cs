/*
 * Applies status effects to a player object. Most methods are Photon RPCs, so each client runs
 * them on its own copy of the player: invisibility, stun, hiding, hitbox toggling, locking
 * position to another networked object, knockback and slow. Stun and slow are timed coroutines
 * that restore movement after waiting.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Photon.Pun;
using TMPro;
public class player_effect : MonoBehaviour
{
    PhotonView pv;

    public GameObject stun_effect;

    /// <summary>
    /// When set, Update snaps this object onto the target every frame; set_target_position_set with
    /// view id 0 clears it.
    /// </summary>
    Transform target = null;

    Rigidbody2D rb;

    private void Start() {
        pv = GetComponent<PhotonView>();   
        rb = GetComponent<Rigidbody2D>();
    }

    private void Update() {
        if(target != null){
            transform.position = target.position;
        }
    }

    [PunRPC]
    public void take_invisible(bool _bool){
        if(_bool == true){
            transform.Find("sprite").GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
            transform.Find("nameText").gameObject.SetActive(true);
        }
        else{
            transform.Find("sprite").GetComponent<SpriteRenderer>().color = new Color(1,1,1,0);
            transform.Find("nameText").gameObject.SetActive(false);
            
        }
        transform.Find("worldspace_canvas").gameObject.SetActive(_bool);

        if(_bool == true){
            if(pv.IsMine){
                transform.Find("worldspace_canvas").gameObject.SetActive(false);
            }
        }
    }

    [PunRPC]
    public void take_stun(float time){
        StartCoroutine(stun_wait(time));
    }

    /// <summary>
    /// Spawns the stun effect one unit above the player and parents it so it follows. Disables
    /// movement, skill UI and attacking, then re-enables them and destroys the effect after time
    /// seconds.
    /// </summary>
    IEnumerator stun_wait(float time){
        pv = GetComponent<PhotonView>();
        GameObject clone = Instantiate(stun_effect,pv.transform.position,Quaternion.identity);
        clone.transform.position += Vector3.up * 1;
        clone.transform.parent = pv.transform;
        stun(false);
        yield return new WaitForSeconds(time);
        stun(true);
        Destroy(clone);
    }

    [PunRPC]
    void stun(bool b){
        GetComponent<movement>().setCanMove(b);
        GetComponent<uiPlayer>().enabledSkillAttackingContent(b);
        GetComponent<attacking>().enabled = b;
    }

    [PunRPC]
    public void hidePlayer(bool b){
        transform.Find("sprite").gameObject.SetActive(b);
    }

    [PunRPC]
    public void no_hitbox(bool b){
        transform.GetComponent<BoxCollider2D>().enabled = b;
    }

    [PunRPC]
    public void set_target_position_set(int view_id){
        if(view_id == 0){
          target = null;  
        }
        else{
            GameObject go = PhotonView.Find(view_id).gameObject;
            target = go.transform;
        }
    }

    [PunRPC]
    public void make_can_move(bool b){
        GetComponent<movement>().setCanMove(b);
    }

    [PunRPC]
    public void take_knockBack(Vector2 dir,float force_power){
        StartCoroutine(knockback_wait(dir,force_power));
    }

    /// <summary>
    /// Applies 15 pushes about 0.01 seconds apart. The direction is normalised, so only force_power
    /// sets the strength.
    /// </summary>
    IEnumerator knockback_wait(Vector2 dir,float force_power){
        for(int i =0;i < 15;i++){
            yield return new WaitForSeconds(0.01f);
            rb.AddForce(dir.normalized*force_power,ForceMode2D.Force);
        }
    }

    [PunRPC]
    public void take_slow(float amout,float time){
        StartCoroutine(waitForSlow(amout,time));
    }

    /// <summary>
    /// Sets the slow multiplier, then sets it back to 4 after time seconds.
    /// </summary>
    IEnumerator waitForSlow(float amout,float time){
        GetComponent<movement>().setMoveSpeedMulti(amout);
        yield return new WaitForSeconds(time);
        GetComponent<movement>().setMoveSpeedMulti(4);
    }

}
