/*
 * After timeDelete seconds, the owning client removes the object on every client with
 * PhotonNetwork.Destroy; on other clients the timer does nothing.
 */
using UnityEngine;
using Photon.Pun;

public class forceDelete : MonoBehaviour
{
    public float timeDelete;
    PhotonView pv;
    void Start()
    {
        pv = GetComponent<PhotonView>();
       
        Invoke("destroySelf" , timeDelete);
    }

    void destroySelf() {
        if (!pv.IsMine) return;
        PhotonNetwork.Destroy(pv);
    }
}
