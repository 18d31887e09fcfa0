/*
 * Holds the scene's skill definitions, which other scripts find and scan by skill_id.
 */
using UnityEngine;

public class skillListMaster : MonoBehaviour
{
    public skillinfoStruct[] skillList;
}
