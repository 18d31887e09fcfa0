/*
 * Spawns a networked damage number at showDamagePos, but only from the client that owns this
 * PhotonView. It then sends the amount to every client through the changeAmount RPC so all copies
 * show the same value.
 */
using UnityEngine;
using Photon.Pun;
using Photon.Realtime;

public class showDamageText : MonoBehaviour
{
    PhotonView pv;
    
    public Transform showDamagePos; 
    
    void Start()
    {
        pv = gameObject.GetComponent<PhotonView>();
    }

    public void activate_showing(float amount)
    {
        if(!pv.IsMine) return;
        GameObject damageText = PhotonNetwork.Instantiate("showingDamageTextPrefab", showDamagePos.position, Quaternion.identity);
        damageText.GetComponent<PhotonView>().RPC("changeAmount", RpcTarget.All, amount);
    }
}
