/*
 * Runs the player's on-screen interface: opening and closing menu boards while hiding or restoring
 * the menu button, chat and skill bar, sliding an extra board with an eased arrow, and filling
 * detail panels for skills and inventory items. Skills are bound to z, x, c or v through the
 * selected list button. The key is first freed from any skill holding it, then a networked skill
 * object is spawned under AttackingContent, or an equipped one is rebound. The icon is mirrored
 * onto the matching entry of skillset_button_list. Using an inventory item looks it up by id,
 * restores health and mana, and takes one from the slot.
 */
using Photon.Pun;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
 
/// <summary>
/// Expects sound_effect and playerStat on the same GameObject, since both are fetched with
/// GetComponent.
/// </summary>
public class uiPlayer : MonoBehaviour
{
    public GameObject skillTreeSystem;
    public GameObject skillSetSystem;
    public GameObject MenuButton;
    public GameObject ChatSystem;
    public GameObject arrowDownAdditionBoard;
    public Animator anim_additionBoard;
    public GameObject inventoryBoard;
    public GameObject skilListBoard;
    [Header("Skill List System")]
    public GameObject skillListDetailBoard;
    public Image skillListDetailIcon;
    public TextMeshProUGUI skillListDetailTitle;
    public TextMeshProUGUI skillListDetailContent;
    public GameObject content_skillListContent;
    public GameObject skillListButton_Prefab;
    public GameObject AttackingContent;
    public GameObject deadScene;

    [Header("Inventory")]
    public GameObject inventoryItemDetail;
    public Image inventoryItemDetail_icon;
    public TextMeshProUGUI inventoryItemDetail_name;
    public TextMeshProUGUI inventoryItemDetail_type;
    public TextMeshProUGUI inventoryItemDetail_detail;
    public Button inventoryItemDetail_button;

    [Header("4 Skills Set Below")]
    public skillSetButton[] skillset_button_list;

    [Header("Shopping")]
    public GameObject shoppingBoard;

    [Header("Hint text player")]
    public TextMeshProUGUI hintTextPlayer;

    [Header("Gacha System")]
    public GameObject gachaBoard;

    [Header("Party System")]
    public GameObject partyMainBoard;

    /// <summary>
    /// Records whether the addition board was last sent down; slideAdditionBoard uses it to choose
    /// the trigger.
    /// </summary>
    private bool isAdditionBoardDown = false;
    /// <summary>
    /// Target arrow angle, 0 or 180, set by slideAdditionBoard.
    /// </summary>
    private float newValueRotateArrow;
    /// <summary>
    /// Current eased angle, moved toward the target every frame and written to the arrow.
    /// </summary>
    private float valueofRotateArrow = 0f;

    void Update() {
        rotateArrowByScript();
    }

