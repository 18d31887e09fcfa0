/*
 * Serializable pair of an item id and an int amount.
 */
using System;
using UnityEngine;

[Serializable]
public struct shoppingStruct {
    public int item_id;
    public int amount;
}
