/*
 * Applies a class by id: the first entry in classes with that class_id instantiates its skill tree
 * under contentOfSkillTree, sets the player's five stat multipliers, fills current hp to maxhp
 * times multi_hp, and records the class name on playerSetup. An unknown id changes nothing.
 */
using UnityEngine;

public class classController : MonoBehaviour
{
    public classStruct[] classes;
    public GameObject contentOfSkillTree;
    public playerStat player;
    

    public void setClassInfo(int class_id) {
        foreach (var _class in classes)
        {
            if(_class.class_id == class_id) {
                GameObject skilltree = Instantiate(_class.skilltree,contentOfSkillTree.transform);
                player.multi_hp = _class.multi_hp;
                player.multi_melee = _class.multi_melee;
                player.multi_magic = _class.multi_magic;
                player.multi_range = _class.multi_range;
                player.multi_speed = _class.multi_speed;
                player.currenthp = player.maxhp * _class.multi_hp; 

                GetComponent<playerSetup>()._myClass = _class.ClassName;


                //if class god
                if(_class.ClassName == "GOD") {
                    //0 stat add and 10000 mp
                    player.upStat(0,0,0,0,0,10000);

                    //unlock all skill
                    skillListMaster SLM = FindObjectOfType<skillListMaster>();
                    for (int i = 1; i < SLM.skillList.Length; i++)
                    {
                        player.GetComponent<uiPlayer>().createSkillListButton(i);
                    }
                }

                break;
            }
        }
    }
}
