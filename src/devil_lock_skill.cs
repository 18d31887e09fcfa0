/*
 * Fires a grab projectile toward the mouse. It fires when the owning client presses the skill key
 * and has enough mana, the skill is off cooldown and casting is allowed. The aim angle is worked
 * out locally. It is sent by RPC with the player's root view id to every client, and each client
 * spawns its own copy at that player's position. That copy is tagged with the caster and set to be
 * destroyed after a hit.
 */
using Photon.Pun;
using UnityEngine;

public class devil_lock_skill : skillSet
{
   private PhotonView pv;
   private PhotonView pvSelf;

   public GameObject grab_prefab;

   // Start is called before the first frame update
   void Start()
   {
      pvSelf = GetComponent<PhotonView>();
      // pvSelf is this skill object's own view. pv is the player's view at the hierarchy root and
      // identifies the caster.
      pv = transform.root.GetComponent<PhotonView>();

   }

   // Update is called once per frame
   void Update()
   {
      if (!pvSelf.IsMine) return;

      if (Input.GetKeyDown(keycode) && checkPlayerManaIsEnough() && !isCooldown && canCast)
      {
         Vector3 diff = Input.mousePosition - Camera.main.WorldToScreenPoint(transform.position);
         // Atan2 of the screen offset gives the aim in degrees. For example, a mouse straight
         // above the player gives 90, which is used below as a rotation about the z axis.
         float angle = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;

         pvSelf.RPC("spawn_grabbing", RpcTarget.All, pv.ViewID, angle);

         makeThisSkillCooldown();
      }
   }

   [PunRPC]
   void spawn_grabbing(int view_id, float angle)
   {
      Transform player = PhotonNetwork.GetPhotonView(view_id).transform;

      GameObject clone = Instantiate(grab_prefab, player.position, Quaternion.AngleAxis(angle, Vector3.forward));

      clone.GetComponent<stun_when_hit>().view_id_caster = view_id;
      clone.GetComponent<stun_when_hit>().destroy_after_hit = true;
   }

}
