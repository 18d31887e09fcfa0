/*
 * Gun that, on the owning client, turns toward the mouse each frame and, while the left button is
 * held, fires once per fire_rate seconds by sending spawn_explode to all clients through
 * gun_host_pv. Firing stays off until setCanShoot is called, and applyInfo has to run first
 * because it supplies the player view that Update checks.
 */
using System.Collections;
using System.Collections.Generic;
using Photon.Pun;
using UnityEngine;

public class atomic_gun_script : MonoBehaviour
{
    public int view_id;
    private PhotonView player;

    public bool canShoot = false;
    private bool canShootWait = true;

    public Transform gun_rotate;
    public float fire_rate;
    public PhotonView gun_host_pv;

    void Update()
    {   
        if(!player.IsMine) return;
        Vector3 showOut = Input.mousePosition - Camera.main.WorldToScreenPoint(transform.position);
        float angle    = Mathf.Atan2(showOut.y, showOut.x) * Mathf.Rad2Deg;

        gun_rotate.rotation = Quaternion.AngleAxis(angle,Vector3.forward);
        // Past plus or minus 90 degrees the mouse is on the left, so the y scale is flipped to
        // keep the rotated sprite upright; the mouse straight to the left gives 180.
        if(angle > 90 || angle < -90) {
            transform.localScale = new Vector3(-1f,-1f,1);
        }else {
            transform.localScale = new Vector3(-1f, 1f,1);
        }

        if(Input.GetMouseButton(0) && canShootWait && canShoot) {
            canShootWait = false;
            shoot();
            GetComponent<Animator>().SetTrigger("shoot");
            StartCoroutine(waitForShootAgain());
        }

    }

    private IEnumerator waitForShootAgain() {
        yield return new WaitForSeconds(fire_rate);
        canShootWait = true;
    }

    public void applyInfo(int view_id_caster) {
        view_id = view_id_caster;
        player = PhotonNetwork.GetPhotonView(view_id_caster).GetComponent<PhotonView>();
    }

    public void shoot() {
        if(!canShoot) return;
        Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);//this is
         //mouse target in world position
        gun_host_pv.RPC("spawn_explode",RpcTarget.All,mousePos,15f,view_id);
    }

    public void setCanShoot() {
        canShoot = true;
    }
    


        
}
