/*
 * Moves the object along its local right axis at speed units per second, then destroys it locally
 * after timeDestroy seconds.
 */
using UnityEngine;
using Photon.Pun;

public class ForceMoveNoPV : MonoBehaviour
{
    public float speed;
    public float timeDestroy;
    void Start()
    {
        Invoke("destroyFunction" , timeDestroy);
    }

    void Update()
    {
        transform.Translate(Vector2.right * speed * Time.deltaTime);
    }

    void destroyFunction()
    {
        Destroy(gameObject);
    }
}
