/*
 * Handles the hits of a fire projectile whose caster is given by view id. On clients that do not
 * own the caster, the projectile is destroyed on contact with enemies or with players it can hit.
 * Only the caster's client deals damage: to a Dummy directly, to an Enemy_base along with the
 * caster's id, or to players through a takeDamage RPC. Players on the caster's nonzero team are
 * passed through.
 */
using Photon.Pun;
using UnityEngine;

public class dragon_fire_shoot : MonoBehaviour
{
   public float damage;
   public int view_id_caster;
   public GameObject boom_effect;

   private void OnTriggerEnter2D(Collider2D col)
   {
      // On clients that do not own the caster, the projectile only disappears here. Damage is
      // dealt by the owner further down.
      if (col.tag == "enemy" && !PhotonNetwork.GetPhotonView(view_id_caster).IsMine) destroy_it();

      if (col.GetComponent<playerStat>() && col.GetComponent<PhotonView>().ViewID != view_id_caster)
      {
         if (PhotonNetwork.GetPhotonView(view_id_caster).tag == "enemy")
         {
            if (PhotonNetwork.GetPhotonView(view_id_caster).IsMine) col.GetComponent<PhotonView>().RPC("takeDamage", RpcTarget.All, damage);
            destroy_it();
            return;
         }
         else
         {
            // Team 0 counts as no team. Two players on team 2 pass through each other, but two on
            // team 0 still hit each other.
            if (col.GetComponent<playerStat>().team_id == PhotonNetwork.GetPhotonView(view_id_caster).GetComponent<playerStat>().team_id && col.GetComponent<playerStat>().team_id != 0) return;
            if (!PhotonNetwork.GetPhotonView(view_id_caster).IsMine) destroy_it();
         }

      }


      PhotonView pv = PhotonNetwork.GetPhotonView(view_id_caster).GetComponent<PhotonView>();

      // Everything after this runs only on the caster's client, so each hit is applied once.
      if (!pv.IsMine) return;

      if (col.tag == "enemy")
      {
         if (col.GetComponent<Dummy>())
         {
            col.GetComponent<Dummy>().takeDamage(damage);
            destroy_it();
            return;
         }

         if (view_id_caster != col.GetComponent<PhotonView>().ViewID)
            col.GetComponent<Enemy_base>().take_damage(damage, view_id_caster);

         destroy_it();
      }

      if (col.GetComponent<playerStat>() && col.GetComponent<PhotonView>().ViewID != view_id_caster)
      {
         if (PhotonNetwork.GetPhotonView(view_id_caster).tag == "enemy")
         {
            col.GetComponent<PhotonView>().RPC("takeDamage", RpcTarget.All, damage);
            destroy_it();
         }
         else
         {
            if (col.GetComponent<playerStat>().team_id == PhotonNetwork.GetPhotonView(view_id_caster).GetComponent<playerStat>().team_id && col.GetComponent<playerStat>().team_id != 0) return;
            col.GetComponent<PhotonView>().RPC("takeDamage", RpcTarget.All, damage);
            destroy_it();
         }

      }


   }

   public void setUser_n_Damage(int view_id, float amount)
   {
      view_id_caster = view_id;
      damage = amount;
   }

   void destroy_it()
   {
      GameObject clone = Instantiate(boom_effect, transform.position, Quaternion.identity);
      // Z is set to 0 so the effect appears on the 2D plane.
      clone.transform.position = new Vector3(clone.transform.position.x, clone.transform.position.y, 0);
      Destroy(gameObject);
   }
}
