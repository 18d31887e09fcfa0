/*
 * Starts the slime eat skill. The owning client sends its caster view id and the mouse's world
 * position to all clients. Each client builds the effect locally as a child of the caster and
 * hands the caster id to slime_eat_script.
 */
using UnityEngine;
using Photon.Pun;
using Photon.Realtime;

public class slimeEatSkill : skillSet
{
    PhotonView pv;
    PhotonView pvSelf;
    public GameObject slime_eat_prefab;

    void Start()
    {
        pvSelf = GetComponent<PhotonView>();
        pv = transform.root.GetComponent<PhotonView>();
    }
    void Update()
    {
        if(!pvSelf.IsMine) return;

        if(Input.GetKeyDown(keycode) && checkPlayerManaIsEnough() && !isCooldown && canCast)
        {
            Vector3 mouse_dir = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            pvSelf.RPC("spawn_slime_eat", RpcTarget.All, pv.ViewID, mouse_dir);
            makeThisSkillCooldown();
        }
    }

    [PunRPC]
    void spawn_slime_eat(int view_id, Vector3 mouse_dir)
    {
        Transform caster = PhotonNetwork.GetPhotonView(view_id).transform;
        GameObject spawner = Instantiate(slime_eat_prefab, caster);
        // A mouse to the right of this object keeps scale 1; otherwise x is mirrored. For example,
        // at x 0 with the mouse at x 3, 0 - 3 < 0 gives scale 1.
        if((transform.position - mouse_dir).x < 0)
        {
            spawner.transform.localScale = new Vector3(1f, 1f, 1f);
        }
        else
        {
            spawner.transform.localScale = new Vector3(-1f, 1f, 1f);
        }
        // These calls pass false on the caster; slime_eat_script later sends true through
        // hidePlayer and no_hitbox.
        caster.GetComponent<player_effect>().hidePlayer(false);
        caster.GetComponent<player_effect>().no_hitbox(false);
        caster.GetComponent<movement>().setCanMove(false);
        spawner.transform.GetChild(0).GetComponent<slime_eat_script>().set_view_caster(view_id);
    }

}
