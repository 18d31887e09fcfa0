/*
 * Component holding one public array of basicAttackStruct entries and no behavior.
 */
using UnityEngine;

public class attackListMaster : MonoBehaviour
{
    public basicAttackStruct[] basicAttackList;
}
