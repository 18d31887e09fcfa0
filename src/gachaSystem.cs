using UnityEngine;

public class gachaSystem : MonoBehaviour
{
    public rarityStruct[] rarityList;
    public skill_give skillGive;

    public void openGachaBoard()
    {
        GetComponent<uiPlayer>().OpenGachaBoard();
    }

    /// <summary>
    /// Picks a rarity list, then a skill from it; the skill joins the skill list unless the player
    /// has it already.
    /// </summary>
    public void rollGacha()
    {
        if (rarityList.Length == 0) return;
        rarityStruct rarity = rarityList[Random.Range(0, rarityList.Length)];
        if (rarity.skills_id.Length == 0) return;
        int skill_id = rarity.skills_id[Random.Range(0, rarity.skills_id.Length)];

        skillGive.applySkill_give(skill_id);

        uiPlayer uiPlayerScript = GetComponent<uiPlayer>();
        if (!uiPlayerScript.checkDuplicateSkill(skill_id))
        {
            uiPlayerScript.createSkillListButton(skill_id);
        }
    }
}
