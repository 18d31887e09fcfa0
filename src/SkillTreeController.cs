/*
 * Runs the skill tree UI. A node click learns a skill only when it is unlearned, the root
 * playerStat has enough points and the node's own check passes. It then recolors the connecting
 * lines and deducts the points. Hover callbacks show or hide a detail board beside a node.
 */
using UnityEngine;
using TMPro;

public class SkillTreeController : MonoBehaviour
{
    public GameObject detailBoard;
    public TextMeshProUGUI detailText;
    playerStat playerStatScripg;

    void Start()
    {
        playerStatScripg = transform.root.GetComponent<playerStat>();
    }
    public void skillTreeButtonClick(checkLineSkill self)
    {
        if(self.isLearn) return;
        int pointNeed = self.pointNeed;
        if(playerStatScripg.point < pointNeed) return;
        if(!self.checkCanLearn()) return;
        
        // The skill is marked learned before the line refresh so the new node counts when each
        // line checks both ends. Points equal to pointNeed are enough.
        self.setLearnSkill();
        checkAllLineRelation();
        playerStatScripg.reducePoint(pointNeed);
    }
    
    public void checkAllLineRelation()
    {
        skillTreeLine[] allLines = FindObjectsOfType<skillTreeLine>();
        foreach (skillTreeLine each in allLines)
        {
            each.checkBothAreLearn();
        }
    }
    
    public void showDeatilBoard(UnityEngine.EventSystems.PointerEventData data, checkLineSkill target)
    {
        detailBoard.SetActive(true);
        Vector3 scriptPos = target.transform.position;
        // Places the board 217 units to the right of the node, at the same height.
        detailBoard.transform.position = new Vector3(scriptPos.x + 217f, scriptPos.y, scriptPos.z);
        detailText.text = target.detailText;
    }
    public void hideDetailBoard(UnityEngine.EventSystems.PointerEventData data)
    {
        detailBoard.SetActive(false);
        
    }
}
