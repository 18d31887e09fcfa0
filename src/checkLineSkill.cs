/*
 * Skill tree node: Start shows its point cost on the "hintKey" child, wires pointer enter and exit
 * to the parent SkillTreeController's detail board, and forwards button clicks to that controller.
 * When learned through setLearnSkill, the node turns white, plays the click sound, adds a skill
 * button when skill_id is nonzero, and hands its stat gains to the root player's playerStat.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class checkLineSkill : MonoBehaviour
{
    /// <summary>
    /// Prerequisite nodes; learning needs any one of them to be learned, or none to be listed.
    /// </summary>
    public checkLineSkill[] neededSkills;
    public bool isLearn = false;

    // default 1
    public int pointNeed = 1;

    public bool canLearn = false;

    public string detailText;

    //EventTrigger
    EventTrigger trigger;
    //root
    SkillTreeController root;

    /// <summary>
    /// Reference to this component, captured by the event and click lambdas.
    /// </summary>
    checkLineSkill self;

    Button button;


    

    [Header("Skill Giver")]
        public int skill_id;
    [Header("Stat Giver")]    
    public float hp_give;
    public float melee_give;
    public float magic_give;
    public float range_give;
    public float speed_give;
    public float mana_give;
    



    // Start is called before the first frame update
    void Start()
    {
        transform.Find("hintKey").GetComponent<TextMeshProUGUI>().text = pointNeed.ToString();
        

        root = transform.parent.GetComponent<SkillTreeController>();
        print(root.name);

        self = GetComponent<checkLineSkill>();

        trigger = GetComponent<EventTrigger>();
        // Entries are appended to the EventTrigger's list, so any triggers already on it remain.
        EventTrigger.Entry entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerEnter;
        entry.callback.AddListener((data)=>
        {
            // The event data is cast to PointerEventData, which is what the pointer entries
            // deliver.
            root.showDeatilBoard((PointerEventData) data,self);
        });
        EventTrigger.Entry entry2 = new EventTrigger.Entry();
        entry2.eventID = EventTriggerType.PointerExit;
        entry2.callback.AddListener((data)=>{
            root.hideDetailBoard((PointerEventData) data);
        });

        trigger.triggers.Add(entry);
        trigger.triggers.Add(entry2);

        button = GetComponent<Button>();

        button.onClick.AddListener(delegate
        {
            root.skillTreeButtonClick(self);
        });



    }

    public void setLearnSkill() {
        if(!checkCanLearn()) return;
        isLearn = true;
        GetComponent<Image>().color = new Color(1,1,1);

        Transform thePlayer = transform.root;

        //sound button click
        thePlayer.GetComponent<sound_effect>().play_button_click_sound();

        //send knowSkill_id , mana
        if(skill_id != 0) {
            thePlayer.GetComponent<uiPlayer>().createSkillListButton(skill_id);

        }
        //send Change Stat
        thePlayer.GetComponent<playerStat>().upStat(hp_give,melee_give,magic_give,range_give,speed_give,mana_give);


    }

    public bool checkCanLearn() {
        // An empty list means no prerequisites. This method only ever sets canLearn to true, never
        // back to false.
        if(neededSkills.Length == 0 ) {
            canLearn = true;
            return true;
            
        }
        else {
            foreach ( checkLineSkill skill in neededSkills)
            {
                if(skill.isLearn) {
                    //learn
                    canLearn = true;
                    return true;
                }

            }
            return false;
        }

         
        

    }


}
