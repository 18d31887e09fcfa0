/*
 * Fires a charged shot toward the mouse. The owner network-instantiates the shot on the caster,
 * sets it to hold still and follow the caster, and after chargeWait seconds gives it speed 20.
 * Settings reach the shot through RPCs on its own PhotonView, so all clients apply the same speed,
 * damage source and follow target. Everything here runs only on the owning client.
 */
using Photon.Pun;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Photon.Realtime;
public class sniperVoidSkill : skillSet
{
    private PhotonView pv;
    private PhotonView pvSelf;

    public float chargeWait;

    void Start()
    {
        pvSelf = GetComponent<PhotonView>();
        pv = transform.root.GetComponent<PhotonView>();
    }

    // Update is called once per frame
    void Update()
    {
        if (!pvSelf.IsMine)
            return;
        if (Input.GetKeyDown(keycode) && checkPlayerManaIsEnough() && !isCooldown && canCast)
        {
            spawn_void_sniper();
            makeThisSkillCooldown();
        }
               

    }

    public void spawn_void_sniper()
    {
        pv = transform.root.GetComponent<PhotonView>();
        float damage = this.transform.root.GetComponent<playerStat>().apply_magic * 3f;

        // Direction from the caster's screen point to the mouse; Atan2 gives degrees
        // counter-clockwise from +x, so a mouse straight above gives 90.
        Vector3 dir = Input.mousePosition - Camera.main.WorldToScreenPoint(transform.position);
        float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;

        Transform target = PhotonNetwork.GetPhotonView(pv.ViewID).transform;

        GameObject clone = PhotonNetwork.Instantiate("void_sniper_shoot", target.transform.position, Quaternion.AngleAxis(angle, Vector3.forward), 0);
        
        
        // Speed 0 together with followPosAt on the caster's ViewID keeps the shot on the caster
        // during the charge.
        clone.GetComponent<PhotonView>().RPC("changeSpeed", RpcTarget.All, 0f);
        clone.GetComponent<PhotonView>().RPC("setUser_n_Damage", RpcTarget.All, pv.ViewID, damage);
        clone.GetComponent<PhotonView>().RPC("followPosAt", RpcTarget.All, pv.ViewID);
        StartCoroutine(waitForCharge(clone));

    }

    IEnumerator waitForCharge(GameObject clone)
    {
        // The caster moves at multiplier 1.5 while charging and 4 once the shot is released.
        transform.root.GetComponent<movement>().setMoveSpeedMulti(1.5f);
        yield return new WaitForSeconds(chargeWait);
        transform.root.GetComponent<movement>().setMoveSpeedMulti(4f);
        clone.GetComponent<PhotonView>().RPC("changeSpeed", RpcTarget.All, 20f);
        clone.GetComponent<PhotonView>().RPC("followPosAt", RpcTarget.All, 0);
    }
}
