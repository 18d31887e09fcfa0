/*
 * A trigger touched by a player's feet collider calls gameOverFly on that player's root
 * spawningPlayer.
 */
using UnityEngine;

public class GameOverHell : MonoBehaviour
{

    void OnTriggerEnter2D(Collider2D col) {
        if(col.tag != "playerFeet") return;
        col.transform.root.GetComponent<spawningPlayer>().gameOverFly();
    }
}
