/*
 * A UI inventory slot that shows an item's icon, name, type, price and stack count, filled from
 * the scene's item list or copied from another slot. Each path that changes its contents ends in
 * applyToButton, which rebinds the slot's button to open the player's detail board for this slot.
 * Count changes go through changeAmountOfItem or setAmountOfItem, and either one empties the slot
 * through clearSlot once the count reaches zero or below.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class slotInventory : MonoBehaviour
{
    [Header("Info")]
    public Image icon;
    public TextMeshProUGUI item_name;
    public string item_type;
    public int item_id;
    private itemListMaster itemMaster;
    public Sprite emptySloticon;
    public TextMeshProUGUI amount_text;
    public int item_price;
    public TextMeshProUGUI priceText;

    [Header("Main Setting")]
    public bool isFull = false;
    public string defaultText = "";
    public int amount = 0;

    public void applyInfo(int _item_id)
    {
        // The item list is searched on each call; if no entry matches _item_id nothing is filled
        // and isFull keeps its old value, but the button is still rebound; if several match, the
        // last one wins.
        itemMaster = FindObjectOfType<itemListMaster>();
        foreach (itemStruct a in itemMaster.itemList)
        {
            if (a.item_id == _item_id)
            {
                icon.sprite = a.item_icon;
                item_name.text = a.item_name;
                item_type = a.item_type.ToString();
                item_price = a.price;
                item_id = _item_id;
                isFull = true;
            }
        }
        applyToButton();
    }

    public void  applyInfoToNewSlot(slotInventory target)
    {
        icon.sprite = target.icon.sprite;
        item_name.text = target.item_name.text;
        item_type = target.item_type;
        amount = target.amount;
        // A copied slot always has price 0; changeAmountOfItem(0) leaves the count unchanged and
        // only refreshes its text and visibility, so a copied count of 0 clears the slot at once.
        item_price = 0;
        changeAmountOfItem(0);
        item_id = target.item_id;
        isFull = true;
        applyToButton();
    }

    public void clearSlot()
    {
        icon.sprite = emptySloticon;
        item_name.text = defaultText;
        item_id = 0;
        item_type = "";
        hidePriceText();
        amount = 0;
        amount_text.enabled = false;
        uiPlayer u = transform.root.GetComponent<uiPlayer>();
        // Clearing also closes the detail board, so a board left open for this slot never shows an
        // emptied item.
        u.closeInventoryDetailBoard();
        isFull = false;
        applyToButton();
    }

    public void applyToButton()
    {
        Button b = GetComponent<Button>();
        uiPlayer uiPlayerScript = transform.root.GetComponent<uiPlayer>();
        // Old listeners are removed first so repeated calls leave exactly one click handler.
        b.onClick.RemoveAllListeners();
        b.onClick.AddListener(() => uiPlayerScript.openInventoryDetailBoard(this));
    }

    public void changeAmountOfItem(int _amount)
    {
        amount += _amount;
        amount_text.text = "x" + amount;
        // The count text is shown only for stacks above 1: amount 3 shows "x3", amount 1 hides the
        // text, and 0 or less clears the slot.
        if (amount > 1)
        {
            amount_text.enabled = true;
        }else if(amount <= 0)
        {
            clearSlot();
        }else
        {
            amount_text.enabled = false;
        }
    }

    public void setAmountOfItem(int _amount)
    {
        amount = _amount;
        amount_text.text = "x" + amount;
        if (amount > 1)
        {
            amount_text.enabled = true;
        }
        else if (amount <= 0)
        {
            clearSlot();
        }
        else
        {
            amount_text.enabled = false;
        }
    }

    public void updatePriceText()
    {
        priceText.text = item_price + "c";
    }

    public void hidePriceText()
    {
        if (priceText == null)
            return;
        priceText.text = "";
    }

    public void hideIcon()
    {
        icon.sprite = emptySloticon;
    }
}
