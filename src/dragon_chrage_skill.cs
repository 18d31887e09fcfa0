/*
 * Runs a hold-to-charge attack. Pressing the key makes every client spawn a charge object parented
 * to the player. While the key is held, each frame sends an RPC that re-aims the charge. At most
 * every 0.1 seconds it also grows the child, adds one to damage_use and spends one mana. Releasing
 * the key, or running out of mana, sends release_charge. That sets the damage, launches the child
 * at speed 13 and detaches it.
 */
using System.Collections;
using System.Collections.Generic;
using Photon.Pun;
using UnityEngine;

public class dragon_chrage_skill : skillSet
{
   private PhotonView pv;
   private PhotonView pvSelf;
   public GameObject charge_prefab;

   GameObject that_clone;

   bool canScale = true;
   bool charging = false;

   bool canHold = false;
   /// <summary>
   /// Goes up by one per growth step and is reset to 0 on release.
   /// </summary>
   public float damage_use = 1;

   void Start()
   {
      pvSelf = GetComponent<PhotonView>();
      pv = transform.root.GetComponent<PhotonView>();

   }

   // Update is called once per frame
   void Update()
   {
      if (!pvSelf.IsMine) return;

      // The aim is worked out every frame because the hold RPC re-aims the charge each frame.
      Vector3 diff = Input.mousePosition - Camera.main.WorldToScreenPoint(transform.position);
      float angle = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
      if (Input.GetKeyDown(keycode) && checkPlayerManaIsEnough() && !isCooldown && canCast)
      {

         pvSelf.RPC("spawn_charge_prefab", RpcTarget.All, pv.ViewID, angle);

      }



      if (Input.GetKey(keycode))
      {
         // Holding the key does nothing until a charge has been spawned.
         if (!canHold) return;



         pvSelf.RPC("changeDirection_n_scale", RpcTarget.All, angle, pv.ViewID);



      }



      else
      {
         // charging marks a charge that has not been released yet, so letting go of the key fires
         // it only once.
         if (charging)
         {
            makeThisSkillCooldown();
            // The owner's damage_use is sent as the damage, so every client applies the same
            // value.
            pvSelf.RPC("release_charge", RpcTarget.All, pv.ViewID, damage_use);
         }
      }
   }

   [PunRPC]
   void spawn_charge_prefab(int view_id, float angle)
   {
      canHold = true;
      charging = true;
      Transform player = PhotonNetwork.GetPhotonView(view_id).transform;

      GameObject clone = Instantiate(charge_prefab, player.position, Quaternion.AngleAxis(angle, Vector3.forward));

      clone.transform.parent = player;
      clone.transform.GetChild(0).GetComponent<forceDamage>().view_id_caster = view_id;

      that_clone = clone;
   }

   [PunRPC]
   void changeDirection_n_scale(float angle, int view_id)
   {
      charging = true;
      Transform player = PhotonNetwork.GetPhotonView(view_id).transform;
      that_clone.transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);

      // canScale limits growth to one step per 0.1 seconds. For example, a one-second hold adds
      // about 10 to damage_use and 1.5 to the child's scale.
      if (canScale)
      {
         damage_use++;
         that_clone.transform.GetChild(0).localScale += Vector3.one * 0.15f;
         that_clone.transform.GetChild(0).Translate(Vector3.right * 0.05f);
         canScale = false;
         StartCoroutine(canScaleWait());

         player.GetComponent<playerStat>().decreaseCurrentMana(1);
      }

      //mana drain at scaling
      if (player.GetComponent<playerStat>().currentMana <= 0 && pvSelf.IsMine)
      {
         pvSelf.RPC("release_charge", RpcTarget.All, pv.ViewID, damage_use);
         charging = false;
      }
   }
   IEnumerator canScaleWait()
   {
      yield return new WaitForSeconds(0.1f);
      canScale = true;
   }

   [PunRPC]
   void release_charge(int view_id, float damage)
   {
      charging = false;
      damage_use = 0;

      canHold = false;
      that_clone.transform.GetChild(0).GetComponent<forceDamage>().setUser_n_Damage(view_id, damage);
      that_clone.transform.GetChild(0).GetComponent<dragon_charge_move>().release_method(13);
      // Detaching lets the launched part move on its own, apart from the player.
      that_clone.transform.parent = null;
   }

}
