/*
 * Base class for casting components. On a key press a subclass checks isCooldown, canCast and
 * checkPlayerManaIsEnough, casts, then calls makeThisSkillCooldown. That call sets isCooldown,
 * hands the timer to the root uiPlayer and deducts mana_use from the root playerStat.
 */
using UnityEngine;

public abstract class skillSet : MonoBehaviour
{
    [Header("Require Info")]
    public int skill_id;
    public float cooldownTime;
    public float mana_use;

    uiPlayer uiPlayerScript;
    
    [Header("Not nessesary")]
    public string keycode = "something";
    public bool isCooldown = false;
    public bool canCast = true;

    public void setKeycode(string _keycode)
    {
        keycode = _keycode;
    }

    public void makeThisSkillCooldown()
    {
        isCooldown = true;
        uiPlayerScript = transform.root.GetComponent<uiPlayer>();
        uiPlayerScript.setSkillSetCooldown(cooldownTime, GetComponent<skillSet>());
        playerStat playerStatScript = transform.root.GetComponent<playerStat>();
        playerStatScript.decreaseCurrentMana(mana_use);
    }

    public bool checkPlayerManaIsEnough()
    {
        playerStat playerStatScript = transform.root.GetComponent<playerStat>();
        float current_mana = playerStatScript.currentMana;
        // Mana equal to mana_use is enough; for example, 10 of 10 passes.
        if(current_mana < mana_use)
        {
            return false;
        }
        return true;
    }
}
