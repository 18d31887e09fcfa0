/*
 * Colors a tree line orange once both skills it joins are learned; nothing here resets the color.
 */
using UnityEngine;
using UnityEngine.UI;

public class skillTreeLine : MonoBehaviour
{
    public checkLineSkill skill_relation_1;
    public checkLineSkill skill_relation_2;

    public void checkBothAreLearn()
    {
        if(skill_relation_1.isLearn && skill_relation_2.isLearn)
        {
            GetComponent<Image>().color = new Color(1f, 0.6f, 0f, 1f);
        }
    }
}
