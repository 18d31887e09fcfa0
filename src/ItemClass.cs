/*
 * Declares a wearing-slot interface whose apply and cancel calls take an int index, and a
 * serializable item record with a name, id, icon, spawn object, type, detail text, six float stat
 * increases and a price.
 */
using System;
using UnityEngine;

public interface wearingSlot {
    public void applyWearingSlot(int index);
    public void cancelWearingSlot(int index);
}

[Serializable]
public struct itemStruct {
    public enum Item_type
    {
        Weapon,
        Head,
        Body,
        Artifact,
        Food,
        Potion,
        Object
    }

    /// <summary>
    /// Weapon_type lists None first, so it is value 0 and the default for a new item.
    /// </summary>
    public enum Weapon_type {
        None,
        Melee,
        Magic,
        Range
    }

    public string item_name;
    public int item_id;
    public Sprite item_icon;
    public GameObject attack_for_spawing;
    public Item_type item_type;
    public Weapon_type weapon_type;
    public string item_detail;
    public float hp_increase;
    public float melee_increase;
    public float magic_increase;
    public float range_increase;
    public float speed_increase;
    public float mana_increase;
    public int price;
}
