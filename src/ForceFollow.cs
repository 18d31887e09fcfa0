/*
 * Copies the target's position onto this object every frame while a target is set.
 */
using UnityEngine;

public class ForceFollow : MonoBehaviour
{
    public Transform target;

    void Update()
    {
        if (target == null) return;
        transform.position = target.position;
    }
}
