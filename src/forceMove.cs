/*
 * Moves the object along its local right axis every frame. After timeDestroy seconds the owner
 * sends a buffered destroySelf RPC so every copy is removed. changeSpeed lets an RPC change the
 * speed.
 */
using UnityEngine;
using Photon.Pun;

public class forceMove : MonoBehaviour
{
    public float speed;
    public float timeDestroy;
    PhotonView pv;
    void Start()
    {
        pv = GetComponent<PhotonView>();
        Invoke("destroyFunction" , timeDestroy);
    }

    void Update()
    {
        transform.Translate(Vector2.right * speed * Time.deltaTime);
    }

    void destroyFunction(){
        if (!pv.IsMine) return;
        pv.RPC("destroySelf", RpcTarget.AllBuffered);
        
    }

    [PunRPC]
    void destroySelf() {
        Destroy(gameObject);
    }

    [PunRPC]
    void changeSpeed(float amount){
        speed = amount;
    }
}
