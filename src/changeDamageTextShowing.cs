/*
 * Floating damage number: it gets a random tilt from -20 to 19 degrees, drifts along its tilted up
 * direction and shows the amount to one decimal via changeAmount. After timeDestroy seconds, its
 * owner destroys it on all clients.
 */
using Photon.Pun;
using TMPro;
using UnityEngine;

public class changeDamageTextShowing : MonoBehaviour
{
    public TextMeshPro damage_text;
    public float speed;
    public float timeDestroy;
    private PhotonView pv;

    void Start()
    {
        pv = GetComponent<PhotonView>();
        float zAngle = Random.Range(-20,20);
        transform.eulerAngles = new Vector3(0,0,zAngle);
        Invoke("destroyFunction",timeDestroy);
    }

    void Update()
    {
        transform.Translate(Vector2.up * speed * Time.deltaTime);
    }

    private void destroyFunction() {
        if(!pv.IsMine) return;
        pv.RPC("destroySelf",RpcTarget.AllBuffered);
    }

    [PunRPC]
    private void destroySelf() {
        Destroy(gameObject);
    }

    [PunRPC]
    private void changeAmount(float amount) {
        damage_text.text = amount.ToString("F1");
    }
}
