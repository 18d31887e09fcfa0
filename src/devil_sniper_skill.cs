/*
 * Casts a sniper projectile that stays with the caster for one second and then flies off. The
 * owning client works out the mouse angle and a damage of 2.5 times apply_magic. An RPC then makes
 * every client spawn the projectile at the player, pinned to them with speed 0, and set the
 * player's move speed multiplier to 2. After one second a coroutine on each client sets the
 * projectile speed to 11 and the multiplier to 4.
 */
using Photon.Pun;
using System.Collections;
using UnityEngine;

public class devil_sniper_skill : skillSet
{
   private PhotonView pv;
   private PhotonView pvSelf;

   public GameObject devil_sniper_prefab;

   private GameObject that_clone;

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
         float angle = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;

         playerStat player_stat = PhotonNetwork.GetPhotonView(pv.ViewID).GetComponent<playerStat>();

         // Example: apply_magic 10 gives 25 damage.
         float damage_depend = player_stat.apply_magic * 2.5f;

         pvSelf.RPC("spawn_devil_sniper", RpcTarget.All, pv.ViewID, damage_depend, angle);

         makeThisSkillCooldown();
      }
   }

   [PunRPC]
   void spawn_devil_sniper(int view_id, float damage, float angle)
   {
      Transform player = PhotonNetwork.GetPhotonView(view_id).transform;

      GameObject clone = Instantiate(devil_sniper_prefab, player.position, Quaternion.AngleAxis(angle, Vector3.forward));

      clone.GetComponent<followPos>().followPosAt(view_id);
      clone.GetComponent<forceDamage>().setUser_n_Damage(view_id, damage);
      clone.GetComponent<ForceMoveNoPV>().speed = 0;

      // Only the latest clone is stored, and the coroutine below reads this field after its
      // one-second wait.
      that_clone = clone;
      player.GetComponent<movement>().setMoveSpeedMulti(2);

      StartCoroutine(waitForReleashSkill(view_id));
   }

   IEnumerator waitForReleashSkill(int view_id)
   {
      yield return new WaitForSeconds(1);
      // Speed 11 starts the flight once the one-second hold ends.
      that_clone.GetComponent<ForceMoveNoPV>().speed = 11;
      that_clone.GetComponent<followPos>().followPosAt(0);
      Transform player = PhotonNetwork.GetPhotonView(view_id).transform;
      player.GetComponent<movement>().setMoveSpeedMulti(4);
   }
}
