/*
 * increaseExp grants expGiver experience to the assigned playerStat through addExp.
 */
using UnityEngine;

public class cheatMenu : MonoBehaviour
{
    public playerStat PlayerStatScript;
    public float expGiver;
    void Start()
    {
        
    }


    void Update()
    {
        
    }

    public void increaseExp() {
        PlayerStatScript.addExp(expGiver);
    }
}
