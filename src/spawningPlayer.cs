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
        if (!player.pv.IsMine || player.isDead) return;

        player.setCurrentHp(0);
        player.pv.RPC("updateHpText", RpcTarget.All, player.currenthp, player.apply_maxhp);
        player.take_dead();
    }
}
