/*
 * Each frame rewrites five labels from the root player's playerStat, each in the form "Name :
 * applied ((base + wear) x multiplier)".
 */
using TMPro;
using UnityEngine;

public class character_stat_update : MonoBehaviour
{
    public TextMeshProUGUI hp_text;
    public TextMeshProUGUI melee_text;
    public TextMeshProUGUI magic_text;
    public TextMeshProUGUI range_text;
    public TextMeshProUGUI speed_text;
    private playerStat playerStatScript;

    void Start()
    {
        // playerStat is read from the root object, so this UI must sit under the player's
        // hierarchy.
        playerStatScript = transform.root.GetComponent<playerStat>();
    }

    /// <summary>
    /// Polling every frame keeps the labels in step with any stat change without any notification
    /// from playerStat.
    /// </summary>
    void Update()
    {
        updatingStat();
    }

    private void updatingStat() {
        // With apply_maxhp 150, maxhp 100, hp_wear 50 and multi_hp 1, the label reads HP : 150
        // ((100 + 50) x 1).
        hp_text.text = "HP : "+playerStatScript.apply_maxhp.ToString() + " ((" + playerStatScript.maxhp.ToString()+" + "+playerStatScript.hp_wear.ToString()+") x "+ playerStatScript.multi_hp.ToString()+")";
        melee_text.text = "Melee : "+playerStatScript.apply_melee.ToString() + " ((" +playerStatScript.melee.ToString() + " + "+playerStatScript.melee_wear.ToString()+") x "+ playerStatScript.multi_melee.ToString()+")";
        magic_text.text = "Magic : "+playerStatScript.apply_magic.ToString() + " ((" +playerStatScript.magic.ToString() + " + "+playerStatScript.magic_wear.ToString()+") x "+ playerStatScript.multi_magic.ToString()+")";
        range_text.text = "Range : "+playerStatScript.apply_range.ToString() + " ((" +playerStatScript.range.ToString() + " + "+ playerStatScript.range_wear.ToString()+") x " + playerStatScript.multi_range.ToString()+")";
        speed_text.text = "Speed : "+playerStatScript.apply_speed.ToString() + " ((" +playerStatScript.speed.ToString() + " + "+playerStatScript.speed_wear.ToString()+") x " + playerStatScript.multi_speed.ToString()+")";

    }
}
