/*
 * Moves a projectile: a normal one glides to a fixed point and stays there, while the last one
 * chases the caster found through its forceDamage caster view id and destroys itself on arrival.
 */
using UnityEngine;
using Photon.Pun;

public class red_magic_script : MonoBehaviour
{
    Vector3 target_pos;

    public float speed;

    public bool isLastOne = false;

    void Update()
    {
        if(isLastOne == false){
            // Within 0.1 units the projectile counts as arrived and stops moving.
            if(Vector2.Distance(transform.position,target_pos) > 0.1f){
                transform.position = Vector2.MoveTowards(transform.position,target_pos,speed*Time.deltaTime);
            }
        }
        else{
            int id = GetComponent<forceDamage>().view_id_caster;
            Vector3 t = PhotonNetwork.GetPhotonView(id).transform.position;
            if(Vector2.Distance(transform.position,t) > 0.1f){
                transform.position = Vector2.MoveTowards(transform.position,t,speed*Time.deltaTime);
            }
            else{
                Destroy(gameObject);
            }
        }
    }

    public void set_target_pos(Vector3 target){
        target_pos = target;
    }

    public void set_is_last_one(bool b){
        isLastOne = b;
    }
}
