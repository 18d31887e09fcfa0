/*
 * Acts as a shop trigger: when the local player's collider enters, it shows a hint and remembers
 * that collider; pressing Space then sends shoppingList to that player's shopping component and
 * hides the hint. Only locally owned players react, so each client handles its own player.
 * getBackShoppingList replaces the list.
 */
using UnityEngine;
using TMPro;
using Photon.Pun;

public class seller : MonoBehaviour
{
    public shoppingStruct[] shoppingList;
    
    bool isTalking = false;
    Collider2D targetCol = null;
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Space) && isTalking == true){
            if(targetCol.GetComponent<PhotonView>().IsMine){
                targetCol.GetComponent<shopping>().sendShoppingItemList(shoppingList);
                targetCol.GetComponent<uiPlayer>().hideHintText();
                // Cleared after opening, so Space does nothing again until the player leaves and
                // re-enters the trigger.
                isTalking = false;
            }
            
        }
    }

    private void OnTriggerEnter2D(Collider2D col) {
        if(col.tag == "Player" && col.GetComponent<PhotonView>().IsMine){
            col.GetComponent<uiPlayer>().setHintText("Press Space For Shopping");
            isTalking = true;
            targetCol = col;
        }
    }

    private void OnTriggerExit2D(Collider2D col) {
        if(col.tag == "Player" && col.GetComponent<PhotonView>().IsMine){
            isTalking = false;
            col.GetComponent<uiPlayer>().hideHintText();
            targetCol = null;
        }
    }

    public void getBackShoppingList(shoppingStruct[] _shoppingList){
        shoppingList = _shoppingList;
    }
}