    public void OpenSkillTreeSystem()
    {
        // Hides the menu button and chat and moves the skill bar off screen before the board
        // appears; the matching Close method reverses both steps.
        ManageActiveAnyUI(false);
        skillTreeSystem.SetActive(true);
    }
    public void OpenInventorySystem()
    {
        ManageActiveAnyUI(false);
        inventoryBoard.SetActive(true);
    }
    public void OpenSkillListBoard()
    {
        ManageActiveAnyUI(false);
        skilListBoard.SetActive(true);
        // ManageActiveAnyUI(false) has just moved the bar to -100, so this puts it back at 63 and
        // keeps the bar visible alongside the skill list.
        skillSetSystem.transform.GetChild(0).GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 63f);   // show skillset
    }
    public void OpenShoppingBoard() {
        ManageActiveAnyUI(false);
        shoppingBoard.SetActive(true);
    }
    public void OpenGachaBoard() {
        ManageActiveAnyUI(false);
        gachaBoard.SetActive(true);
    }
    public void OpenPartyBoard() {
        ManageActiveAnyUI(false);
        partyMainBoard.SetActive(true);
    }
    public void CloseSkillTreeSystem()
    {
        ManageActiveAnyUI(true);
        skillTreeSystem.SetActive(false);
    }
    public void CloseInventorySystem()
    {
        ManageActiveAnyUI(true);
        inventoryBoard.SetActive(false);
    }
    public void CloseSkillListBoard()
    {
        ManageActiveAnyUI(true);
        skilListBoard.SetActive(false);
    }
    public void CloseShoppingBoard() {
        ManageActiveAnyUI(true);
        shoppingBoard.SetActive(false);
    }
    public void CloseGachaBoard() {
        ManageActiveAnyUI(true);
        gachaBoard.SetActive(false);
    }
    public void ClosePartyBoard() {
        ManageActiveAnyUI(true);
        partyMainBoard.SetActive(false);
    }

    /// <summary>
    /// Restores the shared UI once and deactivates all six boards, whichever of them are open.
    /// </summary>
    public void CloseAllBoard() {
        ManageActiveAnyUI(true);
        skillTreeSystem.SetActive(false);
        inventoryBoard.SetActive(false);
        skilListBoard.SetActive(false);
        shoppingBoard.SetActive(false);
        gachaBoard.SetActive(false);
        partyMainBoard.SetActive(false);
    }

    /// <summary>
    /// Plays a click sound on every call, then shows or hides the menu button and chat together.
    /// The skill bar is never deactivated here; its first child is moved instead, to y 63 when
    /// shown and -100 when hidden. This needs skillSetSystem to have a first child with a
    /// RectTransform.
    /// </summary>
    public void ManageActiveAnyUI(bool _bool)
    {
        GetComponent<sound_effect>().play_click_burp_sound();
        MenuButton.SetActive(_bool);
        ChatSystem.SetActive(_bool);
        if (_bool) {
            skillSetSystem.transform.GetChild(0).GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 63f);   // show skillset
        } else {
            skillSetSystem.transform.GetChild(0).GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -100f); // hide skillset
        }
    }

    /// <summary>
    /// Unlike ManageActiveAnyUI, this switches the whole skill set object on or off rather than
    /// moving it.
    /// </summary>
    public void ManageSkillBoard(bool _bool) {
        skillSetSystem.SetActive(_bool);
    }

    public void activate_dead_scene(bool b) {   // if b is true, the dead scene is hidden; otherwise it is shown and its animation plays
        deadScene.SetActive(!b);
        if (b) return;
        deadScene.transform.GetChild(0).GetComponent<Animation>().Play();
    }
    /// <summary>
    /// Toggles the board: from up it fires "down" and aims the arrow at 180, and from down it fires
    /// "up" and aims at 0. While the player is dead it can only raise the board, and a call while
    /// dead with the board already up does nothing.
    /// </summary>
    public void slideAdditionBoard() {
        if (GetComponent<playerStat>().isDead) {
            if (isAdditionBoardDown) {
                anim_additionBoard.SetTrigger("up");
                newValueRotateArrow = 0;
                isAdditionBoardDown = false;
            }
        } else if (!isAdditionBoardDown) { // down state
            anim_additionBoard.SetTrigger("down");
            newValueRotateArrow = 180;
            isAdditionBoardDown = true;
        } else if (isAdditionBoardDown) { // up state
            anim_additionBoard.SetTrigger("up");
            newValueRotateArrow = 0;
            isAdditionBoardDown = false;
        }
    }

    void rotateArrowByScript() {
        // Each frame covers a fraction 7 * deltaTime of the remaining gap. At 60 fps that is about
        // 0.117, so going from 0 toward 180 the first frame reaches about 21 degrees, and later
        // steps shrink as the gap closes. Lerp clamps the fraction at 1, so a frame longer than
        // 1/7 second snaps the arrow to the target.
        valueofRotateArrow = Mathf.Lerp(valueofRotateArrow, newValueRotateArrow, 7 * Time.deltaTime);
        arrowDownAdditionBoard.transform.eulerAngles = new Vector3(0, 0, valueofRotateArrow);
    }

    public void createSkillListButton(int _skill_id) {
        // The button is created before the lookup, so it exists even when no entry has this id.
        // setInfo runs for each entry whose id matches.
        GameObject duplicated = Instantiate(skillListButton_Prefab, content_skillListContent.transform);
        skillListMaster skilllistmaster = FindObjectOfType<skillListMaster>();
        foreach (skillinfoStruct skill_temp in skilllistmaster.skillList) {
            if (skill_temp.skill_id == _skill_id) {
                duplicated.GetComponent<skillListButton>().setInfo(skill_temp.skill_id);
            }
        }
    }

    /// <summary>
    /// Returns true at the first child of the list content whose button has this id. Every child
    /// there must carry a skillListButton.
    /// </summary>
    public bool checkDuplicateSkill(int _skill_id) {
        foreach (Transform child in content_skillListContent.transform) {
            if (child.GetComponent<skillListButton>().skill_id == _skill_id) {
                return true;
            }
        }
        return false;
    }

    public void onClickEachSkillListButton(skillListButton target) {
        // Every skillListButton in the scene is deselected, not only those in the list, so
        // afterwards target is the only selected one.
        skillListButton[] others = FindObjectsOfType<skillListButton>();
        foreach (skillListButton other in others) {
            other.isSelected = false;
        }
        target.isSelected = true;
        skillListDetailBoard.SetActive(true);
        skillListDetailIcon.sprite = target.icon;
        skillListDetailTitle.text = target.skillName;
        skillListDetailContent.text = target.skillDetail;
    }

    /// <summary>
    /// Binds the selected list button's skill to the key. The skill is matched against skillList by
    /// name, and nothing happens when the list content has no children.
    /// </summary>
    public void equibSkillListZXCV(string _keycode) {
        skillListMaster skilllistmaster = FindObjectOfType<skillListMaster>();
        if (content_skillListContent.transform.childCount > 0) {    // is skill child of 'skillList' has more than 0
            skillListButton[] skillListButtons = FindObjectsOfType<skillListButton>();
            foreach (skillListButton skilllistbutton in skillListButtons) {
                if (skilllistbutton.isSelected) {   // which one is selected
                    foreach (skillinfoStruct skill_temp in skilllistmaster.skillList) { // find 1 by 1
                        if (skilllistbutton.skillName == skill_temp.skillName) {
                            // The key is freed before the equip check. Any button already on it is
                            // unequipped and its networked skill object destroyed.
                            ReplaceSkillThatHasSameKeycode(_keycode);

                            // A skill already equipped on another key is moved: the old slot icon
                            // is cleared, the key is switched, the new slot shows the icon, and
                            // the existing clone under AttackingContent is rebound.
                            if (skilllistbutton.isEquip) { // if selected is already equip, will act like dragdrop to other pos
                                if (skilllistbutton.whichZXCV != _keycode) { // if pointerholder and target is not same
                                    clearSlotSkillSet(skilllistbutton.whichZXCV);
                                    skilllistbutton.whichZXCV = _keycode;
                                    applySlotSkillSetToButtonShow(_keycode, skilllistbutton.icon);
                                    applyZXCVtoSkillSet(skill_temp.skillPrefabs.name, _keycode);
                                } // end if2
                                // Leaves the whole method, so a moved skill is never spawned a
                                // second time.
                                return;
                            };

                            // PhotonNetwork.Instantiate loads the prefab by name, so the skill
                            // prefab must be loadable under skillPrefabs.name.
                            GameObject thatSkillPrefab = PhotonNetwork.Instantiate(skill_temp.skillPrefabs.name, transform.position, Quaternion.identity);
                            // Keeping the instance under AttackingContent lets
                            // applyZXCVtoSkillSet, cancelEquipSkillList and
                            // enabledSkillAttackingContent find it later by its "(Clone)" name or
                            // as a child.
                            thatSkillPrefab.transform.parent = AttackingContent.transform;
                            thatSkillPrefab.GetComponent<skillSet>().setKeycode(_keycode);
                            skilllistbutton.setEquip(true);
                            skilllistbutton.whichZXCV = _keycode;
                            applySlotSkillSetToButtonShow(_keycode, skill_temp.icon);
                        } // end if1
                    } // end for
                } // end if 
            } // end for
        } // end if 
    } // end void

    /// <summary>
    /// Turns casting on or off for every equipped skill object. Each child of AttackingContent must
    /// have a skillSet.
    /// </summary>
    public void enabledSkillAttackingContent(bool _bool) {
        foreach (Transform child in AttackingContent.transform) {
            child.GetComponent<skillSet>().canCast = _bool;
        }
    }

    /// <summary>
    /// Maps z, x, c, v to slots 0 to 3, so skillset_button_list needs at least four entries. Any
    /// other key keeps index 0 and so updates the z slot.
    /// </summary>
    void applySlotSkillSetToButtonShow(string _keycode, Sprite _icon) {
        int index = 0;
        switch (_keycode) {
            case "z":
                index = 0;
                break;
            case "x":
                index = 1;
                break;
            case "c":
                index = 2;
                break;
            case "v":
                index = 3;
                break;
        } // end switch
        skillset_button_list[index].applyImageSkill(_icon);
    } // end method

    /// <summary>
    /// Uses the same key-to-slot mapping as applySlotSkillSetToButtonShow, including the
    /// fall-through to slot 0 for other keys.
    /// </summary>
    void clearSlotSkillSet(string _keycode) { // clear image from skillset
        int index = 0;
        switch (_keycode) {
            case "z":
                index = 0;
                break;
            case "x":
                index = 1;
                break;
            case "c":
                index = 2;
                break;
            case "v":
                index = 3;
                break;
        } // end switch
        skillset_button_list[index].clearImageSkill();
    } // end method

    void applyZXCVtoSkillSet(string _skillName, string _keycode) {
        // Finds the direct child by the default name Unity gives instances, prefab name plus
        // "(Clone)".
        AttackingContent.transform.Find(_skillName + "(Clone)").GetComponent<skillSet>().setKeycode(_keycode);
    }

    /// <summary>
    /// Clears the button's equip state and key, then destroys over the network the clone of each
    /// skillList entry whose id matches the button's.
    /// </summary>
    void cancelEquipSkillList(skillListButton target) {
        skillListMaster skilllistmaster = FindObjectOfType<skillListMaster>();
        target.setEquip(false);
        target.whichZXCV = "";
        foreach (skillinfoStruct skill_temp in skilllistmaster.skillList) { // find 1 by 1
            if (target.skill_id == skill_temp.skill_id) {
                GameObject thatSkillPrefab = AttackingContent.transform.Find(skill_temp.skillPrefabs.name + "(Clone)").gameObject;
                PhotonNetwork.Destroy(thatSkillPrefab);
            } // end if
        } // end for
    } // end method

    /// <summary>
    /// Chooses the cooldown slot from the key stored on the skill itself, with the same mapping and
    /// fall-through to slot 0.
    /// </summary>
    public void setSkillSetCooldown(float time, skillSet _thatSkill) {
        int index = 0;
        switch (_thatSkill.keycode) {
            case "z":
                index = 0;
                break;
            case "x":
                index = 1;
                break;
            case "c":
                index = 2;
                break;
            case "v":
                index = 3;
                break;
        } // end switch
        skillset_button_list[index].makeCooldown(time, _thatSkill);
    }


    /// <summary>
    /// Returns the first button in the scene whose whichZXCV equals the key, or null when none
    /// does.
    /// </summary>
    skillListButton findSkillButtonThatDuplicated(string _keycode) {
        skillListButton[] skillListButtons = FindObjectsOfType<skillListButton>();
        foreach(skillListButton skillbutton in skillListButtons) {
            if (skillbutton.whichZXCV == _keycode) {
                return skillbutton;
            }
        }
        return null;
    } // end method

    void ReplaceSkillThatHasSameKeycode(string _keycode) {
        skillListButton targetButton = findSkillButtonThatDuplicated(_keycode);
        if (targetButton != null) cancelEquipSkillList(targetButton);
    }

    public void openInventoryDetailBoard(slotInventory targetSlot) {
        // Old listeners are removed first so that reopening the board never stacks several
        // handlers on one button.
        inventoryItemDetail_button.onClick.RemoveAllListeners();

        int _id = targetSlot.item_id;
        // With an item_id of 0 the method stops here, leaving the board as it was and the button
        // with no listener.
        if (_id == 0) return;
        inventoryItemDetail.SetActive(true);
        itemListMaster itemlistmaster = FindObjectOfType<itemListMaster>();
        foreach(itemStruct item_temp in  itemlistmaster.itemList) {
            itemStruct temp = item_temp;
            if (temp.item_id == _id) {
                inventoryItemDetail_icon.sprite = temp.item_icon;
                inventoryItemDetail_name.text = temp.item_name;
                inventoryItemDetail_detail.text = temp.item_detail;
                inventoryItemDetail_type.text = "Type : " + temp.item_type;

                inventoryItemDetail_button.gameObject.SetActive(true);
                // Food shows "Eat" and Potion shows "Use". Any other type hides the button and
                // stops the search, so no listener is added for it.
                if (temp.item_type == itemStruct.Item_type.Food) {
                    inventoryItemDetail_button.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = "Eat";
                } else if (temp.item_type == itemStruct.Item_type.Potion) {
                    inventoryItemDetail_button.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = "Use";
                } else {
                    inventoryItemDetail_button.gameObject.SetActive(false);
                    break;
                }
                // The lambda captures targetSlot, and ButtonForUseInventoryAttribute reads that
                // slot's item_id again when the button is clicked.
                inventoryItemDetail_button.onClick.AddListener(() => ButtonForUseInventoryAttribute(targetSlot));
            }
        }
    }
    public void closeInventoryDetailBoard() {
        inventoryItemDetail.SetActive(false);
    }
    public void ButtonForUseInventoryAttribute(slotInventory targetSlot) {
        int _id = targetSlot.item_id;
        itemListMaster itemlistmaster = FindObjectOfType<itemListMaster>();
        playerStat playerstat = GetComponent<playerStat>();

        // At full health nothing is applied, not even the mana of an item. For example, 100 of 100
        // hp ignores a potion, while 80 of 100 applies it.
        if (playerstat.currenthp == playerstat.apply_maxhp) { 
            // do nothing
        } else {
            // Each matching entry adds its hp and mana, removes one item from the slot, and plays
            // the eat sound for food or the heal sound for a potion.
            foreach (itemStruct item_temp in itemlistmaster.itemList) {
                itemStruct temp = item_temp;
                if (temp.item_id == _id) {
                    playerstat.increaseCurrentHp(temp.hp_increase);
                    playerstat.increaseCurrentMana(temp.mana_increase);
                    targetSlot.changeAmountOfItem(-1);
                    if (temp.item_type.Equals(itemStruct.Item_type.Food)) {
                        GetComponent<sound_effect>().play_eat_sound();
                    } else if (temp.item_type.Equals(itemStruct.Item_type.Potion)) {
                        GetComponent<sound_effect>().play_heal_sound();
                    }
                }
            }
        }
    }

    public void setHintText(string _context) {
        // Wraps the text in angle brackets, so "Rest" is shown as "< Rest >".
        hintTextPlayer.text = "< " + _context + " >";
    }
    public void hideHintText() {
        hintTextPlayer.text = "";
    }
}
