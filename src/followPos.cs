/*
 * An RPC attaches this object to the transform of the given Photon view and offsets it 1.3 units
 * along its own right axis. View id 0 detaches it instead.
 */
using UnityEngine;
using Photon.Pun;

public class followPos : MonoBehaviour
{
    PhotonView pv;
    void Start()
    {
        pv = GetComponent<PhotonView>();
    }

    [PunRPC]
    public void followPosAt(int view_id)
    {
        if (view_id == 0) {
            transform.parent = null;
        } else {
            Transform target = PhotonNetwork.GetPhotonView(view_id).transform;
            transform.parent = target;
            transform.Translate(Vector2.right * 1.3f);
        }
    }
}
