/*
 * Drives one networked enemy through Photon. Each frame it refreshes its health bar, pulses its
 * contact-damage collider, wanders between four patrol points or chases a targeted player, and
 * scans for nearby players. Its stats and patrol points are copied from the scene's enemy_master
 * tables by applyinfoEnemy, which runs locally in Start and again as a buffered RPC after a spawn.
 * The wander point, the chased player and every hit are sent to all clients by RPC. Rewards,
 * respawn requests, item drops and shots run only on the client that owns the player involved.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Photon.Pun;
using TMPro;
using UnityEngine.UI;

/// <summary>
/// Common damage entry point: forceDamage reaches enemies through GetComponent&lt;Enemy_base&gt;,
/// so any enemy type can be hit by the same projectile code.
/// </summary>
public interface Enemy_base
{
    /// <summary>
    /// Takes the damage amount and the Photon view id of whatever dealt it.
    /// </summary>
    void take_damage(float amout, int view_id_player_hit);
}

public class Enemy : MonoBehaviour, Enemy_base
{
    private PhotonView pv;

    [Header("info")]
    public int enemy_id;
    public string enemy_name;
    public float max_hp;
    public float current_hp;
    public float enemy_damage;
    public int level;
    public float speed;
    /// <summary>
    /// Base speed cached in Start after applyinfoEnemy, so it holds the table speed; stun and slow
    /// restore speed to it when they end.
    /// </summary>
    private float speed_temp;
    public float range_player_detection;
    public Sprite enemy_sprite;
    public int moneyGive;
    public float expGive;
    public SpriteRenderer sr;
    /// <summary>
    /// Chooses the patrol set: applyinfoEnemy compares it with each entry's point_id, and
    /// enemy_master.spawing uses it as an index into enemy_point_list.
    /// </summary>
    public int point_id;

    [Header("For Range Enemy")]
    public bool isEnemyRangeType;
    public GameObject weapon_of_enemy_range_type;
    public float time_for_shoot;
    public float distance_for_kite;

    [Header("Moving")]
    public Transform[] points = new Transform[4];

    [Header("UI")]
    public TextMeshPro enemy_name_text;
    public TextMeshPro enemy_level_text;
    public Slider hpSlider;
    public TextMeshProUGUI enemy_hp_text;

    private bool canRandomMove = true;
    private bool canDamage = true;
    private bool canShoot = true;
    private Vector3 targetPos;
    /// <summary>
    /// Photon view id of the chased player, where 0 selects patrol mode in Update. It is assigned
    /// only by the update_player_target RPC, so every client holds the same value.
    /// </summary>
    private int player_target = 0;
    [Header("Player hit")]
    public List<int> player_hit_id = new List<int>();


    [Header("Item Drop")]
    public int item_drop_id;

    void Start()
    {
        // Uses the inspector values of enemy_id and point_id, and runs before speed is cached so
        // that speed_temp gets the table speed.
        applyinfoEnemy(enemy_id, point_id);
        speed_temp = speed;
        pv = GetComponent<PhotonView>(); // for master : find this object pv to using RPC
    }


    void Update()
    {
        update_hp_ui();
        dotDamage();

        // Only the owner picks wander points and broadcasts them, so all copies head for the same
        // spot; canRandomMove limits this to once every 2 or 3 seconds.
        if (canRandomMove && player_target == 0 && pv.IsMine)
        {
            randomMove();
        }

        // Movement runs on every client, each one moving its own copy toward the shared targetPos
        // or the shared target player.
        if (player_target == 0)    // PATROL MODE
        {
            // not target player yet
            moveToPos(targetPos);
        }
        else                    // ATTACK MODE
        {
            // targeted player to chase || attack
                move_to_player(player_target);
                check_player_distance(player_target);
        }


        // Runs on every client each frame, after movement, and may start a chase for the next
        // frame.
        searchPlayer();
    }

    [PunRPC]
    public void applyinfoEnemy(int index, int index_point)
    {
        enemy_master ei = FindObjectOfType<enemy_master>();

        foreach (points_enemy_struct point in ei.enemy_point_list)
        { // data structure to catch point_info

            if (point.point_id == index_point) // assign arr position of this object point
            {
                point_id = index_point;
                for (int i = 0; i < 4; i++)
                { // at this process
                    points[i] = point.points[i];
                }
            }
        }
        // Patrol starts at the first point, the same point enemy_master spawns new enemies at.
        targetPos = points[0].position; // default startpoint
        foreach (enemy_struct i in ei.enemy_list)
        { // data structure to catch enemy_info
            enemy_struct ei2 = i;
            if (ei2.enemy_id == index)
            {
                enemy_id = ei2.enemy_id;
                current_hp = ei2.current_hp;
                max_hp = ei2.max_hp;
                enemy_level_text.text = "Lv." + ei2.level.ToString();
                enemy_name_text.text = ei2.enemy_name;
                isEnemyRangeType = ei2.isEnemyRangeType;
                weapon_of_enemy_range_type = ei2.weapon_of_enemy_range_type;
                time_for_shoot = ei2.time_for_shoot;
                distance_for_kite = ei2.distance_for_kite;
                item_drop_id = ei2.item_drop_id;
                enemy_damage = ei2.enemy_damage;
                speed = ei2.speed;
                range_player_detection = ei2.range_player_detection;
                enemy_sprite = ei2.enemy_sprite;
                moneyGive = ei2.moneyGive;
                expGive = ei2.expGive;
                sr.sprite = enemy_sprite;
            }
        }
    }

    void update_hp_ui()
    {
        enemy_hp_text.text = current_hp.ToString() + "/" + max_hp.ToString();
        // Fraction of health left for the slider, e.g. 30 / 120 = 0.25.
        float new_slide_value = current_hp / max_hp;
        hpSlider.value = new_slide_value;
    }

    /// <summary>
    /// Melee enemies close straight in. Ranged enemies chase while at least distance_for_kite away;
    /// nearer than that they back off and try to shoot.
    /// </summary>
    void move_to_player(int view_id)
    {
        if (!PhotonNetwork.GetPhotonView(view_id))
        { // if target is not exit then stop targeting
            // A vanished target is cleared to 0 on all clients, which sends the enemy back to
            // patrol.
            pv.RPC("update_player_target", RpcTarget.All, 0);
        }
        else // target still exit
        {
            Transform target = PhotonNetwork.GetPhotonView(view_id).transform;
            if (!isEnemyRangeType)
            {
                transform.position = Vector2.MoveTowards(transform.position, target.position, speed * Time.deltaTime);
            }
            else
            {
                if (Vector2.Distance(target.position, transform.position) >= distance_for_kite)
                { // chase
                    transform.position = Vector2.MoveTowards(transform.position, target.position, speed * Time.deltaTime);
                }
                else
                { // escape
                    // A negative step makes MoveTowards move away from the target; with speed 2
                    // and a 0.02 s frame the enemy retreats 0.04 units.
                    transform.position = Vector2.MoveTowards(transform.position, target.position, -speed * Time.deltaTime);
                    shoot_weapon_for_enemy_range_type();
                }
            }
        }
    }

    /// <summary>
    /// Drops the chase once the player is more than 5 units away, a fixed limit that does not
    /// depend on range_player_detection.
    /// </summary>
    void check_player_distance(int view_id)
    {  // TO STOP UPDATE_TARGET_PLAYER : FOR USER STEALTH SUCCESS
        if (!PhotonNetwork.GetPhotonView(view_id))
        { // player is gone

        }
        else
        {    // player is stay
            Transform target = PhotonNetwork.GetPhotonView(view_id).transform;
            if (Vector2.Distance(transform.position, target.position) > 5)
            {
                pv.RPC("update_player_target", RpcTarget.All, 0);
            }
        }
    }

    public void take_damage(float amout, int view_id_player_hit)
    {

        PhotonView new_pv_player_hit = PhotonNetwork.GetPhotonView(view_id_player_hit).GetComponent<PhotonView>();
        // Hits whose source is tagged enemy are ignored.
        if (PhotonNetwork.GetPhotonView(view_id_player_hit).tag == "enemy") { return; } // prevent namihaya_shorp follow attack / boom attack

        // Only the client that owns the attacking player sends the hit, as a buffered RPC, so each
        // hit is applied once on every client, late joiners included.
        if (new_pv_player_hit.GetComponent<playerStat>() && new_pv_player_hit.IsMine)
        {
            pv.RPC("takeDamage", RpcTarget.AllBuffered, amout, view_id_player_hit);
        }
    }

    /// <summary>
    /// Runs on every client: lowers health, records the attacker and handles death on each copy.
    /// </summary>
    [PunRPC]
    private void takeDamage(float amout, int view_id_player_hit)
    {
        current_hp -= amout;
        PhotonView new_pv_player_hit = PhotonNetwork.GetPhotonView(view_id_player_hit).GetComponent<PhotonView>();
        // Only the attacker's owner broadcasts the retarget, so one hit gives one target change.
        if (new_pv_player_hit.IsMine)
        { // target the player hit
            pv.RPC("update_player_target", RpcTarget.All, view_id_player_hit);
        }

        if (!checkDupPlayerHit(view_id_player_hit))
        { // stock the player who hit to enemy to send exp & money to them
            player_hit_id.Add(view_id_player_hit);
        }


        // Every client calls the reward step, but it credits only the players that client owns, so
        // each hitter is paid once.
        if (current_hp <= 0)
        {
            sendPlayerExp_n_money(); // send exp & money to playyer hit

            // Respawn and item drop are requested only by the owner of the killing player, so only
            // one of each is made.
            if (new_pv_player_hit.IsMine)
            { // enemy_dead : the master order to spawing the same enemy
                pv.RPC("sendSpawing", RpcTarget.All, enemy_id, point_id);
                dropingItem(new_pv_player_hit, item_drop_id);
            }
            Destroy(gameObject);
        }
    }

    [PunRPC]
    private void sendSpawing(int enemy_index, int point_id)
    {
        // Runs on every client; only the owner of the current target goes on, so one respawn of
        // this enemy_id at point_id is requested.
        PhotonView new_player_target = PhotonNetwork.GetPhotonView(player_target).GetComponent<PhotonView>();
        if (!new_player_target.IsMine) { return; }

        enemy_master ei = FindObjectOfType<enemy_master>();
        ei.spawn_enemy(enemy_id, point_id); // request to spawning
    }

    /// <summary>
    /// Network-spawns the "item" prefab at the enemy's position with a random z rotation between
    /// -180 and 180 degrees. A buffered RPC then sets its item id on every client, late joiners
    /// included.
    /// </summary>
    void dropingItem(PhotonView _player, int item_index)
    {
        if (!_player.IsMine) return;
        float rdm = Random.Range(-180.0f, 180.0f);
        GameObject go = PhotonNetwork.Instantiate("item", transform.position, Quaternion.AngleAxis(rdm, Vector3.forward), 0);
        go.GetComponent<PhotonView>().RPC("apply_item_id", RpcTarget.AllBuffered, item_index);
    }

    /// <summary>
    /// Linear search of player_hit_id for the given view id.
    /// </summary>
    private bool checkDupPlayerHit(int view_id)
    {
        foreach (int id in player_hit_id)
        {
            if (id == view_id)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Each hitter gets the full moneyGive and expGive, not a share; with moneyGive 10 and three
    /// hitters, each gets 10. Players that are gone, not owned here, or have no playerStat are
    /// skipped.
    /// </summary>
    private void sendPlayerExp_n_money()
    { // master order to send player exp & money
        foreach (int id in player_hit_id)
        {
            if (!PhotonNetwork.GetPhotonView(id) || !PhotonNetwork.GetPhotonView(id).GetComponent<PhotonView>().IsMine || !PhotonNetwork.GetPhotonView(id).GetComponent<playerStat>()) continue;
            PhotonNetwork.GetPhotonView(id).GetComponent<playerStat>().changeMoney(moneyGive); // send money to all player stat that hit eneemy
            PhotonNetwork.GetPhotonView(id).GetComponent<playerStat>().addExp(expGive); // send exp to all player stat that hit eneemy
        }
    }

    public void randomMove()
    {
        canRandomMove = false;
        // Integer Random.Range excludes its maximum, so the index runs from 0 to points.Length -
        // 1.
        int rdmNum = Random.Range(0, points.Length);
        pv.RPC("updatePos_PV", RpcTarget.All, points[rdmNum].transform.position);
        StartCoroutine(waitForRandomMove());
    }

    [PunRPC]
    void updatePos_PV(Vector3 pos)
    {
        targetPos = pos;
    }

    [PunRPC]
    void update_player_target(int view_id)
    {
        player_target = view_id;
    }

    IEnumerator waitForRandomMove()
    {
        // Integer arguments make this 2 or 3, so the next wander pick comes 2 or 3 seconds later.
        float ran = Random.Range(2, 4);
        yield return new WaitForSeconds(ran); // let all point time for moveToPos
        canRandomMove = true;
    }

    public void moveToPos(Vector3 pos)
    {
        // Stops once within 0.5 units of the point, so it does not keep creeping toward an exact
        // position.
        if (Vector2.Distance(transform.position, pos) >= 0.5f)
        {
            transform.position = Vector2.MoveTowards(transform.position, pos, speed * Time.deltaTime);
        }
    }

    void shoot_weapon_for_enemy_range_type()
    {
        PhotonView new_player_target = PhotonNetwork.GetPhotonView(player_target).GetComponent<PhotonView>();

        // Only the client that owns the targeted player fires, at most once per time_for_shoot
        // seconds.
        if (canShoot && new_player_target.IsMine)
        {
            Vector3 player_position = new_player_target.transform.position;
            Vector3 diff = player_position - transform.position;
            // Angle to the player in degrees, e.g. a player straight above gives atan2(1, 0) = 90.
            float angle = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;

            // Each client spawns its own local projectile with a plain Instantiate, pointed at the
            // same angle.
            pv.RPC("shooting", RpcTarget.All, angle);
            canShoot = false;
            StartCoroutine(waitForCanShoot());
        }
    }

    [PunRPC]
    void shooting(float angle)
    {
        GameObject newWp = Instantiate(weapon_of_enemy_range_type, transform.position, Quaternion.AngleAxis(angle, Vector3.forward));
        // The enemy's own view id becomes the caster, so forceDamage gives this projectile the
        // rules for an enemy caster.
        newWp.GetComponent<forceDamage>().setUser_n_Damage(pv.ViewID, enemy_damage);
    }

    IEnumerator waitForCanShoot()
    {
        yield return new WaitForSeconds(time_for_shoot);
        canShoot = true;
    }

    /// <summary>
    /// Scans every playerStat in the scene and broadcasts the first one in detection range; once a
    /// target is held, finding a player in range ends the scan.
    /// </summary>
    public void searchPlayer()
    {
        playerStat[] ps = FindObjectsOfType<playerStat>();

        foreach (playerStat p in ps)
        {
            if (Vector2.Distance(transform.position, p.GetComponent<PhotonView>().transform.position) <= range_player_detection)
            {
                if (player_target != 0) return;
                pv.RPC("update_player_target", RpcTarget.All, p.GetComponent<PhotonView>().ViewID);
            }
        }
    }

    void dotDamage()
    {
        if (canDamage)
        {
            StartCoroutine(waitFordotDamage());
        }
    }

    /// <summary>
    /// The contact collider is on for 0.4 s, then briefly off before the next Update turns it on
    /// again. This cycle lets contact damage trigger again for players still touching.
    /// </summary>
    IEnumerator waitFordotDamage()
    {
        canDamage = false;
        GetComponent<BoxCollider2D>().enabled = true;
        yield return new WaitForSeconds(0.4f);
        GetComponent<BoxCollider2D>().enabled = false;
        canDamage = true;
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.GetComponent<playerStat>())
        {
            // Only the client that owns the touched player sends its takeDamage, so each contact
            // does damage once.
            if (col.GetComponent<PhotonView>().IsMine)
            {
                col.GetComponent<PhotonView>().RPC("takeDamage", RpcTarget.All, enemy_damage);
            }
        }
    }

    [PunRPC]
    public void take_stun(float time)
    {
        StartCoroutine(waitForStun(time));
    }

    /// <summary>
    /// A stun sets speed to 0 for the given time, then restores speed_temp.
    /// </summary>
    IEnumerator waitForStun(float time)
    {
        speed = 0;
        yield return new WaitForSeconds(time);
        speed = speed_temp;
    }

    [PunRPC]
    public void take_slow(float time)
    {
        StartCoroutine(waitForSlow(time));
    }


    IEnumerator waitForSlow(float time)
    {
        // A slow sets speed to a fixed 1 whatever the base speed is, then restores speed_temp.
        speed = 1;
        yield return new WaitForSeconds(time);
        speed = speed_temp;
    }
}
