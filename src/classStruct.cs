/*
 * Serializable class record: id, name, skill tree object, and multipliers for hp, attacks and
 * speed.
 */
using System;
using UnityEngine;

[Serializable]
public struct classStruct {
    public int class_id;
    public string ClassName;
    public GameObject skilltree;
    public float multi_hp;
    public float multi_melee;
    public float multi_magic;
    public float multi_range;
    public float multi_speed;
}
