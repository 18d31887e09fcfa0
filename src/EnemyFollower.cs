/*
 * Declares a MonoBehaviour whose Start and Update run without doing anything.
 */
using UnityEngine;

public class EnemyFollower : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
