// The Player's inventory board (bag, equipment slots, item detail) and shop board.
using UnityEngine;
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
        }
    }
}
