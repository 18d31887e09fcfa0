/*
 * Shoots a fire projectile toward the mouse. The owning client works out the aim angle and a
 * damage of 2.5 times apply_melee. An RPC then has every client spawn the projectile at the player
 * with that rotation. Each client sets the projectile's caster and damage for dragon_fire_shoot
 * and its caster for stun_when_hit.
 */
using Photon.Pun;
using UnityEngine;

public class dragon_fire_skill : skillSet
{
   private PhotonView pv;
   private PhotonView pvSelf;
   public GameObject fire_shoot_prefab;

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

         // Example: apply_melee 8 gives damage 20.
         float damage = pv.GetComponent<playerStat>().apply_melee * 2.5f;

         pvSelf.RPC("spawn_fire_shoot", RpcTarget.All, pv.ViewID, damage, angle);

         makeThisSkillCooldown();
      }
   }

   [PunRPC]
   void spawn_fire_shoot(int view_id, float damage, float angle)
   {
      Transform player = PhotonNetwork.GetPhotonView(view_id).transform;

      GameObject clone = Instantiate(fire_shoot_prefab, player.position, Quaternion.AngleAxis(angle, Vector3.forward));

      clone.GetComponent<dragon_fire_shoot>().setUser_n_Damage(view_id, damage);
      clone.GetComponent<stun_when_hit>().view_id_caster = view_id;
   }
}
