/*
 * Serializable skill record with a name, id, icon, detail text, prefab and rarity.
 */
using System;
using UnityEngine;

[Serializable]
public struct skillinfoStruct {
    /// <summary>
    /// None is declared first, so it is the default rarity.
    /// </summary>
    public enum skill_rarities {
        None,
        Common,
        Rare,
        Epic,
        Legendary,
        Luxurious,
        Mythical
    }

    public string skillName;
    public int skill_id;
    public Sprite icon;
    public string skillDetail;
    public GameObject skillPrefabs;
    public skill_rarities skill_rarity;
}
