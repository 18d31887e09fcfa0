using Photon.Pun;
using UnityEngine;

public class spawningPlayer : MonoBehaviour
{
    /// <summary>
    /// Falling out of the map: the owner's player dies as at 0 hp.
    /// </summary>
    public void gameOverFly()
    {
        playerStat player = GetComponent<playerStat>();
        if (!player.pv.IsMine) return;

        // no hp left, whatever damageIncomingChange is; takeDamage then brings the death and the hp texts
        player.setCurrentHp(0);
        player.pv.RPC("takeDamage", RpcTarget.All, 0f);
    }
}
