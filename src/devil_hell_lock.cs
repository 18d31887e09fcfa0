/*
 * The owner presses the skill key with enough mana, no cooldown and casting allowed. The mouse's
 * world point and the angle from this object to the cursor are then sent, with the caster's view
 * id, to every client. Each client instantiates a local fire_shoot_prefab at the caster, rotated
 * by that angle, and gives it the target and caster id, after which the cooldown starts.
 */
using Photon.Pun;
using UnityEngine;

public class devil_hell_lock : skillSet
{
    private PhotonView pv;
    private PhotonView pvSelf;
    public GameObject fire_shoot_prefab;


    void Start()
    {
        pvSelf = GetComponent<PhotonView>();
        pv = transform.root.GetComponent<PhotonView>();
    }

    // Update is called once per frame
    void Update()
    {
        if(!pvSelf.IsMine) return;
        if(Input.GetKeyDown(keycode) && checkPlayerManaIsEnough() && !isCooldown && canCast == true) {
            //spawning fire shoot with target and damage
            Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                
            Vector3 showOut = Input.mousePosition - Camera.main.WorldToScreenPoint(transform.position);
            float angle    = Mathf.Atan2(showOut.y, showOut.x) * Mathf.Rad2Deg;

            pvSelf.RPC("spawn_fire",RpcTarget.All,pv.ViewID,mousePos,angle);
            makeThisSkillCooldown();
        }
        
    }

    [PunRPC]
    private void spawn_fire(int view_id,Vector3 target_pos,float angle) {
        Transform owner = PhotonNetwork.GetPhotonView(view_id).transform;

        GameObject clone = Instantiate(fire_shoot_prefab,owner.position,Quaternion.AngleAxis(angle,Vector3.forward));
        clone.GetComponent<fire_around_shoot>().setInfo(target_pos,view_id);

    }
}
