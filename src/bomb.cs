/*
 * Timed bomb that shows its remaining seconds to one decimal. When the timer reaches zero it
 * enables its box collider, explodes once and shakes the camera of every player within 6 units.
 * Players touching the trigger take damage through a takeDamage RPC sent only by the client owning
 * that player, and one second after the explosion the bomb's owner destroys it on all clients.
 */
using Photon.Pun;
using TMPro;
using UnityEngine;

public class bomb : MonoBehaviour
{
    [SerializeField]private float timeWait = 5f;
    [SerializeField] private float damage;
    [SerializeField] private Sprite explodeSprite;
    private SpriteRenderer sr;
    [SerializeField] private TextMeshPro text;
    private PhotonView pv;
    private BoxCollider2D boxCol;
    private bool isExplode = false;
    public GameObject explosionPrefab;

    void Start()
    {
        sr = GetComponent<SpriteRenderer>();
        pv = GetComponent<PhotonView>();
        boxCol = GetComponent<BoxCollider2D>();
    }

    void Update()
    {
        timeWait -= Time.deltaTime;
        text.text = timeWait.ToString("#.0");
        if(timeWait <= 0) {
            boxCol.enabled = true;
            transform.localScale = Vector3.one;
            text.gameObject.SetActive(false);
            explode();
            // explode is called on every frame past zero, and isExplode limits its effects to the
            // first call.
            if(timeWait <= -1f && pv.IsMine) {
                pv.RPC("destroySelf",RpcTarget.All);
            }
        }
        
    }

    private void explode() {
        if(isExplode) return;
        Instantiate(explosionPrefab,transform);
        sr.sprite = null;
        sr.sortingOrder = -9;
        playerSetup[] playerSetups = FindObjectsOfType<playerSetup>();
        foreach (var player in playerSetups)
        {
            
            float distance = Vector3.Distance(player.transform.position,transform.position);
            if(distance < 6) {
                player.shakeCamera();
            }
        }
        isExplode = true;
        

    }

    private void OnTriggerEnter2D(Collider2D col) {
        if(col.tag != "Player") return;
        if(col.GetComponent<PhotonView>().IsMine) {
            col.GetComponent<PhotonView>().RPC("takeDamage",RpcTarget.All,damage);
        }
    }

    [PunRPC]
    private void destroySelf() {
        Destroy(gameObject);
    }

    
}
