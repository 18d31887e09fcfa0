/*
 * Performs up to three dashing slashes toward the mouse before the cooldown starts. Each press on
 * the owning client adds one to slash_time. It sends the angle, a damage of 2 times apply_melee
 * and the screen-space aim vector by RPC. Every client spawns a slash parented to the player and
 * pushes the player's Rigidbody2D along that vector.
 */
using System.Collections;
using System.Collections.Generic;
using Photon.Pun;
using UnityEngine;

public class dragon_slash_skill : skillSet
{
   private PhotonView pv;
   private PhotonView pvSelf;
   public GameObject slash_prefab;

   public float force_power;

   private int slash_time = 0;
   // Start is called before the first frame update
   void Start()
   {
      pvSelf = GetComponent<PhotonView>();
      pv = transform.root.GetComponent<PhotonView>();

   }

   // Update is called once per frame
   void Update()
   {
      if (!pvSelf.IsMine) return;

      if (Input.GetKeyDown(keycode) && checkPlayerManaIsEnough() && !isCooldown && canCast)
      {
         Vector3 diff = Input.mousePosition - Camera.main.WorldToScreenPoint(transform.position);

         //  vector to launch player
         Vector2 local_dir = Input.mousePosition - Camera.main.WorldToScreenPoint(transform.position);

         float angle = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;

         float damage = pv.GetComponent<playerStat>().apply_melee * 2f;

         slash_time++;

         pvSelf.RPC("do_slash", RpcTarget.All, pv.ViewID, damage, angle, local_dir);

         // The first two presses leave the skill ready. The third resets the count and starts the
         // cooldown, so three slashes share one cooldown.
         if (slash_time == 3)
         {
            slash_time = 0;
            makeThisSkillCooldown();
         }
      }
   }

   [PunRPC]
   void do_slash(int view_id, float damage, float angle, Vector2 dir)
   {
      Transform player = PhotonNetwork.GetPhotonView(view_id).transform;

      GameObject clone = Instantiate(slash_prefab, player.position, Quaternion.AngleAxis(angle, Vector3.forward));
      clone.GetComponent<forceDamage>().setUser_n_Damage(view_id, damage);

      clone.transform.parent = player;

      // Each client pushes its own copy of the player's body.
      StartCoroutine(do_slash_move(view_id, dir));
   }

   IEnumerator do_slash_move(int view_id, Vector2 dir)
   {
      // Ten pushes of force_power, 0.02 seconds apart, spread the dash over about 0.2 seconds.
      for (int i = 0; i < 10; i++)
      {
         Transform player = PhotonNetwork.GetPhotonView(view_id).transform;
         player.GetComponent<Rigidbody2D>().AddForce(dir.normalized * force_power, ForceMode2D.Force);
         yield return new WaitForSeconds(0.02f);
      }
   }

}
