using UnityEngine;

public class testSkill : MonoBehaviour
{
    public skillSet skill;
    // Start is called before the first frame update
    void Start()
    {
        // Binds the assigned skill to the "t" key at start.
        skill.setKeycode("t");
    }
}
