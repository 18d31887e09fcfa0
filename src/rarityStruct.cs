/*
 * Serializable pairing of a rarity name string with an array of skill ids.
 */
using System;
using UnityEngine;

[Serializable]
public struct rarityStruct {
    public string rarity_type;
    public int[] skills_id;
}
