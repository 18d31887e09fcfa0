/*
 * Displays a granted skill. It looks up skill_id in the scene's skillListMaster, sets the icon,
 * name and rarity label, and colors the name and label by rarity.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class skill_give : MonoBehaviour
{
    public Image skill_icon;
    public TextMeshProUGUI skill_name;
    public TextMeshProUGUI skill_rare;

    public void applySkill_give(int skill_id)
    {
        skillListMaster skillListMasterScript = FindObjectOfType<skillListMaster>();
        foreach (var i in skillListMasterScript.skillList)
        {
            skillinfoStruct each = i;
            // The scan does not stop at a match, so a duplicated id shows its last entry. With no
            // match, the widgets are left as they were.
            if(each.skill_id == skill_id)
            {
                skill_icon.sprite = each.icon;
                skill_name.text = each.skillName;
                skill_rare.text = each.skill_rarity.ToString();

                Color rare_color;
                if(each.skill_rarity.Equals(skillinfoStruct.skill_rarities.Rare))
                {
                    rare_color = new Color(0f, 0.6289654f, 1f);
                }
                else if(each.skill_rarity.Equals(skillinfoStruct.skill_rarities.Epic))
                {
                    rare_color = new Color(0.743279f, 0.25f, 1f);
                }
                else if(each.skill_rarity.Equals(skillinfoStruct.skill_rarities.Legendary))
                {
                    rare_color = new Color(1f, 0.9780377f, 0f);
                }
                else if(each.skill_rarity.Equals(skillinfoStruct.skill_rarities.Luxurious))
                {
                    rare_color = new Color(0.1151781f, 1f, 0f);
                }
                else if(each.skill_rarity.Equals(skillinfoStruct.skill_rarities.Mythical))
                {
                    rare_color = new Color(1f, 0f, 0.2766871f);
                }
                else
                {
                    // Any other rarity value shows in white.
                    rare_color = new Color(255f / 255f, 255f/ 255f, 255f / 255f);
                }
                skill_name.color = rare_color;
                skill_rare.color = rare_color;
            }
        }
    }
}
