/*
 * Handles a placed mine that explodes when an enemy or another player enters its trigger, spawning
 * boom_effect and destroying itself. Every client holds its own copy, but only the client that
 * owns the caster's PhotonView deals damage. Other clients only remove their copy on contact.
 * setUser_n_Damage must be called after spawning to set the caster and damage, and it shows the
 * sprite only on the caster's client.
 */
using UnityEngine;

using Photon.Pun;

public class land_mind_script : MonoBehaviour
{
    public float damage;
    public int view_id_caster;
    public GameObject boom_effect;

    private void OnTriggerEnter2D(Collider2D col) {
        // Non-caster clients drop their copy on enemy contact; the caster's client reaches the
        // enemy branch below and deals damage there.
        if (col.tag == "enemy" && !PhotonNetwork.GetPhotonView(view_id_caster).IsMine) {
            destroy_it();
        }

        if (col.GetComponent<playerStat>() != null && col.GetComponent<PhotonView>().ViewID != view_id_caster) {
            //playe to play mode
            if (PhotonNetwork.GetPhotonView(view_id_caster).tag == "enemy") {
                //attack player
                if (PhotonNetwork.GetPhotonView(view_id_caster).IsMine) col.GetComponent<PhotonView>().RPC("takeDamage", RpcTarget.All, damage);
                // Every client destroys its copy here, and the return keeps the damage branches
                // below from hitting the same player again.
                destroy_it();
                return;
            }

            // Teammates sharing a non-zero team_id are ignored; team 0 means no party, so such
            // players can hit each other.
            if (col.GetComponent<playerStat>().team_id == PhotonNetwork.GetPhotonView(view_id_caster).GetComponent<playerStat>().team_id && col.GetComponent<playerStat>().team_id != 0) return;

            if (!PhotonNetwork.GetPhotonView(view_id_caster).IsMine) destroy_it();
        }

        // Only the caster's client applies the damage
        PhotonView casterPhotonView = PhotonNetwork.GetPhotonView(view_id_caster).GetComponent<PhotonView>();
        if (!casterPhotonView.IsMine) return;

        if (col.tag == "enemy") {
            if (col.GetComponent<Dummy>() != null) {
                col.GetComponent<Dummy>().takeDamage(damage);
                destroy_it();
                return;
            }

            // An enemy-tagged caster is never damaged by its own mine.
            if (view_id_caster != col.GetComponent<PhotonView>().ViewID) {
                col.GetComponent<Enemy_base>().take_damage(damage, view_id_caster);
            }
            destroy_it();
        }

        if (col.GetComponent<playerStat>() != null && col.GetComponent<PhotonView>().ViewID != view_id_caster) {
            if (PhotonNetwork.GetPhotonView(view_id_caster).tag == "enemy") {
                //attack player
                col.GetComponent<PhotonView>().RPC("takeDamage", RpcTarget.All, damage);
                destroy_it();
            } else {
                if (col.GetComponent<playerStat>().team_id == PhotonNetwork.GetPhotonView(view_id_caster).GetComponent<playerStat>().team_id && col.GetComponent<playerStat>().team_id != 0) return;

                // Sent to all clients, but only from the caster's client, so the damage is applied
                // once.
                col.GetComponent<PhotonView>().RPC("takeDamage", RpcTarget.All, damage);
                destroy_it();
            }
        }
    }

    public void setUser_n_Damage(int view_id, float amount)
    {
        view_id_caster = view_id;
        damage = amount;

        // Get the caster's PhotonView component
        PhotonView casterPhotonView = PhotonNetwork.GetPhotonView(view_id).GetComponent<PhotonView>();

        // Check if the caster is the current player
        if (casterPhotonView.IsMine)
        {
            // Enable the sprite
            GetComponent<SpriteRenderer>().enabled = true;
        }
    }

    void destroy_it() {
        
        GameObject temp = Instantiate(boom_effect, transform.position, Quaternion.identity);
        temp.transform.position = new Vector3(temp.transform.position.x, temp.transform.position.y, 0);
        Destroy(gameObject);
    }

}
