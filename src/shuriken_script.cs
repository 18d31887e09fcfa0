/*
 * Moves a thrown projectile along its local right axis at speed until time_when_back seconds after
 * Start. It then flies back toward the object of the caster's PhotonView and destroys itself on
 * arrival.
 */
using UnityEngine;
using Photon.Pun;
using Photon.Realtime;

public class shuriken_script : MonoBehaviour
{
    public float speed;
    public float time_when_back;
    public int view_id_caster;
    bool canMoveAhead = true;

    void Start()
    {
        Invoke("head_back", time_when_back);
    }

    void Update()
    {
        if(canMoveAhead)
        {
            transform.Translate(Vector2.right * speed * Time.deltaTime);
        }
        else
        {
            // If the caster's view no longer exists, the projectile destroys itself. Otherwise it
            // closes in at speed per second without overshooting, and it ends once within 0.05
            // units.
            if (!PhotonNetwork.GetPhotonView(view_id_caster)) { Destroy(gameObject); return; }
            Vector2 user_pos = PhotonNetwork.GetPhotonView(view_id_caster).transform.position;
            if(Vector2.Distance(transform.position, user_pos) > 0.05f)
            {
                transform.position = Vector2.MoveTowards(transform.position, user_pos, speed * Time.deltaTime);
            }
            else
            {
                Destroy(gameObject);
            }
        }
    }

    public void setViewID(int view_id)
    {
        view_id_caster = view_id;
    }

    void head_back()
    {
        canMoveAhead = false;
    }
}
