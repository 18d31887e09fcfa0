/*
 * Serializable enemy record: identity, hp and level, the range-type fields (weapon object, shoot
 * time, kite distance), then drop item id, damage, speed, detection range, sprite, and the money
 * and exp rewards.
 */
using System;
using UnityEngine;

[Serializable]
public struct enemy_struct {
    public int enemy_id;
    public string enemy_name;
    public float current_hp;
    public float max_hp;
    public int level;
    public bool isEnemyRangeType;
    public GameObject weapon_of_enemy_range_type;
    public float time_for_shoot;
    public float distance_for_kite;
    public int item_drop_id;
    public float enemy_damage;
    public float speed;
    public float range_player_detection;
    public Sprite enemy_sprite;
    public int moneyGive;
    public float expGive;
}
