/*
 * Applies a worn weapon's effects: the slot index goes to playerStat and selects the basic attack,
 * and removing the weapon resets the attack to 0.
 */
using Photon.Pun;
using UnityEngine;
using UnityEngine.UI;

public class weaponSlot : MonoBehaviour, wearingSlot {
    PhotonView pv;
    slotInventory thisslot;
    playerStat playerStatScript;
    
    /// <summary>
    /// References come from the hierarchy root and stay null until Start runs.
    /// </summary>
    void Start() {
        pv = transform.root.GetComponent<PhotonView>();
        thisslot = GetComponent<slotInventory>();
        playerStatScript = transform.root.GetComponent<playerStat>();
    }

    public void applyWearingSlot(int index) {
        playerStatScript.WearingSlot(index);
        attacking attackingScript = pv.GetComponent<attacking>();
        attackingScript.changeBasicAttack(index);
    }
    public void cancelWearingSlot(int index) {
        playerStatScript.UnwearingSlot(index);
        pv.GetComponent<attacking>().changeBasicAttack(0);
    }
}
