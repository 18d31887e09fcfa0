/*
 * Holds the enemy and patrol-point tables that Enemy.applyinfoEnemy reads, and respawns dead
 * enemies. spawn_enemy waits seven seconds, then network-spawns the Enemy prefab at the first
 * point of the chosen set. It then sends a buffered applyinfoEnemy RPC so every client, late
 * joiners included, sets up the new copy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Photon.Pun;

public class enemy_master : MonoBehaviour
{
    public enemy_struct[] enemy_list;
    public points_enemy_struct[] enemy_point_list;
    public GameObject enemy_prefab;

    public void spawn_enemy(int enemy_id , int point_id)
    { // spawn the same enemy when enemy is dead 
        StartCoroutine(waitForEnemyDeadCooldown(enemy_id, point_id));
    }

    IEnumerator waitForEnemyDeadCooldown(int enemy_id, int point_id)
    { // 7 second until spawn
        yield return new WaitForSeconds(7);
        spawing(enemy_id , point_id);
    }

    public void spawing(int enemy_id , int point_id)
    { // spawn enemy with enemy_index & point_transform
        GameObject go = PhotonNetwork.Instantiate("Enemy", enemy_point_list[point_id].points[0].position, Quaternion.identity, 0);
        go.GetComponent<PhotonView>().RPC("applyinfoEnemy", RpcTarget.AllBuffered, enemy_id , point_id);
    }
}
