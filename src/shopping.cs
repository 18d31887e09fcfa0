/*
 * Drives a shop panel with two tabs that share one set of slot widgets: the Shop tab shows the
 * seller's item list and the Inventory tab mirrors the player's inventory slots. Shop_state
 * records which tab is shown. A seller hands over its list through sendShoppingItemList, which
 * opens the board and stops movement until CloseShoppingBoard. Clicking a slot opens the detail
 * board, whose button buys in the Shop tab and sells in the Inventory tab. Item data and prices
 * come from the scene's itemListMaster, and money goes through playerStat.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using Photon.Pun;
using Photon.Realtime;

public class shopping : MonoBehaviour
{
    /// <summary>
    /// Seller stock in display order. buyItem decrements amounts in place, so the array passed to
    /// sendShoppingItemList is the one that changes.
    /// </summary>
    public shoppingStruct[] shoppingItemList;
    public enum shop_state {Shop, Inventory}
    public shop_state Shop_state = shop_state.Shop;

    public List<slotInventory> slots = new List<slotInventory>();
    public Button shopping_button;
    public Button inventory_button;

    [Header("Detail Board")]
    public GameObject detailBoard;
    public Image detail_icon;
    public TextMeshProUGUI detail_name;
    public TextMeshProUGUI detail_des;
    public Button detail_button;
    public TextMeshProUGUI detail_price;

    public seller targetSeller = null;

    void Start()
    {
        applyShoppingItem();
    }

    public void sendShoppingItemList(shoppingStruct[] shoppingList)
    {
        shoppingItemList = shoppingList;
        gameObject.GetComponent<uiPlayer>().OpenShoppingBoard();
        applyShoppingItem();

        detailBoard.SetActive(false);
        applySlotButtonForDetailBoard();
        gameObject.GetComponent<movement>().setCanMove(false);
    }

    public void applyShoppingItem(){
        Shop_state = shop_state.Shop;
        detailBoard.SetActive(false);

        // The selected tab gets the lighter brown and the other tab the darker one;
        // applyInventoryBoard_Shopping swaps them.
        shopping_button.GetComponent<Image>().color = new Color(185f/255f, 94f/255f, 59f/255f, 1f);
        inventory_button.GetComponent<Image>().color = new Color(0.509434f, 0.2663101f, 0.1706123f, 1f);

        // apply icon and amount
        // if item_id in slot is 0 then hide the price
        // if item_id in slot is not 0, show the price

        clearAllSlots();

        // With an empty list the slots stay cleared and no slot listeners are added.
        if(shoppingItemList.Length == 0)
            return;
        // Slot i shows list entry i, and the loop stops after the last entry. With 3 entries and 8
        // slots, slots 3 to 7 stay cleared; entries beyond the slot count are not shown.
        int count = 0;
        foreach (slotInventory each in slots)
        {
            each.applyInfo(shoppingItemList[count].item_id);
            each.changeAmountOfItem(shoppingItemList[count].amount);
            if(each.item_id == 0)
            {
                each.hidePriceText();
            }
            else
            {
                each.updatePriceText();
            }
            count++;
            if(count > shoppingItemList.Length - 1) break;
            
        }
        applySlotButtonForDetailBoard();
    }
    
    public void applyInventoryBoard_Shopping()
    {
        Shop_state = shop_state.Inventory;
        detailBoard.SetActive(false);

        inventory_button.GetComponent<Image>().color = new Color(185f/255f, 94f/255f, 59f/255f, 1f);
        shopping_button.GetComponent<Image>().color = new Color(0.509434f, 0.2663101f, 0.1706123f, 1f);
        
        clearAllSlots();
        updatePlayerInventory();
        applySlotButtonForDetailBoard();
    }

    public void clearAllSlots()
    {
        foreach (slotInventory each in slots)
        {
            each.clearSlot();
        }
    }

    public void updatePlayerInventory()
    {
        // Shop slot i mirrors player slot i, so the player's inventory must have at least as many
        // slots as the shop panel.
        slotInventory[] playerSlots = gameObject.GetComponent<inventory>().slots;
        int count = 0;

        foreach (slotInventory each in slots)
        {
            if(playerSlots[count].item_id == 0)
            {
                each.clearSlot();
            }
            else
            {
                each.applyInfo(playerSlots[count].item_id);
                each.setAmountOfItem(playerSlots[count].amount);
                each.updatePriceText();
            }
            count++;
        }
        applySlotButtonForDetailBoard();
    }

    public void CloseShoppingBoard()
    {
        gameObject.GetComponent<uiPlayer>().CloseShoppingBoard();
        gameObject.GetComponent<movement>().setCanMove(true);
    }
    
    public void applySlotButtonForDetailBoard()
    {
        foreach (slotInventory slot in slots)
        {
            // The lambda reads slot.item_id when clicked, not when added, so a slot refilled with
            // another item opens that item's details.
            slot.GetComponent<Button>().onClick.AddListener(()=>showDetailBoard(slot.item_id));
        }
    }

    public void showDetailBoard(int item_id)
    {
        // Empty slots, with id 0, open nothing.
        if(item_id == 0)
            return;
        detailBoard.SetActive(true);
        itemListMaster itemListMasterScript = FindObjectOfType<itemListMaster>();
        // If several entries share the id, the last one wins. If none match, the board keeps the
        // previous item's text.
        foreach (itemStruct each in itemListMasterScript.itemList)
        {
            if(each.item_id == item_id)
            {
                detail_icon.sprite = each.item_icon;
                detail_name.text = each.item_name;
                detail_des.text = each.item_detail;
                detail_price.text = each.price.ToString() + "c";
            }
        }

        // Listeners are cleared first so the button fires only the action for the current item and
        // tab.
        detail_button.onClick.RemoveAllListeners();
        if(Shop_state == shop_state.Shop)
        {
            detail_button.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = "Buy";
            detail_button.onClick.AddListener(()=>buttonBuy(item_id));
        }
        else
        {
            detail_button.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = "Sell";
            detail_button.onClick.AddListener(()=>buttonSell(item_id));
        }
    }

    public void buttonBuy(int item_id)
    {
        itemListMaster itemListMasterScript = FindObjectOfType<itemListMaster>();
        // Nothing happens when the inventory reports full for this item, or below when money is
        // under the price; money equal to the price is enough.
        if(gameObject.GetComponent<inventory>().isInventoryFull(item_id))
            return;
        print("this is buy, and there are empty inventory slot");
        foreach (itemStruct each in itemListMasterScript.itemList)
        {
            if(each.item_id == item_id)
            {
                if(gameObject.GetComponent<playerStat>().currentMoney < each.price)
                    break;
                // The order is pay, add the item to the inventory, then take one unit from the
                // shop stock.
                gameObject.GetComponent<playerStat>().changeMoney(-each.price);
                // add to inventory if can
                gameObject.GetComponent<inventory>().putItemIntoInventory(item_id);
                // remove from shop
                buyItem(item_id);
            }
        }
    }

    public void buyItem(int item_id)
    {
        for (int i=0; i < shoppingItemList.Length; i++)
        {
            if(shoppingItemList[i].item_id == item_id)
            {
                // applyShoppingItem redraws the slots and hides the detail board. The board
                // reopens only while stock remains, so buying the last unit leaves it closed.
                shoppingItemList[i].amount--;
                applyShoppingItem();
                if(shoppingItemList[i].amount == 0)
                    return;
                showDetailBoard(item_id);
                return;
            }
        }
    } 

    public void buttonSell(int item_id)
    {
        slotInventory[] slotInventoryScript = gameObject.GetComponent<inventory>().slots;
        foreach (slotInventory each in slotInventoryScript)
        {
            if(each.item_id == item_id)
            {
                // Decides from the amount before the sale: with 2 left the board stays open for
                // the next sale, and with 1 left it closes as the slot empties.
                if(each.amount-1 > 0)
                {
                    showDetailBoard(item_id);
                }
                else
                {
                    detailBoard.SetActive(false);
                }
                each.changeAmountOfItem(-1);

                // money add
                itemListMaster itemListMasterScript = FindObjectOfType<itemListMaster>();
                foreach (var e in itemListMasterScript.itemList)
                {
                    if(e.item_id == item_id)
                    {
                        // The seller pays the full list price from itemListMaster.
                        gameObject.GetComponent<playerStat>().changeMoney(e.price);
                    }
                }

                // Redraws the shop slots from the updated player inventory. The break stops at the
                // first slot holding this item, so only one unit is sold.
                updatePlayerInventory();
                break;
            }
        }
    }
}
