/*
 * Plays the pop-down animations on the Animation component cached in Start.
 */
using UnityEngine;

public class party_request_warn_anim:MonoBehaviour
{
    Animation anim;
    private void Start()
    {
        anim = GetComponent<Animation>();
    }


    public void take_pop_down()
    {
        anim.Play("pop_down");
    }
    
    public void take_pop_down_in()
    {
        anim.Play("pop_down_in");
    }
}
