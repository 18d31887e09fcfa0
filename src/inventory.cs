using UnityEngine;

public class inventory : MonoBehaviour
{
    public slotInventory[] slots;

    /// <summary>
    /// Not full while a slot already holds this item (it stacks) or a slot is empty.
    /// </summary>
    public bool isInventoryFull(int item_id)
    {
        foreach (slotInventory slot in slots)
        {
            if (slot.item_id == item_id || slot.item_id == 0)
            {
                return false;
            }
        }
        return true;
    }

    public void putItemIntoInventory(int item_id)
    {
        // stack onto the same item first
        foreach (slotInventory slot in slots)
        {
            if (slot.item_id == item_id)
            {
                slot.changeAmountOfItem(1);
                return;
            }
        }
        // else the first empty slot
        foreach (slotInventory slot in slots)
        {
            if (slot.item_id == 0)
            {
                slot.applyInfo(item_id);
                slot.changeAmountOfItem(1);
                return;
            }
        }
    }
}
