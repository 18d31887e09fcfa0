/*
 * Flies this object toward a point given by setInfo. On arrival it spawns fire_around_prefab
 * there, gives the caster's view id to the forceDamage on each direct child, and destroys itself.
 */
using UnityEngine;

public class fire_around_shoot : MonoBehaviour
{
    public Vector3 target;
    public GameObject fire_around_prefab;
    public float speed;
    public int view_id_caster;

    bool canMove = true;
    void Update()
    {
        if (canMove)
        {
            // Counts as arrived within 0.05 units of the target.
            if(Vector2.Distance(transform.position , target) > 0.05f)
            {
                transform.position = Vector3.MoveTowards(transform.position, target, speed *Time.deltaTime);
            }
            else
            {
                // Cleared before spawning so that no later Update can spawn a second fire before
                // the destroy takes effect.
                canMove = false;
                GameObject newFire = Instantiate(fire_around_prefab , transform.position , Quaternion.identity);
                // Keeps the spawned fire on the z = 0 plane.
                newFire.transform.position = new Vector3(newFire.transform.position.x , newFire.transform.position.y , 0);
                for (int i = 0; i < newFire.transform.childCount; i++) {
                    newFire.transform.GetChild(i).GetComponent<forceDamage>().view_id_caster = view_id_caster;
                }
                Destroy(gameObject);
            }
        }
    }

    public void setInfo(Vector3 target_pos , int view_id)
    {
        target = target_pos;
        view_id_caster = view_id;
    }
}
