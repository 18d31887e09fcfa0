/*
 * Fires strike_times splash projectiles, one every speed seconds, each aimed at the mouse with a
 * random spread. The owner's coroutine reads the mouse and stats on each step and sends an RPC, so
 * every client spawns the same projectile with the same angle and damage. The caster moves at
 * multiplier 2 until the burst ends, then at 4.
 */
using Photon.Pun;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Photon.Realtime;
public class splashStrikeSkill : skillSet
{
    private PhotonView pv;
    private PhotonView pvSelf;
    public GameObject splashPrefab;
    public int strike_times;
    public float speed;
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
            splasherSpawner();
            makeThisSkillCooldown();
        }

    }

    void splasherSpawner()
    {
        StartCoroutine(waitForSpawn());
    }

    IEnumerator waitForSpawn()
    {
        int time = 0;
        pv.GetComponent<movement>().setMoveSpeedMulti(2f);
        while (time < strike_times)
        {
            Vector3 dir = Input.mousePosition - Camera.main.WorldToScreenPoint(transform.position);
            float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
            // The integer Range excludes its upper bound, so the spread runs from -20 to 19
            // degrees; the aim is re-read each step, so the burst follows the mouse.
            int ran = UnityEngine.Random.Range(-20, 20);
            angle += ran;
            var rotate = angle;

            // Recomputed for each strike from apply_melee: melee 10 gives 5 per splash, so 4
            // strikes deal 20 if all hit.
            float damage = pv.GetComponent<playerStat>().apply_melee * 0.5f;

            // The angle is sent rather than computed by receivers because the mouse position and
            // random offset exist only on the owner.
            pvSelf.RPC("spawnSplashPrefab", RpcTarget.All, rotate, pv.ViewID, damage);

            yield return new WaitForSeconds(speed);
            time++;
        }

        pv.GetComponent<movement>().setMoveSpeedMulti(4f);
    }

    [PunRPC]
    void spawnSplashPrefab(float rotation, int view_id, float _damage)
    {
        Transform target = PhotonNetwork.GetPhotonView(view_id).transform;
        GameObject clone = Instantiate(splashPrefab);
        clone.transform.position = target.position;
        clone.transform.rotation = Quaternion.AngleAxis(rotation, Vector3.forward);
        clone.GetComponent<forceDamage>().damage = _damage;
        clone.GetComponent<forceDamage>().view_id_caster = view_id; 
    }
}
