/*
 * Switches the fire_points objects on one at a time in array order, waiting spawn_speed seconds
 * after each one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class fire_around_spawn_step : MonoBehaviour
{
    public GameObject[] fire_points;
    public float spawn_speed;
    void Start()
    {
        StartCoroutine(spawnStep());
    }

    IEnumerator spawnStep()
    {
        for (int i = 0; i < fire_points.Length; i++)
        {
            fire_points[i].SetActive(true);
            yield return new WaitForSeconds(spawn_speed);
        }
    }
}
