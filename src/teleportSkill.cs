/*
 * Moves the caster's root to the mouse's world position when the skill key is pressed and the
 * point lies within usable_distance. Only the owning client runs this.
 */
using Photon.Pun;
using UnityEngine;
using Photon.Realtime;
public class teleportSkill : skillSet
{
    private PhotonView pv;
    private PhotonView pvSelf;
    public float usable_distance;
    void Start()
    {
        pvSelf = GetComponent<PhotonView>();
        pv = transform.root.GetComponent<PhotonView>();
    }

    // Update is called once per frame
    void Update()
    {
        if (!pvSelf.IsMine)
            return;
        if (Input.GetKeyDown(keycode) && checkPlayerManaIsEnough() && !isCooldown && canCast)
        {
            teleportByMouse();
            makeThisSkillCooldown();
        }

    }

    void teleportByMouse()
    {
        Vector2 mousePosition = (Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // Checked in 2D, with the world point's z dropped by the cast; if the point is too far
        // nothing moves, but Update still starts the cooldown.
        if (Vector2.Distance(mousePosition, pv.transform.position) < usable_distance)
        {
            pv.transform.position = mousePosition;
        }
    }

}
