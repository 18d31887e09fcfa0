/*
 * Equipment slot that forwards wear and unwear requests for an index to the root player's
 * playerStat, which is found once in Start.
 */
using Photon.Pun;
using UnityEngine;

public class bodySlot : MonoBehaviour,wearingSlot
{
    private playerStat playerStatScript;

    void Start()
    {
        playerStatScript = transform.root.GetComponent<playerStat>();
    }

    public void applyWearingSlot(int index) {
        playerStatScript.WearingSlot(index);
    }

    public void cancelWearingSlot(int index) {
        playerStatScript.UnwearingSlot(index);
    }
}
