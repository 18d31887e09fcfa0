/*
 * Holds one player's stats, money, level, experience, mana and health, and keeps them and their UI
 * current every frame. Effective stats are rebuilt each frame as (base plus equipment bonus) times
 * race multiplier, so items, race setup and upStat only change the inputs. Damage arrives as a
 * Photon RPC and is applied only on the owning client, which then broadcasts health to every
 * client's world-space bar; health at or below zero disables the player scripts until take_revive.
 * The canHeal flag and the isBattle flag, which stays set for timeWaitBattleEnd seconds after each
 * hit, gate the health and mana regeneration coroutines.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Photon.Pun;
using TMPro;
public class playerStat : MonoBehaviour
{

    [Header("Health Setup")]
    public float currenthp = 100f;
    /// <summary>
    /// Base values before equipment and race; upStat raises them.
    /// </summary>
    public float maxhp = 100f;
    public float melee = 5f;
    public float magic = 4f;
    public float range = 3f;
    public float speed = 10f;

    //wear from equiping items
    public float hp_wear = 0f;
    /// <summary>
    /// WearingSlot adds an item's values here and UnwearingSlot subtracts the same values, so equip
    /// and unequip calls must pair up for these to return to zero.
    /// </summary>
    public float melee_wear = 0f;
    public float magic_wear = 0f;
    public float range_wear = 0f;
    public float speed_wear = 0f;

    //multi from race
    public float multi_hp = 1f;
    /// <summary>
    /// Set by raceController.setUpRace; 1 leaves the stat unchanged.
    /// </summary>
    public float multi_melee = 1f;
    public float multi_magic = 1f;
    public float multi_range = 1f;
    public float multi_speed = 1f;

    //final setup
    public float apply_maxhp = 100f;
    /// <summary>
    /// Recomputed every frame by updateStatMulti, so a value written here directly is overwritten
    /// on the next frame.
    /// </summary>
    public float apply_melee;
    public float apply_magic;
    public float apply_range;
    public float apply_speed;

    //money
    public int currentMoney = 1000;

    //Level & Exp
    public int level;
    /// <summary>
    /// One point is granted per level gained in addExp; reducePoint subtracts with no floor.
    /// </summary>
    public int point = 0;
    /// <summary>
    /// Experience needed to leave each level; only exp[0] needs setting, since GenerateExp fills
    /// the rest at Start. updateStatUi reads exp[level] with level up to 100, so the array must
    /// hold at least 101 entries.
    /// </summary>
    public float[] exp;
    /// <summary>
    /// Progress into the current level; addExp subtracts each requirement as levels are gained.
    /// </summary>
    public float currentExp;

    //mana
    public float manaMax;
    /// <summary>
    /// Kept between 0 and manaMax by increaseCurrentMana and decreaseCurrentMana.
    /// </summary>
    public float currentMana;

    //limit break
    public int currentLegendPoint;
    public int currentLuxPoint;
    public int maxLegendPoint;
    public int maxLuxPoint;
    public Transform spawnPoint;


    //UI health
    public Image healthBar;
    public TextMeshProUGUI healthBarText;
    /// <summary>
    /// IsMine decides which client applies damage, drives the HUD and broadcasts health.
    /// </summary>
    public PhotonView pv;
    public Vector3 player_house_pos;

    /// <summary>
    /// 0 means no team and any higher value is a party; changed by the change_player_team_id RPC
    /// and compared in updatePlayerNameTextColor.
    /// </summary>
    public int team_id;

    /// <summary>
    /// Multiplier on incoming damage in takeDamage; 0.5 turns a 20 damage hit into 10.
    /// </summary>
    public float damageIncomingChange = 1f;
    /// <summary>
    /// While true, Update and takeDamage return at once.
    /// </summary>
    public bool isDead = false;

    [Header("Animation")]
    public Animator player_anim;

    [Header("ui for world space player")]
    public Slider slider_hp_worldspace;
    public TextMeshProUGUI hp_text_worldspace;
    public Image slider_bar_worldspace;


    /// <summary>
    /// Seconds after the latest hit before isBattle clears again.
    /// </summary>
    public float timeWaitBattleEnd;
    /// <summary>
    /// True while StartBattleEndWait runs; it blocks health regeneration but not mana regeneration.
    /// </summary>
    [SerializeField]private bool isBattle = false;


    /// <summary>
    /// Shared lock for both regeneration coroutines: it is cleared when a cycle starts and set
    /// again only by healingManaWaiting, so at most one cycle is pending at a time.
    /// </summary>
    private bool canHeal = true;

    /// <summary>
    /// Delay of each regeneration cycle.
    /// </summary>
    public float healselfWait;

    /// <summary>
    /// timeLerp is the rate at which bars ease toward their target each second; larger values snap
    /// faster.
    /// </summary>
    [Header("UI setting")]
    [SerializeField]private float timeLerp;
    //ui
    public TextMeshProUGUI levelText;
    public Slider expValue;
    public TextMeshProUGUI expText;
    public Slider manaValue;
    public TextMeshProUGUI manaText;
    public TextMeshProUGUI moneyValue;
    public TextMeshProUGUI pointText;
    public GameObject showIsBattleBoard;

    

    void Start()
    {
        GenerateExp();
    }

    /// <summary>
    /// Each level needs 10% more than the previous one, rounded; exp[0] = 100 gives 110, 121, 133
    /// (from 133.1), then 146 (from 146.3).
    /// </summary>
    void GenerateExp()
    {
        for (int i = 1; i < exp.Length; i++)
        {
            exp[i] = Mathf.Round(exp[i - 1] * 1.1f);
        }
    }

    void Update()
    {
        // A dead player skips stat recompute, HUD, health broadcast and regeneration entirely.
        if (isDead == true) return;

        // Recomputed first so the HUD and the broadcast below use the current maximum.
        updateStatMulti();

        updateStatUi();

        // Only the owner writes its HUD and broadcasts; remote copies get health solely through
        // updateHpText.
        if(pv.IsMine){
            updateHealthBar();
            pv.RPC("updateHpText",RpcTarget.All,currenthp,apply_maxhp);
            // Recolours the name labels of every player in the scene relative to this owner's
            // team.
            updatePlayerNameTextColor();
        }

        // Health regeneration is checked before mana because healManaVerySecond clears canHeal; in
        // the reverse order health would never start.
        healWhenNotBattle();
        healManaVerySecond();
    }

    /// <summary>
    /// Example: maxhp 100, hp_wear 20 and multi_hp 1.5 give apply_maxhp (100 + 20) × 1.5 = 180.
    /// </summary>
    public void updateStatMulti(){
        apply_maxhp = (maxhp + hp_wear) * multi_hp;
        apply_melee = (melee + melee_wear) * multi_melee;
        apply_magic = (magic + magic_wear) * multi_magic;
        apply_range = (range + range_wear) * multi_range;
        apply_speed = (speed + speed_wear) * multi_speed;
    }

    /// <summary>
    /// Writes the owner's HUD bar: text, a tint whose red channel stays at 0.73 while green and
    /// blue follow the health ratio up to 0.73 (so it turns redder as health drops), and a fill
    /// that eases toward the ratio instead of jumping.
    /// </summary>
    void updateHealthBar(){
        healthBarText.text = currenthp.ToString("0.0") + "/" + apply_maxhp.ToString("0.0");
       
        float number = (currenthp / apply_maxhp);
        float white = Mathf.Clamp(number,0,0.73f);
        healthBar.color = new Color(0.73f,white,white);
        healthBar.fillAmount = Mathf.Lerp(healthBar.fillAmount,number,timeLerp * Time.deltaTime);
    }

    [PunRPC]
    public void takeDamage(float dmg){
        if(!pv.IsMine){
            return;
        }
        if(isDead == true){
            return;
        }
        float cal_dmg = dmg * damageIncomingChange;
        currenthp = currenthp - cal_dmg;
        GetComponent<showDamageText>().activate_showing(cal_dmg);
        updateHealthBar();


        if(currenthp <= 0){
            pv.RPC("updateHpText",RpcTarget.All,currenthp,apply_maxhp);
            take_dead();
            updateHealthBar();
        }
        else{
            // Stopping by name first restarts the timer from full, so isBattle stays on until
            // timeWaitBattleEnd seconds after the last hit.
            StopCoroutine("StartBattleEndWait");
            StartCoroutine("StartBattleEndWait");
        }
    }

    [PunRPC]
    public void change_player_team_id(int new_team_id){
        team_id = new_team_id;
    }

    [PunRPC]
    public void updateHpText(float _currentHp,float _apply_maxhp){
        hp_text_worldspace.text = _currentHp.ToString("0.0") + "/" + _apply_maxhp.ToString("0.0");
        slider_hp_worldspace.value = _currentHp/_apply_maxhp;

        float rate = _currentHp/_apply_maxhp;
        if(rate < 0.3f){
            slider_bar_worldspace.color = new Color(0.8396226f, 0.2495105f, 0.2852413f);
        }
        else if(rate < 0.7f){
            slider_bar_worldspace.color = new Color(0.8867924f, 0.6715129f, 0.2551619f);
        }
        else{
            slider_bar_worldspace.color = new Color(0.2893182f, 0.6792453f, 0.259523f);
        }
    }

    /// <summary>
    /// Refreshes the owner-side HUD for money, mana, level, points and experience; bars ease toward
    /// their ratios by timeLerp.
    /// </summary>
    public void updateStatUi(){
        
        //monney ui
        moneyValue.text = "Coin : "+currentMoney.ToString();

        //manaMax
        manaText.text = currentMana.ToString("F1")+" / "+manaMax.ToString("F1");


        //exp
        if(level < 100){
            expText.text = currentExp.ToString() +" / "+exp[level].ToString();
        }
        else{
            // At level 100 currentExp is pinned to that level's requirement, so the bar below
            // shows full.
            expText.text = "Reached max level";
            currentExp = exp[level];
        }
        

        levelText.text = "Lv : "+level.ToString();
        pointText.text = "Point : "+point.ToString();


        //method to update status
        float cal_exp = currentExp/exp[level];
        // Ratio of progress to the current level's requirement, eased toward rather than set.
        expValue.value = Mathf.Lerp(expValue.value,cal_exp,timeLerp * Time.deltaTime);

        float cal_mana = currentMana/manaMax;
        manaValue.value = Mathf.Lerp(manaValue.value,cal_mana,timeLerp * Time.deltaTime);
        
    }

    /// <summary>
    /// Can gain several levels in one call. The comparison is strict, so exactly reaching a
    /// requirement does not level up. Example with exp[0] = 100 and exp[1] = 110, starting at level
    /// 0 with 0 exp and adding 250: 250 &gt; 100 gives level 1 with 150, then 150 &gt; 110 gives
    /// level 2 with 40 and 2 points. Levelling stops at 100.
    /// </summary>
    public void addExp(float _exp){
        if(level >= 100){
            return;
        }
        currentExp += _exp;

        while(level < 100 && currentExp > exp[level]){
            point++;
            level++;
            currentExp -= exp[level-1];
        }
    }

    public void reducePoint(int _howmuch){
        point -= _howmuch;
    }

    /// <summary>
    /// Adds health only when below the maximum, then clamps to apply_maxhp.
    /// </summary>
    public void increaseCurrentHp(float _amout){
        if(currenthp < apply_maxhp){
            currenthp += _amout;

            if(currenthp > apply_maxhp){
                currenthp = apply_maxhp;
            }
        }
        
    }

    public void setCurrentHp(float _amount){
        currenthp = _amount;
    }

    /// <summary>
    /// Adds mana only when below manaMax, then clamps to it.
    /// </summary>
    public void increaseCurrentMana(float _amout){
        if(currentMana < manaMax){
            currentMana += _amout;

            if(currentMana > manaMax){
                currentMana = manaMax;
            }
        }
        
    }

    /// <summary>
    /// Subtracts and floors at 0.
    /// </summary>
    public void decreaseCurrentMana(float _amout){
        currentMana -= _amout;

        if(currentMana < 0){
            currentMana = 0;
        }
        
    }

    /// <summary>
    /// Raises base values; apply_* pick up the change at the next updateStatMulti, while manaMax
    /// takes effect directly.
    /// </summary>
    public void upStat(float _hp,float _melee,float _magic,float _range,float _speed, float _mana){
        maxhp += _hp;
        melee += _melee;
        magic += _magic;
        range += _range;
        speed += _speed;
        manaMax += _mana;
    }

    /// <summary>
    /// Starts a health tick only outside battle. It does not clear canHeal itself and relies on
    /// healManaVerySecond in the same Update to do so.
    /// </summary>
    void healWhenNotBattle(){
        if(isBattle == true) return;

        if(canHeal == true){
            StartCoroutine(healingWaiting());
        }
    }


    /// <summary>
    /// Starts a mana tick and takes the canHeal lock; each cycle lasts healselfWait seconds.
    /// </summary>
    void healManaVerySecond(){
        if(canHeal == true){
            StartCoroutine(healingManaWaiting());
            canHeal = false;
        }
    }

    /// <summary>
    /// Looks up the item id in the scene's itemListMaster, adds the bonuses of the first match and
    /// recomputes at once; an unknown id changes nothing.
    /// </summary>
    public void WearingSlot(int index){
        
        itemListMaster itemListMaster = FindObjectOfType<itemListMaster>();
        foreach(itemStruct a_itemStruct in itemListMaster.itemList){
            if(a_itemStruct.item_id == index){
                hp_wear += a_itemStruct.hp_increase;
                melee_wear += a_itemStruct.melee_increase;
                magic_wear += a_itemStruct.magic_increase;
                range_wear += a_itemStruct.range_increase;
                speed_wear += a_itemStruct.speed_increase;
                updateStatMulti();
                break;
            }
        }
    }

    /// <summary>
    /// Reverses WearingSlot for the first matching item, then clamps current health down if the new
    /// maximum fell below it.
    /// </summary>
    public void UnwearingSlot(int index){
        
        itemListMaster itemListMaster = FindObjectOfType<itemListMaster>();
        foreach(itemStruct a_itemStruct in itemListMaster.itemList){
            if(a_itemStruct.item_id == index){
                hp_wear -= a_itemStruct.hp_increase;
                melee_wear -= a_itemStruct.melee_increase;
                magic_wear -= a_itemStruct.magic_increase;
                range_wear -= a_itemStruct.range_increase;
                speed_wear -= a_itemStruct.speed_increase;
                updateStatMulti();

                if(currenthp > apply_maxhp){
                    currenthp = apply_maxhp;
                }
                break;
            }
        }
    }

    /// <summary>
    /// Negative amounts spend money; there is no floor.
    /// </summary>
    [PunRPC]
    public void changeMoney(int amount){
        currentMoney += amount;
    }

    public void teleportPlayer(Transform pos){
        transform.position = pos.position;
    }

    public void setPlayerHousePos(Vector3 pos){
        player_house_pos = pos;
    }

    public void setSpawnPoint(Transform pos){
        spawnPoint = pos;
    }

    public void decreaseCurrentHp(float _amout){
        currenthp -= _amout;
    }

    /// <summary>
    /// Triggers the death animation and disables the player's scripts through playerSetup.
    /// </summary>
    public void take_dead(){
        
        isDead = true;
        player_anim.SetTrigger("dead");
        GetComponent<playerSetup>().enabledScript(false);
    }

    /// <summary>
    /// Revives with half of apply_maxhp (180 gives 90) at spawnPoint; spawnPoint must have been set
    /// through setSpawnPoint or assigned.
    /// </summary>
    public void take_revive(){
        isDead = false;
        player_anim.SetTrigger("revive");
        GetComponent<playerSetup>().enabledScript(true);
        setCurrentHp(apply_maxhp/2);
        teleportPlayer(spawnPoint);
    }

    /// <summary>
    /// Restyles the name and party labels of every playerStat in the scene: own object blue with no
    /// party label, teamless players red with no label, same-team players white marked "(Member)"
    /// or orange "(Leader)" if their ViewID matches the party leader, and other teams red with
    /// their party name. Because the team_id 0 test comes first, a teamless local player sees other
    /// teamless players as red.
    /// </summary>
    public void updatePlayerNameTextColor(){
        //team id -> 0 = no team | 1++ = teams

        partyListMaster partyListMaster = FindObjectOfType<partyListMaster>();

        playerStat localPlayerStat = GetComponent<playerStat>();

        playerStat[] playerListInRoom = FindObjectsOfType<playerStat>();

        foreach(playerStat a_player in playerListInRoom){
            
            if(a_player.GetComponent<PhotonView>().ViewID == pv.ViewID){
                a_player.transform.Find("partyNameText").GetComponent<TextMeshPro>().enabled = false;
                a_player.transform.Find("nameText").GetComponent<TextMeshPro>().color = new Color(0,0.2315674f, 1);
                continue;
            }
            else{
                a_player.transform.Find("partyNameText").GetComponent<TextMeshPro>().enabled = true;

                if(a_player.team_id == 0){
                    a_player.transform.Find("partyNameText").GetComponent<TextMeshPro>().enabled = false;
                    a_player.transform.Find("nameText").GetComponent<TextMeshPro>().color = new Color(1, 0.08962262f, 0.143054f);
                }
                else if(a_player.team_id == localPlayerStat.team_id){
                    a_player.transform.Find("partyNameText").GetComponent<TextMeshPro>().color = new Color(1,1,1);
                    a_player.transform.Find("partyNameText").GetComponent<TextMeshPro>().text = partyListMaster.getPartyName(localPlayerStat.team_id) + "(Member)";
                    a_player.transform.Find("nameText").GetComponent<TextMeshPro>().color = new Color(1,1,1);

                    int leaderViewId = partyListMaster.getTeamLeader(localPlayerStat.team_id);
                    if(a_player.GetComponent<PhotonView>().ViewID == leaderViewId){
                        a_player.transform.Find("partyNameText").GetComponent<TextMeshPro>().color = new Color(1, 0.6267161f, 0);
                        a_player.transform.Find("partyNameText").GetComponent<TextMeshPro>().text = partyListMaster.getPartyName(localPlayerStat.team_id) + "(Leader)";
                        a_player.transform.Find("nameText").GetComponent<TextMeshPro>().color = new Color(1, 0.6267161f, 0);
                    }

                    
                }
                else{
                    a_player.transform.Find("partyNameText").GetComponent<TextMeshPro>().color = new Color(1f, 0.08962262f, 0.143054f);
                    a_player.transform.Find("partyNameText").GetComponent<TextMeshPro>().text = partyListMaster.getPartyName(a_player.team_id);
                    a_player.transform.Find("nameText").GetComponent<TextMeshPro>().color = new Color(1, 0.08962262f, 0.143054f);
                }
                
            }
        }
    }

    /// <summary>
    /// Heals 1.5% of apply_maxhp after the wait, e.g. 3 for 200.
    /// </summary>
    IEnumerator healingWaiting(){
        yield return new WaitForSeconds(healselfWait);
        float amountOfHeal = apply_maxhp * (1.5f / 100);
        increaseCurrentHp(amountOfHeal);
    }

    /// <summary>
    /// Restores 3% of manaMax after the wait, then releases canHeal so the next cycle can start.
    /// </summary>
    IEnumerator healingManaWaiting(){
        yield return new WaitForSeconds(healselfWait);
        float amountOfHeal = manaMax * (3f / 100);
        increaseCurrentMana(amountOfHeal);
        canHeal = true;
    }
    /// <summary>
    /// Shows the battle board for timeWaitBattleEnd seconds; takeDamage restarts it on each
    /// non-fatal hit.
    /// </summary>
    IEnumerator StartBattleEndWait(){
        isBattle = true;
        showIsBattleBoard.SetActive(true);
        yield return new WaitForSeconds(timeWaitBattleEnd);
        isBattle = false;
        showIsBattleBoard.SetActive(false);
    }
}
