/*
 * When the owning client presses the skill key with enough mana, no cooldown and casting allowed,
 * a coroutine raises the root player's speed multiplier for duration_of_dash seconds and then sets
 * it to 4. A trail on the player's "sprite" child is shown on every client through the activeTrail
 * RPC and hidden half a second after the speed drops.
 */
using System.Collections;
using System.Collections.Generic;
using Photon.Pun;
using UnityEngine;

public class DashSkill : skillSet
{
    private PhotonView pv;
    private PhotonView pvSelf;
    public float speedMultiSet;
    public float duration_of_dash;
    // Start is called before the first frame update
    void Start()
    {
        pvSelf = GetComponent<PhotonView>();

        pv = transform.root.GetComponent<PhotonView>();
    }

    // Update is called once per frame
    void Update()
    {
        if(!pvSelf.IsMine) return;

        if(Input.GetKeyDown(keycode) && checkPlayerManaIsEnough() && !isCooldown && canCast == true) {
            speedUpPlayer();
            makeThisSkillCooldown();
        }
        
    }

    private void speedUpPlayer() {
        StartCoroutine(MoveSpeedIncrease());
        
    }

    private IEnumerator MoveSpeedIncrease() {
        movement playerMovement = pv.GetComponent<movement>();
        pvSelf.RPC("activeTrail",RpcTarget.All,true,pv.ViewID);
        playerMovement.setMoveSpeedMulti(speedMultiSet);
        yield return new WaitForSeconds(duration_of_dash);
        playerMovement.setMoveSpeedMulti(4);

        // The trail stays on for half a second after the multiplier has been set back.
        yield return new WaitForSeconds(0.5f);
        pvSelf.RPC("activeTrail",RpcTarget.All,false,pv.ViewID);
    }

    [PunRPC]
    public void activeTrail(bool b, int viewId) {
        PhotonView player = PhotonNetwork.GetPhotonView(viewId);
        Transform playerSprite = player.transform.Find("sprite");
        playerSprite.GetComponent<TrailRenderer>().enabled = b;
    }
}
