/*
 * Three-press skill on the owning client, where each press needs enough mana, no cooldown and
 * casting allowed. The first press spawns the orb at the caster and sends it toward the mouse. The
 * second retargets it and spawns a fire hit at its position. The third marks it as the last one,
 * spawns another hit, resets the count and starts the cooldown. All steps run on every client
 * through RPCs, with each client instantiating its own local copies.
 */
using Photon.Pun;
using UnityEngine;

public class devilGlobeSkill : skillSet
{
    private PhotonView pv;
    private PhotonView pvSelf;
    public GameObject devil_orb;
    public GameObject hit_fire_prefab;
    /// <summary>
    /// The orb this client spawned last; the retarget, last-one and hit RPCs all act on it, so each
    /// must follow spawn_devil_orb on the same client.
    /// </summary>
    private GameObject thatClone;
   
   private int use_time = 0;

    void Start()
    {
        pvSelf = GetComponent<PhotonView>();
        
        pv = transform.root.GetComponent<PhotonView>();
    }

    
    void Update()
    {
        if(!pvSelf.IsMine) return;
        if(Input.GetKeyDown(keycode) && checkPlayerManaIsEnough() && !isCooldown && canCast == true) {

            // Damage is the caster's apply_melee doubled; for example, 12 melee gives 24.
            float damage = PhotonNetwork.GetPhotonView(pv.ViewID).GetComponent<playerStat>().apply_melee * 2;//this is damage 
            Vector3 target_pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);//this is spell point in world position
            

            

            use_time += 1;
            if(use_time == 1) { //first
                pvSelf.RPC("spawn_devil_orb",RpcTarget.All,pv.ViewID,target_pos);
            }else if(use_time == 2){ //second
                pvSelf.RPC("change_devil_position",RpcTarget.All,target_pos);
                pvSelf.RPC("spawn_hit_fire_prefab",RpcTarget.All,pv.ViewID,damage);
            }
            else { //last
                pvSelf.RPC("make_devil_lastone",RpcTarget.All);
                pvSelf.RPC("spawn_hit_fire_prefab",RpcTarget.All,pv.ViewID,damage);
                use_time = 0;
                makeThisSkillCooldown();
            }
        }
    }

    [PunRPC]
    private void spawn_devil_orb(int view_id,Vector3 target_pos) {
        Transform owner = PhotonNetwork.GetPhotonView(view_id).transform;
        GameObject clone = Instantiate(devil_orb,owner.position,Quaternion.identity);
        clone.GetComponent<forceDamage>().view_id_caster = view_id;
        clone.GetComponent<red_magic_script>().set_target_pos(target_pos);
        thatClone = clone;
    }

    [PunRPC]
    private void change_devil_position(Vector3 target_pos) {
        thatClone.GetComponent<red_magic_script>().set_target_pos(target_pos);
    }

    [PunRPC]
    private void make_devil_lastone() {
        thatClone.GetComponent<red_magic_script>().set_is_last_one(true);
    }

    [PunRPC]
    private void spawn_hit_fire_prefab(int view_id,float damage) {
        GameObject clone = Instantiate(hit_fire_prefab,thatClone.transform.position,Quaternion.identity);
        clone.GetComponent<forceDamage>().setUser_n_Damage(view_id,damage);


    }
}
