/*
 * Lets the local player open the gacha board. When a player owned by this client enters the
 * trigger, a hint appears and its collider is kept. Space then hides the hint and opens that
 * player's gachaSystem board, and leaving the trigger clears both.
 */
using UnityEngine;
using Photon.Pun;

public class gachaer : MonoBehaviour
{
    bool isTalking = false;
    Collider2D targetCol = null;

    void Update()
    {
        // isTalking is checked before targetCol, so the collider is only read while one is stored.
        if (Input.GetKeyDown(KeyCode.Space) && isTalking && targetCol.GetComponent<PhotonView>().IsMine)
        {
            targetCol.GetComponent<uiPlayer>().hideHintText();
            targetCol.GetComponent<gachaSystem>().openGachaBoard();
            isTalking = false;
        }
    }


    void OnTriggerEnter2D(Collider2D col) {
        if (col.tag == "Player" && col.GetComponent<PhotonView>().IsMine) {
            col.GetComponent<uiPlayer>().setHintText("Press Space For Gacha");
            isTalking = true;
            targetCol = col;
        }
    }

    void OnTriggerExit2D(Collider2D col) {
        if (col.tag == "Player" && col.GetComponent<PhotonView>().IsMine) {
            isTalking = false;
            col.GetComponent<uiPlayer>().hideHintText();
            targetCol = null;
        }
    }
}
