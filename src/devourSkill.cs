/*
 * Gives the caster a timed change to incoming damage, shown with a particle effect. A key press on
 * the owning client starts a local coroutine. It sets damageIncomingChange to 0.85, waits duration
 * seconds, then sets it back to 1. RPCs make every client attach the particle to the player at the
 * start and destroy it at the end.
 */
using Photon.Pun;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class devourSkill : skillSet
{
   private PhotonView pv;
   private PhotonView pvSelf;

   public float duration;

   public GameObject particlePrefab;

   private GameObject thatClone;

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
         devour();

         makeThisSkillCooldown();
      }
   }

   void devour()
   {
      StartCoroutine(waitForDevour());
      pvSelf.RPC("spawn_devour_particle", RpcTarget.All, pv.ViewID);
   }

   [PunRPC]
   void spawn_devour_particle(int view_id)
   {
      Transform player = PhotonNetwork.GetPhotonView(view_id).transform;

      // Parenting to the player makes the effect follow them. The reference is kept so
      // destroyThatClone can remove it later.
      GameObject clone = Instantiate(particlePrefab, player);

      thatClone = clone;
   }

   [PunRPC]
   void destroyThatClone()
   {
      Destroy(thatClone);
   }

   IEnumerator waitForDevour()
   {
      // Only the casting client changes this stat. Other clients receive just the particle RPCs.
      pv.GetComponent<playerStat>().damageIncomingChange = 0.85f;

      yield return new WaitForSeconds(duration);

      pv.GetComponent<playerStat>().damageIncomingChange = 1;
      pvSelf.RPC("destroyThatClone", RpcTarget.All);
   }
}
