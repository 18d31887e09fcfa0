/*
 * Damage trigger with no team or caster check. Dummy targets take damage directly. For enemies and
 * players, the client that owns the one hit sends its takeDamage RPC, and enemies credit
 * view_id_caster as the attacker.
 */
using UnityEngine;
using Photon.Pun;

public class forceDamageEveryone : MonoBehaviour
{
    public float damage;
    public int view_id_caster;

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "enemy")
        {
            if (col.GetComponent<Dummy>()) {
                col.GetComponent<Dummy>().takeDamage(damage);
            }
            // Only the enemy's owner sends the buffered hit, so it lands once on each client.
            if (col.GetComponent<Enemy>() && col.GetComponent<PhotonView>().IsMine)
            {
                col.GetComponent<PhotonView>().RPC("takeDamage", RpcTarget.AllBuffered, damage , view_id_caster);
            }
        }

        if (col.tag == "Player" && col.GetComponent<PhotonView>().IsMine)
        {
            col.GetComponent<PhotonView>().RPC("takeDamage", RpcTarget.All, damage);
        }
    }

    /// <summary>
    /// Sets the damage and caster view id and logs the received id.
    /// </summary>
    public void apply_damage(float amout , int view_id){
        print("this is receiver : " + view_id);
        damage = amout;
        view_id_caster = view_id;
        print("this is receiver round 2 : " + view_id);
        print("this is view_id_Caster : " + view_id_caster);
    }

}
