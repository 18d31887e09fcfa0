/*
 * Hands one caster ViewID and damage value to the forceDamage of each listed child, so a
 * multi-part attack shares one source; every entry needs that component.
 */
using System.Collections.Generic;
using UnityEngine;
using Photon.Pun;

public class multiPrefab_BasicAttack : MonoBehaviour
{
    public List<GameObject> child = new List<GameObject>();

    private PhotonView pv;
    // Start is called before the first frame update
    void Start()
    {
        pv = GetComponent<PhotonView>();
    }

    [PunRPC]
    public void setUser_n_Damage(int view_id, float amount)
    {
        foreach (GameObject temp in child)
        {
            temp.GetComponent<forceDamage>().damage = amount;
            temp.GetComponent<forceDamage>().view_id_caster = view_id;
        }
    }
}
