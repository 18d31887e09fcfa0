/*
 * Fills one entry of a skill list UI. setInfo copies the icon, name and detail for a skill_id from
 * the scene's skillListMaster. applyInfo pushes them into the child objects named icon and
 * skillName and wires the click to uiPlayer.onClickEachSkillListButton.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class skillListButton : MonoBehaviour
{
    GameObject isEquipedSquare;
    Button button;
    uiPlayer uiPlayerScript;

    public string whichZXCV;

    [Header("Info")]
    public Sprite icon;
    public string skillName;
    public string skillDetail;
    public int skill_id;

    public bool isEquip = false;
    public bool isSelected = false;

    void Start()
    {
        applyInfo();
    }

    public void setEquip(bool _bool)
    {
        isEquipedSquare.SetActive(_bool);
        isEquip = _bool;
    }

    public void setInfo(int _skill_id)
    {
        skillListMaster skillListMasterScript = FindObjectOfType<skillListMaster>();
        foreach (skillinfoStruct each in skillListMasterScript.skillList)
        {
            // With no matching id, the fields keep their previous values.
            if(each.skill_id == _skill_id)
            {
                icon = each.icon;
                skillName = each.skillName;
                skillDetail = each.skillDetail;
                skill_id = _skill_id;
            }
        }
        applyInfo();
    }

    void applyInfo()
    {
        // Children are looked up by name on each call, so the prefab must keep the isEquiped, icon
        // and skillName children. setEquip relies on this having run first.
        isEquipedSquare = transform.Find("isEquiped").gameObject;
        uiPlayerScript = transform.root.GetComponent<uiPlayer>();

        button = GetComponent<Button>();
        // Removing listeners first keeps repeated setInfo calls from stacking click handlers.
        button.onClick.RemoveAllListeners();
        button.onClick.AddListener(()=>uiPlayerScript.onClickEachSkillListButton(GetComponent<skillListButton>()));
        transform.Find("icon").GetComponent<Image>().sprite = icon;
        transform.Find("skillName").GetComponent<TextMeshProUGUI>().text = skillName;
    }
}
