// The Player's inventory board (bag, equipment slots, item detail) and shop board.
using UnityEngine;
using UnityEngine.UI;
using static Example.Editor;

namespace Example
{
    static class InventoryUi
    {
        public static void Build(GameObject player, uiPlayer ui, inventory inv, shopping shop)
        {
            var board = ui.shoppingBoard.transform;
            shop.shopping_button = Btn(board, "ShopTab", shop, "applyShoppingItem");
            shop.inventory_button = Btn(board, "InventoryTab", shop, "applyInventoryBoard_Shopping");
            shop.detailBoard = Ui("DetailBoard", board, false);
            Btn(board, "Close", shop, "CloseShoppingBoard");

            // issue 5: one bag slot for the loot pickup, until issue 6 builds the bag
            var slot = Ui("Slot0", Ui("Bag", ui.inventoryBoard.transform).transform).Add<slotInventory>();
            slot.gameObject.Add<Button>();
            slot.icon = slot.gameObject.Add<Image>();
            slot.item_name = Label(slot.transform, "Name");
            slot.amount_text = Label(slot.transform, "Amount");
            inv.slots = new[] { slot };
        }
    }
}
