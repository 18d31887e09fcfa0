using Photon.Pun;
using UnityEngine;

/// <summary>
/// The "item" an enemy drops: shows the item's icon, and the local player who touches it takes it
/// into the inventory.
/// </summary>
public class itemDrop : MonoBehaviour
{
    public int item_id;
    public SpriteRenderer sr;

    [PunRPC]
    void apply_item_id(int _item_id)
    {
        item_id = _item_id;
        itemListMaster itemListMasterScript = FindObjectOfType<itemListMaster>();
        foreach (itemStruct each in itemListMasterScript.itemList)
        {
            if (each.item_id == item_id)
            {
                sr.sprite = each.item_icon;
            }
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag != "Player" || !col.GetComponent<PhotonView>().IsMine) return;

        inventory inventoryScript = col.GetComponent<inventory>();
        if (inventoryScript.isInventoryFull(item_id)) return;
        inventoryScript.putItemIntoInventory(item_id);

        // buffered, so players who come later do not see it either
        GetComponent<PhotonView>().RPC("destroySelf", RpcTarget.AllBuffered);
    }

    [PunRPC]
    void destroySelf()
    {
        Destroy(gameObject);
    }
}
