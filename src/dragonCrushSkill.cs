/*
 * Makes the player leap along an arc to the mouse position and land with a ground crack. The
 * owning client runs a coroutine that moves the player's root by Slerp around a pivot near the
 * midpoint. On landing it shakes the camera and sends 2.5 times apply_melee as damage by RPC.
 * Every client then spawns the crack, tagged with the caster for damage and stun.
 */
using Photon.Pun;
using System.Collections;
using System.Collections.Generic;
using Unity.Mathematics;
using UnityEngine;
public class dragonCrushSkill : skillSet
{
   private PhotonView pv;
   private PhotonView pvSelf;
   public GameObject groundCrackPrefab;

   // Start is called before the first frame update
   void Start()
   {
      pvSelf = GetComponent<PhotonView>();
      pv = transform.root.GetComponent<PhotonView>();

   }

   // Update is called once per frame
   void Update()
   {
      if (!pv.IsMine) return;

      if (Input.GetKeyDown(keycode) && checkPlayerManaIsEnough() && !isCooldown && canCast)
      {
         // jump crash
         Vector3 endPosition = (Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition);
         Vector3 startPosition = transform.position;

         StartCoroutine(jumpCrashWait(startPosition, endPosition, -0.2f));

         makeThisSkillCooldown();
      }
   }

   IEnumerator jumpCrashWait(Vector3 start, Vector3 end, float centerOffset)
   {

      Vector3 centerPivot = (start + end) * 0.5f;
      // Subtracting (0, -centerOffset) adds centerOffset to y. With -0.2 the pivot sits 0.2 below
      // the midpoint, which bends the Slerp path into an arc.
      centerPivot -= new Vector3(0, -centerOffset);

      Vector3 startRele = start - centerPivot;
      Vector3 endRele = end - centerPivot;



      // Steps of 0.025, about 0.01 seconds apart, make roughly 40 moves from start to end.
      for (float f = 0; f <= 1; f += 0.025f)
      {
         pv.transform.position = Vector3.Slerp(startRele, endRele, f) + centerPivot;
         yield return new WaitForSeconds(0.01f);
      }

      pv.GetComponent<playerSetup>().shakeCamera();

      // Example: apply_melee 8 gives 20 damage.
      float damage_use = pv.GetComponent<playerStat>().apply_melee * 2.5f;

      pvSelf.RPC("spawnGroundCrack", RpcTarget.All, pv.ViewID, damage_use);
   }

   [PunRPC]
   void spawnGroundCrack(int view_id, float damage)
   {
      Vector3 player_pos = PhotonNetwork.GetPhotonView(view_id).transform.position;

      GameObject clone = Instantiate(groundCrackPrefab, player_pos, quaternion.identity);

      clone.GetComponent<forceDamage>().setUser_n_Damage(view_id, damage);
      clone.GetComponent<stun_when_hit>().view_id_caster = view_id;

   }
}
