/*
 * Copies a named race's stat multipliers onto the linked playerStat and sets current health to
 * base max times the race's health multiplier, e.g. 100 × 1.2 = 120; an unknown name changes
 * nothing.
 */
using UnityEngine;
using Photon.Pun;

public class raceController : MonoBehaviour
{
    public raceStruct[] raceStructs;
    public playerStat player;

    

    public void setUpRace(string _raceName){
        foreach(raceStruct a_race in raceStructs){
            if(a_race.raceName == _raceName){
                player.multi_hp = a_race.multi_hp;
                player.multi_melee = a_race.multi_melee;
                player.multi_magic = a_race.multi_magic;
                player.multi_range = a_race.multi_range;
                player.multi_speed = a_race.multi_speed;
                player.currenthp = player.maxhp * a_race.multi_hp;
            }
        }
    }
}
