/*
 * Basic attack for the owning client: a cooldown counts down each frame, and a left click not over
 * UI recomputes the cooldown from speed and sends attack_basic to all clients, where only the
 * owner's copy network-instantiates the current attack prefab aimed at the mouse and passes it
 * this view id and damage_use. changeBasicAttack, first run two seconds after Start with item 0,
 * picks that prefab and the damage from the item list by item id and broadcasts the new item icon.
 */
using System.Collections;
using System.Collections.Generic;
using Photon.Pun;
using UnityEngine;
using UnityEngine.EventSystems;

public class attacking : MonoBehaviour
{
    public GameObject whichAttack;
    [Header("Setting Basic Attack")]
    public float cooldown_attack;
    public float damage_use;
    /// <summary>
    /// Seconds left before the next attack; it ticks down in Update and is refilled from
    /// cooldown_attack after each attack.
    /// </summary>
    private float timeWait;
    private PhotonView pv;
    

    void Start()
    {
        pv = GetComponent<PhotonView>();
        if(!pv.IsMine) return;
        StartCoroutine(waitAfewForApplyStat());
    }

    void Update()
    {
        if(!pv.IsMine) return;
        if(timeWait > 0) {
            timeWait -= Time.deltaTime;
        }
        
        if(Input.GetMouseButtonDown(0) && timeWait <= 0 && !IsMouseOverUI()) {
            changeCooldown_attack();
            pv.RPC("attack_basic",RpcTarget.All);
            timeWait = cooldown_attack;

        }

    }

    public void changeBasicAttack(int item_id) {

        if(!pv.IsMine) return;
        changeDamage_use(item_id);
        changeCooldown_attack();

        // Every item with a matching id is applied; with none, the prefab and icon stay as they
        // were.
        itemListMaster itemList = FindObjectOfType<itemListMaster>();
        foreach (var item in itemList.itemList)
        {
            if(item.item_id == item_id) {
                whichAttack = item.attack_for_spawing;
                pv.RPC("changeItemIcon",RpcTarget.All,item_id);
            }
        }
    }

    public void changeDamage_use(int index) {
        itemListMaster itemList = FindObjectOfType<itemListMaster>();
        playerStat PlayerStat = transform.root.GetComponent<playerStat>();
        PlayerStat.updateStatMulti();

        foreach (var item in itemList.itemList)
        {
            if(item.item_id == index) {
                // Damage comes from the stat matching the weapon type; any other type, or no
                // matching item, leaves damage_use unchanged.
                if(item.weapon_type == itemStruct.Weapon_type.Melee) {
                    damage_use = PlayerStat.apply_melee;
                }
                else if(item.weapon_type == itemStruct.Weapon_type.Magic) {
                    damage_use = PlayerStat.apply_magic;
                }
                else if(item.weapon_type == itemStruct.Weapon_type.Range) {
                    damage_use = PlayerStat.apply_range;
                }
            }
        }
        
    }

    public void changeCooldown_attack() {
        playerStat PlayerStat = transform.root.GetComponent<playerStat>();
        // Higher speed shortens the cooldown; with an apply_speed of 10 this is (-30 + 110) / 200
        // = 0.4 seconds, and at 0 it is 0.55.
        cooldown_attack = ((-3 * PlayerStat.apply_speed) + 110) / 200;
    }

    private bool IsMouseOverUI()
    {
        return EventSystem.current.IsPointerOverGameObject();
    }
    [PunRPC]
    private void attack_basic() {
        if(!pv.IsMine) return;
        Vector3 showOut = Input.mousePosition - Camera.main.WorldToScreenPoint(transform.position);
        float angle    = Mathf.Atan2(showOut.y, showOut.x) * Mathf.Rad2Deg;
        GameObject cloneAttack = PhotonNetwork.Instantiate(whichAttack.name,transform.root.transform.position,Quaternion.AngleAxis(angle,Vector3.forward));
        cloneAttack.GetComponent<PhotonView>().RPC("setUser_n_Damage",RpcTarget.All,pv.ViewID,damage_use);
    }

    [PunRPC]
    private void changeItemIcon(int item_id) {
        foreach (var item in FindObjectOfType<itemListMaster>().itemList)
        {
            if(item.item_id == item_id) {
                GetComponent<playerSetup>().itemHolder.GetComponent<SpriteRenderer>().sprite = item.item_icon;
            }
        }
    }

    private IEnumerator waitAfewForApplyStat() {
        yield return new WaitForSeconds(2f);
        changeBasicAttack(0);
    }

    
}
