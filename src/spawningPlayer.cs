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

        // all the hp that is left
        player.pv.RPC("takeDamage", RpcTarget.All, player.currenthp);
    }
}
