/*
 * Serializable race record with a name and float multipliers for hp, melee, magic, range and
 * speed.
 */
using System;
using UnityEngine;

[System.Serializable]
public struct raceStruct {
    public string raceName;
    public float multi_hp;
    public float multi_melee;
    public float multi_magic;
    public float multi_range;
    public float multi_speed;
}
