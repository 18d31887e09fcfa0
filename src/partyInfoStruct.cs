/*
 * Serializable party record with an id, a name, the leader's view id and member view ids.
 */
using UnityEngine;

[System.Serializable]
public struct partyInfoStruct {
    public int party_id;
    public string party_name;
    public int party_leader_viewId;
    public int[] party_member_viewId;
}
