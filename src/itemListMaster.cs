/*
 * Holds the item table that itemDrop searches by item_id to find icons.
 */
using UnityEngine;

public class itemListMaster : MonoBehaviour
{
    public itemStruct[] itemList;
}
