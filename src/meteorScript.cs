/*
 * Turns a falling meteor into an explosion. activateExplode enables the collider, hides the
 * meteor, aim and warning sprites, spawns explodePrefab as a child and destroys the object one
 * second later. Start must have run first to cache the collider.
 */
using System.Collections;
using UnityEngine;

using Photon.Pun;

public class meteorScript : MonoBehaviour
{
    public GameObject explodePrefab;
    public SpriteRenderer meteorSprite;
    public SpriteRenderer redAimSprite;
    public SpriteRenderer warningSprite;

    private BoxCollider2D boxCol;

    // Start is called before the first frame update
    void Start()
    {
        boxCol = GetComponent<BoxCollider2D>();
    }

    public void activateExplode() {
        boxCol.enabled = true;

        meteorSprite.enabled = false;
        redAimSprite.enabled = false;
        warningSprite.enabled = false;

        Instantiate(explodePrefab, transform);
        StartCoroutine(waitForDestroy());
    }

    IEnumerator waitForDestroy() {
        yield return new WaitForSeconds(1f);
        Destroy(this.gameObject);
    }
}
