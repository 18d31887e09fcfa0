/*
 * Serializable pairing of a point id with an array of Transform references.
 */
using System;
using UnityEngine;


[Serializable]
public struct points_enemy_struct {
    public int point_id;
    public Transform[] points;
}
