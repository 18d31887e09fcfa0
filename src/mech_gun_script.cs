/*
 * A networked gun object that fires the Animator's "down" trigger 10 seconds after it starts. Its
 * spawn_explode RPC creates a local explosion carrying the caster's ViewID and damage, and
 * destroy_object removes the object for all clients.
 */
using UnityEngine;
using Photon.Pun;

public class mech_gun_script : MonoBehaviour
{
    public GameObject explode_prefab;
    // Start is called before the first frame update
    void Start()
    {
        Invoke("play_down_animation", 10f);
    }

    [PunRPC]
    private void spawn_explode(Vector3 dir_target, float damage, int view_id) {
        GameObject explode = Instantiate(explode_prefab, dir_target, Quaternion.identity);
        explode.GetComponent<forceDamage>().setUser_n_Damage(view_id, damage);
        explode.GetComponent<stun_when_hit>().view_id_caster = view_id;
    }

    void play_down_animation() {
        GetComponent<Animator>().SetTrigger("down");
    }

    void destroy_object() {
        PhotonNetwork.Destroy(GetComponent<PhotonView>());
    }


}
