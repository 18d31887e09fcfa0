/*
 * Casts a two-press skill. The first press spawns a star light on every client, aimed from the
 * player toward the mouse. The second press re-aims that same projectile from its current position
 * and starts the cooldown. Only the owner reads input; click_time counts presses, and thatclone
 * keeps each client's latest spawn for the rotate RPC.
 */
using UnityEngine;
using Photon.Pun;

public class reflexSpriteSkill : skillSet
{
    PhotonView pv;

    PhotonView pvSelf;

    public GameObject startlight_prefab;

    GameObject thatclone;

    int click_time;

    void Start()
    {
        pvSelf =  GetComponent<PhotonView>();
        pv = transform.root.GetComponent<PhotonView>();
        click_time = 0;
    }

    void Update()
    {
        if(!pvSelf.IsMine)return;
        if(Input.GetKeyDown(keycode) && checkPlayerManaIsEnough() == true && isCooldown == false && canCast == true){
            
            click_time += 1;
            // Damage is 1.3 times the root player's apply_magic, e.g. 10 gives 13.
            float damage_use = pv.GetComponent<playerStat>().apply_magic * 1.3f;

            if(click_time == 1){
                // Screen-space vector to the mouse, turned by Atan2 into an angle in degrees
                // around the z axis.
                Vector3 dir = Input.mousePosition - Camera.main.WorldToScreenPoint(transform.position);
                float angle = Mathf.Atan2(dir.y,dir.x) * Mathf.Rad2Deg;
                pvSelf.RPC("releaseStarLight",RpcTarget.All,pv.ViewID,damage_use,angle);
            }
            if(click_time >= 2){
                click_time = 0;
                Vector3 dir = Input.mousePosition - Camera.main.WorldToScreenPoint(thatclone.transform.position);
                float angle = Mathf.Atan2(dir.y,dir.x) * Mathf.Rad2Deg;
                pvSelf.RPC("rotateStarLight",RpcTarget.All,angle);

                
                makeThisSkillCooldown();
            }
            
            
        }
    }

    [PunRPC]
    void releaseStarLight(int view_id,float damage_use,float angle){
        
        Transform go_food = PhotonView.Find(view_id).transform;

        GameObject clone = Instantiate(startlight_prefab,go_food.position,Quaternion.AngleAxis(angle,Vector3.forward));
        clone.GetComponent<forceDamage>().setUser_n_Damage_noPV(view_id,damage_use);

        thatclone = clone;
    }

    [PunRPC]
    void rotateStarLight(float angle){
        
        
        thatclone.transform.rotation = Quaternion.AngleAxis(angle,Vector3.forward);
    }
}
