/*
 * Pressing the skill key on the owning client with no cooldown, enough mana and casting allowed
 * sends bombThrow to all clients; only the owner's copy network-instantiates a "bomb" at this
 * position, rotated toward the mouse, so each throw creates one networked bomb.
 */
using Photon.Pun;
using UnityEngine;

public class bombSkill : skillSet
{
    private PhotonView pv;
    private PhotonView pvSelf;

    void Start()
    {
        pvSelf = GetComponent<PhotonView>();
        pv = transform.root.GetComponent<PhotonView>();
    }

    // Update is called once per frame
    void Update()
    {
        if(!pv.IsMine) return;
        if(Input.GetKeyDown(keycode) && !isCooldown && checkPlayerManaIsEnough() && canCast == true) {

            pvSelf.RPC("bombThrow",RpcTarget.All);
            isCooldown = true;
            makeThisSkillCooldown();
        }
        
    }


    [PunRPC]
    public void bombThrow() {
        if(!pv.IsMine) return;
        Vector3 showOut = Input.mousePosition - Camera.main.WorldToScreenPoint(transform.position);
        float angle    = Mathf.Atan2(showOut.y, showOut.x) * Mathf.Rad2Deg;
        GameObject clone = PhotonNetwork.Instantiate("bomb",this.transform.position, Quaternion.AngleAxis(angle,Vector3.forward));
    }
}
