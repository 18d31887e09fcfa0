/*
 * Throws one shuriken toward the mouse when the skill key is pressed and the skill is ready. An
 * RPC makes every client instantiate its own copy rotated to the aim angle, with the caster's
 * ViewID given to both forceDamage and shuriken_script.
 */
using UnityEngine;

using Photon.Pun;

public class ninja_shuriken_skill : skillSet
{
    //player info
    private PhotonView pv;

    //self
    private PhotonView pvSelf;

    //prefab
    public GameObject shuriken_prefab;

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
            Vector3 dir = Input.mousePosition - Camera.main.WorldToScreenPoint(transform.position);
            float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
            // Shuriken damage is apply_melee times 2.5, so 10 melee gives 25.
            float damage_use = pv.GetComponent<playerStat>().apply_melee * 2.5f;
            pvSelf.RPC("spawn_shuriken", RpcTarget.All, pv.ViewID, damage_use, angle);
            makeThisSkillCooldown();
        }
    }
    
    [PunRPC]
    private void spawn_shuriken(int view_id, float damage, float angle) {
        Transform player_transform = PhotonNetwork.GetPhotonView(view_id).transform;
        // AngleAxis about Vector3.forward rotates the sprite within the 2D plane.
        GameObject newShuriken = Instantiate(shuriken_prefab, player_transform.position, Quaternion.AngleAxis(angle, Vector3.forward));
        newShuriken.GetComponent<forceDamage>().setUser_n_Damage(view_id, damage);//set damage
        newShuriken.GetComponent<shuriken_script>().setViewID(view_id);
    }

}
