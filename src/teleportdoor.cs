/*
 * Moves any collider tagged Player that enters this trigger to teleportPosition, with z set to 0
 * by the Vector2 conversion.
 */
using UnityEngine;

public class teleportdoor : MonoBehaviour
{
    public Vector2 teleportPosition;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player")) 
        { 
            other.transform.position = teleportPosition;
        }
    }


}
