/*
 * Moves toward target at speed. Within 0.1 units it spawns otherObject there if one is set,
 * passing on this object's caster view id, then destroys itself locally.
 */
using UnityEngine;

public class forceMoveWithPos : MonoBehaviour
{
    public float speed;
    public Vector3 target;
    public GameObject otherObject;

    void Update()
    {
        transform.position = Vector2.MoveTowards(transform.position , target , speed * Time.deltaTime);
        if (Vector2.Distance(transform.position , target) <= 0.1f) {
            if(otherObject != null){
                spawn_slime_sump();
            }
            destroyFunction();
        }
    }

    void  spawn_slime_sump()
    {
        // Both this object and otherObject must carry forceDamage for the caster id to pass
        // across.
        int caster = GetComponent<forceDamage>().view_id_caster;
        GameObject newSump = Instantiate(otherObject , transform.position , Quaternion.identity);
        newSump.GetComponent<forceDamage>().view_id_caster = caster;
    }

    void destroyFunction(){
        Destroy(gameObject);
    }
}
