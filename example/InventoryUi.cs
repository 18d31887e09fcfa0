// The Player's inventory board (bag, equipment slots, item detail) and shop board.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Example.Editor;

namespace Example
{
    /// <summary>
    /// Only builds and wires UI objects; the item logic is in the components it adds.
    /// </summary>
    static class InventoryUi
    {
        /// <summary>
        /// The shop has as many slots as the bag.
        /// </summary>
        const int BagSize = 8, ShopSize = 8;

        /// <summary>
        /// ui.inventoryBoard and ui.shoppingBoard must already be set, since both boards are read
        /// first.
        /// </summary>
        public static void Build(GameObject player, uiPlayer ui, inventory inv, shopping shop)
        {
            var inventoryBoard = ui.inventoryBoard.transform;
            var bag = Ui("Bag", inventoryBoard).transform;
            // The bag slots get requireItem "", while the equipment slots get their type name.
            inv.slots = Enumerable.Range(0, BagSize).Select(i => Slot(bag, "BagSlot" + i, "")).ToArray();
            var equipment = Ui("Equipment", inventoryBoard).transform;
            // The weapon slot needs "Weapon"; the three body slots need "Head", "Body" and
            // "Artifact".
            Slot(equipment, "WeaponSlot", "Weapon").gameObject.Add<weaponSlot>();
            foreach (var type in new[] { "Head", "Body", "Artifact" }) Slot(equipment, type + "Slot", type).gameObject.Add<bodySlot>();

            // The detail panel starts inactive.
            ui.inventoryItemDetail = Ui("ItemDetail", inventoryBoard, false);
            var detail = ui.inventoryItemDetail.transform;
            ui.inventoryItemDetail_icon = Picture(detail, "Icon");
            ui.inventoryItemDetail_name = Label(detail, "Name");
            ui.inventoryItemDetail_type = Label(detail, "Type");
            ui.inventoryItemDetail_detail = Label(detail, "Detail");
            // The use button gets no listener here.
            ui.inventoryItemDetail_button = Btn(detail, "UseButton", null, null);
            Btn(inventoryBoard, "Close", ui, "CloseInventorySystem");

            var board = ui.shoppingBoard.transform;
            // Both tab buttons call methods on shop without an argument.
            shop.shopping_button = Btn(board, "ShopTab", shop, "applyShoppingItem");
            shop.inventory_button = Btn(board, "InventoryTab", shop, "applyInventoryBoard_Shopping");
            var shelf = Ui("Slots", board).transform;
            // shopping.updatePlayerInventory shows bag slot i in shop slot i
            shop.slots = Enumerable.Range(0, ShopSize).Select(i => Slot(shelf, "ShopSlot" + i, null)).ToList();
            shop.detailBoard = Ui("DetailBoard", board, false);
            var shopDetail = shop.detailBoard.transform;
            shop.detail_icon = Picture(shopDetail, "Icon");
            shop.detail_name = Label(shopDetail, "Name");
            shop.detail_des = Label(shopDetail, "Detail");
            shop.detail_price = Label(shopDetail, "Price");
            shop.detail_button = Btn(shopDetail, "DetailButton", null, null);
            Btn(board, "Close", shop, "CloseShoppingBoard");
        }

        /// <summary>An empty slot, as slotInventory.clearSlot leaves it; `require` is drag_n_drop.requireItem (null: not draggable).</summary>
        static slotInventory Slot(Transform parent, string name, string require)
        {
            // Each slot gets an Image, a Button and a CanvasGroup on itself.
            var g = Ui(name, parent);
            g.Add<Image>();
            g.Add<Button>();
            g.Add<CanvasGroup>();
            // the pointer rests on the icon, the slot's grandchild, when an item is dropped on it
            var icon = Picture(Ui("Frame", g.transform).transform, "Icon", "EmptySlot");
            var slot = g.Add<slotInventory>(s =>
            {
                s.icon = icon;
                // The empty-slot sprite is the same cached sprite the icon starts with.
                s.emptySloticon = Art("EmptySlot");
                s.item_name = Label(g.transform, "Name");
                s.amount_text = Label(g.transform, "Amount");
                // The amount label starts disabled.
                s.amount_text.enabled = false;
                s.priceText = Label(g.transform, "Price");
            });
            // Only slots with a require value can be dragged.
            if (require != null) g.Add<drag_n_drop>(d => d.requireItem = require);
            return slot;
        }
    }
}
